/*
 * Eases a shared tilt angle each Update toward the device's normalized sideways acceleration times
 * −45°, and maps it to tiltNormX: an angle of −45 gives 1, 0 gives 0.5 and 45 gives 0.
 */
using UnityEngine;

[System.Serializable]
public class accelerometer : MonoBehaviour
{

	private float maxTilt = 45.0f;
	private float rotationDamp = 1.75f;
	public static float tiltAngle;
	public static float tiltNormX;

	public void Awake(){}
	
	public void Update() => manageAccelerometer ();
	
	public void manageAccelerometer(){

		float factor = -1;
		float rotation = Input.acceleration.normalized.x * maxTilt * factor;
		tiltAngle = Mathf.LerpAngle(tiltAngle, rotation, rotationDamp * Time.deltaTime);
		tiltNormX = 1 - (maxTilt + tiltAngle) * 100 / maxTilt * 0.01f * 0.5f;

	}
} // class accelerometer
