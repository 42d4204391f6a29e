/*
 * Copies an inspector-set sorting order onto this object's renderer on Awake, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SortingOrderForText : MonoBehaviour
{
    public int sortingOrder1;
    private void Awake()
    {
        GetComponent<Renderer>().sortingOrder = sortingOrder1;
    }

    private void OnEnable()
    {
    }
}
