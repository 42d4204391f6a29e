/*
 * Shows the application version with a "v." prefix on this object's TextMesh each time it is
 * enabled.
 */
using UnityEngine;

public class Version : MonoBehaviour      //do not change this script
{
    #region Unity Methods
    private void OnEnable()
    {
        string version = "v." + Application.version;
        GetComponent<TextMesh>().text = version;
    }
    #endregion Unity Methods
}
