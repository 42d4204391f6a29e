using UnityEngine;
using System.Collections;

public class KillAfterTimer : MonoBehaviour {

	public float seconds = 5;

	void Start () {
		StartCoroutine (KillKillKill ());
	}

	IEnumerator KillKillKill () {
		yield return new WaitForSeconds (seconds);
		Destroy (this.gameObject);
	}
}
