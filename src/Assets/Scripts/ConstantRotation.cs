using UnityEngine;

public class ConstantRotation : MonoBehaviour
{
	private Transform transform;
	public float degreesInSecond;

	// Use this for initialization
	void Awake ()
	{
		transform = GetComponent<Transform> ();
	}
	
	// Update is called once per frame
	void Update()
	{
        // Scaling by frame time keeps the turn rate per second, e.g. 90 turns 90 degrees each
        // second.
        float yShift = degreesInSecond * Time.deltaTime;
		transform.Rotate (new Vector3 (0, yShift, 0));
	}
}
