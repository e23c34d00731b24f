/*
 * Sets mobile runtime options once at startup.
 */
using UnityEngine;

public class MobileSettings : MonoBehaviour {
	
	#region Start
	private void Start () {
		Application.targetFrameRate = 60;
		// Vsync is turned off because it would override targetFrameRate.
		QualitySettings.vSyncCount = 0;
		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on.
		Screen.sleepTimeout = -1;
	}
	#endregion
	
	#region Update
	private void Update () {
		
	}
	#endregion
}
