/*
 * Tilts the camera from the accelerometer: forward tilt (z) maps to up to 180 degrees of pitch,
 * eased toward that angle each frame.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	float xRot, yRot, zRot;
	public float rotSpeed = 20;
	void Update () {
		xRot = Input.acceleration.z * -180;
		zRot = 0;
		transform.rotation = Quaternion.Lerp (transform.rotation,Quaternion.Euler(new Vector3 (xRot, yRot, zRot)),Time.deltaTime*rotSpeed);
	}
}
