/*
 * Hides the sprite and resets the object's local scale to 0.8.
 */
using UnityEngine;

public class disactivateWeapon : MonoBehaviour {

	public void Disactivate () {
        GetComponent<SpriteRenderer>().enabled = false;
        gameObject.GetComponent<Transform>().localScale = new Vector3(0.8f, 0.8f, 1f);
    }
}
