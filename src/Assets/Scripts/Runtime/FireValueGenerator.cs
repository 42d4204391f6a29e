/*
 * Drives two independent values between 0 and 1 that drift toward random targets; FireReflex reads
 * them every frame. Each side picks a target and a duration of 0.1 to about 0.43 seconds. It then
 * moves linearly toward the target until the timer passes that duration, and then it picks again.
 */
using UnityEngine;

/// <summary>
/// Script to generate the moving fire on the axe and the wand in hands.
/// </summary>
public class FireValueGenerator : SingletonMono<FireValueGenerator> {

	public float fireLeftValue;
	public float fireRightValue;

	private float timerLeft = 0;
	private float timerRight = 0;
	private float timeToChangeLeft;
	private float timeToChangeRight;
	private float targetLeftValue;
	private float targetRightValue;
	private float leftStep;
	private float rightStep;



	void Awake () {
		fireLeftValue = Random.value;
		fireRightValue = Random.value;
	}


	void Update () {

		fireLeftValue += leftStep * Time.deltaTime;

		if (fireLeftValue > 1) {
			fireLeftValue = 1;
		}
		if (fireLeftValue < 0) {
			fireLeftValue = 0;
		}

		timerLeft += Time.deltaTime;
		// The durations start at 0, so the first frame already picks targets. Until then the steps
		// are 0 and the values stay where Awake put them.
		if (timerLeft > timeToChangeLeft) {
			CalculateValuesForLeft ();
		}


		fireRightValue += rightStep * Time.deltaTime;

		if (fireRightValue > 1) {
			fireRightValue = 1;
		}
		if (fireRightValue < 0) {
			fireRightValue = 0;
		}

		timerRight += Time.deltaTime;
		if (timerRight > timeToChangeRight) {
			CalculateValuesForRight ();
		}
	}


	/// <summary>
	/// Метод для пересчета.
	/// </summary>
	private void CalculateValuesForLeft () {
		timerLeft = 0;

		targetLeftValue = Random.value;

		timeToChangeLeft = Random.value / 3 + 0.1f;
		
		// The step is the speed that reaches the target just as the timer expires. Going from 0.2
		// to 0.8 over 0.3 s gives a step of 2 per second. Any overshoot from frame timing is
		// clamped above.
		leftStep = (targetLeftValue - fireLeftValue) / timeToChangeLeft;
	}


	/// <summary>
	/// Метод для пересчета.
	/// </summary>
	private void CalculateValuesForRight () {
		timerRight = 0;
		
		targetRightValue = Random.value;
		
		timeToChangeRight = Random.value / 3 + 0.1f;
		
		rightStep = (targetRightValue - fireRightValue) / timeToChangeRight;
	}
}
