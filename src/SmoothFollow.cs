using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{

	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	private float distance = 10.0f;
	// the height we want the camera to be above the target
	private float height;
	private float heightDamping = 2.0f;
	private float rotationDamping = 10.0f;
	private float maxOffset = 2.5f;
	private float camSpeed = 0.15f;

	public void Update(){
		// Early out if we don't have a target
		if (!target)
			return;

		// Calculate the current rotation angles
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		Vector3 temp = transform.position;
		temp.y = currentHeight;
		transform.position = temp;
		// Maps the sine from -1..1 onto 0..1. With camSpeed 0.15 one full sway takes 2π/0.15,
		// about 42 seconds.
		float SinAnim = ( 1 + Mathf.Sin(Time.time * camSpeed) ) * 0.5f; // map to range of 0 - 1
		// Sets an absolute world x between -2.5 and 2.5, replacing the x from the follow step
		// whatever the target's x is.
		float newOffsetX = Mathf.Lerp(maxOffset * -1, maxOffset, SinAnim);
		Vector3 temp2 = transform.position;
		temp2.x = newOffsetX;
		transform.position = temp2;

		// Always look at the target
		transform.LookAt (target);
	}
} // class SmoothFollow
