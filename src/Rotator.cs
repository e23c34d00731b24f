using UnityEngine;

/// <summary>
/// Uses the accelerometer reading as Euler angles each frame.
/// </summary>
public class Rotator : MonoBehaviour {
	
	#region Start
	private void Start () {
		
	}
	#endregion
	
	#region Update
	private void Update () {
		// Acceleration is in units of g, so resting tilt turns the object by only about a degree.
		transform.localEulerAngles = new Vector3(Input.acceleration.x, Input.acceleration.y, Input.acceleration.z);
	}
	#endregion
}
