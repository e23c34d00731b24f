using UnityEngine;

public class GyroTest : MonoBehaviour {
	
	#region Private Variables
	private Gyroscope gyro;
	#endregion
	
	#region Start
	private void Start () {
		gyro = Input.gyro;
		gyro.enabled = true;
		// 0.0166666675 s is one frame at 60 fps.
		gyro.updateInterval = 0.0166666675f;
	}
	#endregion
	
	#region Update
	private void Update () {
		transform.localRotation = gyro.attitude;
	}
	#endregion
}
