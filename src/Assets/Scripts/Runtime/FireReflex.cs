/*
 * Sets this sprite's alpha each frame from FireValueGenerator's left value when the flag is true,
 * otherwise from its right value, and leaves the colour unchanged. Alpha is value / 2 + 0.5, so
 * 0.4 gives 0.7, and values between 0 and 1 give alpha between 0.5 and 1.
 */
using UnityEngine;

public class FireReflex : MonoBehaviour {

    private SpriteRenderer thisReflexSpriteRenderer;
    public bool trueIfLeftFalseIfRight;


	void Awake() {
		thisReflexSpriteRenderer = this.GetComponent<SpriteRenderer> ();
	}


	void Update () {
		float newValue = (SingletonMono<FireValueGenerator>.Instance.fireLeftValue / 2) + 0.5f;
		if (!trueIfLeftFalseIfRight) {
			newValue = (SingletonMono<FireValueGenerator>.Instance.fireRightValue / 2) + 0.5f;
		}

		if (newValue > 1) {
			newValue = 1;
		}
		if (newValue < 0) {
			newValue = 0;
		}

		thisReflexSpriteRenderer.color = new Color (thisReflexSpriteRenderer.color.r, thisReflexSpriteRenderer.color.g, thisReflexSpriteRenderer.color.b, newValue);
	}
}
