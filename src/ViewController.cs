/*
 * Writes the raw accelerometer x, y and z readings, in g, to three GUITexts every frame.
 */
using UnityEngine;

public class ViewController : MonoBehaviour {
	
	#region Public
	public GUIText XRot;
	public GUIText YRot;
	public GUIText ZRot;
	#endregion
	
	#region Start
	private void Start () {
	
	}
	#endregion
	
	#region Update
	private void Update () {
		XRot.text = Input.acceleration.x.ToString();
		YRot.text = Input.acceleration.y.ToString();
		ZRot.text = Input.acceleration.z.ToString();
	}
	#endregion
}
