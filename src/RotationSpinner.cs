using UnityEngine;

/// <summary>
/// Spins this object about its local y axis, or its z axis when zRotOnly is set, by Speed degrees
/// each frame.
/// </summary>
public class RotationSpinner : MonoBehaviour {
	
	#region Public Variables
	/// <summary>
	/// Added per frame, not scaled by time: 3 degrees at 60 fps is 180 degrees per second.
	/// </summary>
	public float Speed = 3F;
	public bool GLITCH;
	public bool zRotOnly;
	#endregion
	
	#region Private Variables
	private Transform _t;
	#endregion
	
	#region Start
	private void Start () {
		_t = transform;
		if(GLITCH) {
			StartCoroutine (GlitchRandomizer());
		}
	}
	
	/// <summary>
	/// Every 0.1 to 3.2 s it reverses direction with a new random magnitude. A positive speed
	/// becomes -3 to -1.1, and zero or negative becomes 1.1 to 3, so the speed is never left at 0.
	/// </summary>
	private System.Collections.IEnumerator GlitchRandomizer() {
		yield return new WaitForSeconds(Random.Range(0.1F,3.2F));
		if (Speed>0) { 
			Speed = Random.Range(-3F,-1.1F);
		} else {
			Speed = Random.Range(1.1F,3F);
		}
		StartCoroutine (GlitchRandomizer());
	}
	#endregion
	
	#region Update
	private void Update () {
		Vector3 currentRot = _t.localEulerAngles; 
		if(!zRotOnly) {
			_t.localEulerAngles = new Vector3(currentRot.x, currentRot.y + Speed, currentRot.z);
		} else {
			_t.localEulerAngles = new Vector3(currentRot.x, currentRot.y, currentRot.z + Speed);
		}
	}
	#endregion
}
