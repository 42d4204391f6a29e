/*
 * On Awake, caches its camera and its parent's transform, then moves that parent to (0, 0, -10)
 * and sets orthographic size 3.4.
 */
using UnityEngine;

public class CameraAspectScript : MonoBehaviour {

	
	private Camera camera;
	private Transform cameraHolderTransform;

	void Awake () {
		camera = this.gameObject.GetComponent<Camera>();
		// The camera's object must have a parent, whose transform is the one moved.
		cameraHolderTransform = this.gameObject.GetComponent<Transform>().parent.GetComponent<Transform>();

		SetStandardCameraSettings();
	}

    public void SetStandardCameraSettings() {

        cameraHolderTransform.position = new Vector3(0f, 0f, -10f);

        camera.orthographicSize = 3.4f;

    }
}
