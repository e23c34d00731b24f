/*
 * Acts as the aiming trigger. An alien or UFO that stays inside for 0.5 s shows Tech2; after
 * another 0.5 s it shows Tech3, spawns Explosion at the target, destroys the target and raises
 * OnEnemyKilled, then both effects are hidden 0.5 s later. A PlayAgain object follows the same
 * timing and raises OnPlayAgain. The counters number each entry, so only the timer from the latest
 * entry can act.
 */
using UnityEngine;

public class LaserAttack : MonoBehaviour {
	
	#region Public References
	public GameObject Tech2;
	public GameObject Tech3;
	public GameObject Explosion;
	#endregion
	
	#region Delegates & Events
	/// <summary>
	/// The enemy type is the one recorded at the most recent lock-on.
	/// </summary>
	public delegate void LaserAttackEvent(EnemyTypes enemy);
	public delegate void LaserAttackMenuEvent();
	public static event LaserAttackEvent OnEnemyKilled;
	public static event LaserAttackMenuEvent OnPlayAgain;
	#endregion
	
	#region Private Variables
	private Transform alienLock;
	private EnemyTypes typeLockedOn;
	private bool lockOn;
	private bool lockOnPlay;
	/// <summary>
	/// Goes up on each alien entry; a timer holding an older number does nothing.
	/// </summary>
	private int lockCount;
	private int lockCountPlay;
	#endregion
	
	#region Start
	private void Start () {
		Tech2.SetActive (false);
		Tech3.SetActive (false);
	}
	#endregion
	
	#region Update
	private void Update () {
	}
	#endregion
	
	#region OnTriggerEnter
	private void OnTriggerEnter (Collider col) {
		Debug.Log ("Hello2?" + col.transform.name);
		// The names must match those set in AlienFactory.CreateEnemy. A matching prefix with an
		// unlisted name keeps the previous typeLockedOn.
		if (col.transform.name.StartsWith ("alien") || col.transform.name.StartsWith ("UFO")) {
			switch (col.transform.name) {
			case "UFO_mobile":
				typeLockedOn = EnemyTypes.UFO;
				break;
			case "alien_01_mobile":
				typeLockedOn = EnemyTypes.Alien1;
				break;
			case "alien_02_mobile":
				typeLockedOn = EnemyTypes.Alien2;
				break;
			}
			
			lockOn = true;
			alienLock = col.transform;
			// Each entry starts a new timer, which fires only while this entry's lock is held.
			StartCoroutine (StartBlastTimer (++lockCount));
		}
		
		if (col.transform.name.StartsWith ("PlayAgain")) {
			lockOnPlay = true;
			StartCoroutine (StartPlayAgainTimer (++lockCountPlay));
		}
	}
	#endregion
	
	#region OnTriggerExit
	private void OnTriggerExit (Collider col) {
		// Only leaving the currently locked target breaks the lock; other objects leaving are
		// ignored.
		if (col.transform.Equals (alienLock) && lockOn == true) {
			lockOn = false;
			alienLock = null;
			StartCoroutine (StartBlastTimer (lockCount));
		}
		
		if (col.transform.name.StartsWith ("PlayAgain") && lockOnPlay == true) {
			lockOnPlay = false;
		}
	}
	#endregion
	
	#region StartPlayAgainTimer
	private System.Collections.IEnumerator StartPlayAgainTimer(int lockNumber) {
		yield return new WaitForSeconds (0.5f);
		// Example: enter at 0 s, leave at 0.7 s. The 1.0 s check finds lockOnPlay false, so
		// nothing is raised.
		if (lockOnPlay == true && lockNumber == lockCountPlay) {
			Tech2.SetActive(true);
			yield return new WaitForSeconds (0.5f);
			if (lockOnPlay == true && lockNumber == lockCountPlay) {
				Tech3.SetActive (true);
				// Cleared before raising OnPlayAgain, so a pending timer cannot fire the event
				// twice.
				lockOnPlay = false;
				if(OnPlayAgain != null) {
					OnPlayAgain ();
				}
				yield return new WaitForSeconds (0.5f);
				Tech2.SetActive (false);
				Tech3.SetActive (false);
			}
		}
	}
	#endregion
	
	#region StartBlastTimer
	private System.Collections.IEnumerator StartBlastTimer(int lockNumber) {
		yield return new WaitForSeconds (0.5f);
		// alienLock can be cleared by OnTriggerExit while the wait runs, so it is checked again
		// after each wait.
		if (lockOn == true && lockNumber == lockCount && alienLock != null) {
			Tech2.SetActive(true);
			yield return new WaitForSeconds (0.5f);
			if (lockOn == true && lockNumber == lockCount && alienLock != null) {
				Tech3.SetActive (true);
				// Ends the lock before destroying, so the next kill needs a fresh trigger entry.
				lockOn = false;
				Instantiate (Explosion, alienLock.position, Quaternion.identity);
				Destroy (alienLock.gameObject);
				if (OnEnemyKilled != null) {
					OnEnemyKilled (typeLockedOn);
				}
				// Dropped because the destroyed transform must not be used for later checks.
				alienLock = null;
				yield return new WaitForSeconds (0.5f);
				Tech2.SetActive (false);
				Tech3.SetActive (false);
			}
		}
	}
	#endregion
}
