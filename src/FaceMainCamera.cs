using UnityEngine;

public class FaceMainCamera : MonoBehaviour {



	// Update is called once per frame
	void Update () {
		// Points from the camera to this object, so forward faces away from it. Needs a camera
		// tagged MainCamera.
		Vector3 direction = transform.position - Camera.main.transform.position;
		transform.rotation = Quaternion.LookRotation(direction);
	}
}
