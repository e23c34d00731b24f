/*
 * Moves an enemy down 0.025 units per frame until the next step would reach y 5.5, then up 0.125
 * units per frame, and destroys it once it passes y 30.
 */
using UnityEngine;

public class BasicAlienAttack : MonoBehaviour {
	
	#region Private Variables
	private Transform _t;
	private bool down = true;
	private bool destroyLock;
	#endregion
	
	#region Start
	private void Start () {
		_t = transform;
	}
	#endregion
	
	#region Update
	private void Update () {
		if (_t.position.y-0.025f > 5.5f && down == true) {
			_t.position = new Vector3 (_t.position.x, _t.position.y-0.025f, _t.position.z);
		} else {
			down = false;
		}
		
		if (down == false) {
			_t.position = new Vector3 (_t.position.x, _t.position.y+0.125f, _t.position.z);
		}
		
		// destroyLock keeps Destroy from being requested again on later frames.
		if (_t.position.y > 30 && destroyLock == false) {
			destroyLock = true;
			Destroy (this.gameObject);
		}
	}
	#endregion
}
