/*
 * Destroys its own GameObject a set number of seconds after Start runs.
 */
using UnityEngine;
using System.Collections;

public class KillAfterTimer : MonoBehaviour {

	public float seconds = 5;

	void Start () {
		StartCoroutine (KillAfterSeconds ());
	}

	IEnumerator KillAfterSeconds () {
		// Waits in scaled game time, so a time scale of zero delays destruction.
		yield return new WaitForSeconds (seconds);
		Destroy (this.gameObject);
	}
}
