/*
 * Removes its own GameObject, either by destroying it or by only deactivating it.
 */
using UnityEngine;

public class KillAfterAnimation : MonoBehaviour {

	public void KillThisObject () {
		Destroy (this.gameObject);
	}

	public void DisactivateThisObject () {
		this.gameObject.SetActive (false);
	}
}
