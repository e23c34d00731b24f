/*
 * Applies the device gyroscope's attitude directly to this object's local rotation every frame.
 */
using UnityEngine;

public class GyroTest : MonoBehaviour {
	
	#region Private Variables
	private Gyroscope gyro;
	#endregion
	
	#region Start
	private void Start () {
		gyro = Input.gyro;
		gyro.enabled = true;
		// One frame at 60 fps.
		gyro.updateInterval = 1F / 60F;
	}
	#endregion
	
	#region Update
	private void Update () {
		// Raw attitude, without any axis correction.
		transform.localRotation = gyro.attitude;
	}
	#endregion
}
