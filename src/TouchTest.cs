/*
 * Shows a GUIText only while the primary mouse button, or a touch reported as that button, is held
 * down.
 */
using UnityEngine;

public class TouchTest : MonoBehaviour {
	
	#region Public
	public GUIText TouchViewer;
	#endregion
	
	#region Start
	private void Start () {
		// Hidden until the first press.
		TouchViewer.enabled = false;
	}
	#endregion
	
	#region Update
	private void Update () {
		if (Input.GetMouseButtonDown(0)) {
			TouchViewer.enabled = true;
		} else if (Input.GetMouseButtonUp(0)) {
			TouchViewer.enabled = false;
		}
	}
	#endregion
}
