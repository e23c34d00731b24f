using UnityEngine;

/// <summary>
/// Plays the Destroy clip through this object's AudioSource whenever LaserAttack reports a kill.
/// </summary>
public class SFXManager : MonoBehaviour {
	
	#region Public Refereences
	public AudioClip Blaster;
	public AudioClip Destroy;
	#endregion
	
	#region OnEnable
	private void OnEnable () {
		LaserAttack.OnEnemyKilled += HandleEnemyDestroyed;
	}
	#endregion
	
	#region OnDisable
	private void OnDisable () {
		LaserAttack.OnEnemyKilled -= HandleEnemyDestroyed;
	}
	#endregion
	
	#region HandleEnemyDestroyed
	private void HandleEnemyDestroyed (EnemyTypes enemy) {
		// Plays the same clip for every enemy type; PlayOneShot lets overlapping kills overlap.
		audio.PlayOneShot(Destroy);
	}
	#endregion
	
	#region Start
	private void Start () {
	}
	#endregion
	
	#region Update
	private void Update () {
	}
	#endregion
}
