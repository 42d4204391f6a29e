/*
 * Fires the Animator's Pressed trigger on this object when called.
 */
using UnityEngine;

public class ButtonAnimation : MonoBehaviour {

	public void ShowPressedAnimation () {
		this.GetComponent<Animator> ().SetTrigger ("Pressed");
	}
}
