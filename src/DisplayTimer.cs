/*
 * Writes the real time since startup, in seconds, to a GUIText every frame.
 */
using UnityEngine;

public class DisplayTimer : MonoBehaviour {
	
	#region Public Variable
	public GUIText TimerView;
	#endregion
	
	#region Start
	private void Start () {
	
	}
	#endregion
	
	#region Update
	private void Update () {
		TimerView.text = Time.realtimeSinceStartup.ToString ();
	}
	#endregion
}
