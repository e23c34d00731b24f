/*
 * Destroys its own GameObject TimeToDie seconds after it is created.
 */
using UnityEngine;

public class TimedDestroyer : MonoBehaviour {
	
	#region Public Variables
	public float TimeToDie = 5F;
	#endregion
	
	#region Start
	private void Start () {
	}
	#endregion
	
	#region Awake
	private void Awake () {
		// Started in Awake, after serialized fields are loaded, so the value set in the Inspector
		// is used.
		StartCoroutine (PrepareToDie());
	}
	
	private System.Collections.IEnumerator PrepareToDie() {
		yield return new WaitForSeconds (TimeToDie);
		Destroy (this.gameObject);
	}
	#endregion
	
	#region Update
	private void Update () {
	}
	#endregion
}
