using UnityEngine;

/// <summary>
/// Like BasicAlienAttack, but it climbs more slowly at 0.0525 units per frame, and each frame it
/// also sidesteps around the vertical axis through the origin.
/// </summary>
public class FlyingAlienAttack : MonoBehaviour {
	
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
			_t.position = new Vector3 (_t.position.x, _t.position.y+0.0525f, _t.position.z);
		}
		
		// Faces a point on the world y axis at its own height, so moving along its right vector
		// circles that axis.
		_t.LookAt (new Vector3 (0,_t.position.y,0));
		_t.position += _t.right * 0.008f;
		
		if (_t.position.y > 30 && destroyLock == false) {
			destroyLock = true;
			Destroy (this.gameObject);
		}
	}
	#endregion
}
