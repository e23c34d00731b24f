using UnityEngine;

/// <summary>
/// Keeps the score for the current round. It resets to 0 on MenuSystemController's start event and
/// adds points on each LaserAttack kill. After every change it raises OnScoreUpdated, which
/// MenuSystemController displays.
/// </summary>
public class ScoreSystem : MonoBehaviour {
	
	#region Scoring Delegates + Events
	public delegate void ScoreEvent (int score);
	public static event ScoreEvent OnScoreUpdated;
	#endregion
	
	#region Private Variables
	private int _score;
	/// <summary>
	/// Set in Awake, so the last instance to awake is the one returned.
	/// </summary>
	private static ScoreSystem _instance;
	#endregion
	
	#region Properties
	public static ScoreSystem Instance {
		get {
			// If no instance has awoken yet, this only logs and then returns null.
			if (_instance == null) {
				Debug.Log("ScoreSystem not a GameObject!");
			}
			return _instance;
		}
	}
	#endregion
	
	#region Awake
	private void Awake () {
		_instance = this;
	}
	#endregion
	
	#region OnEnable
	private void OnEnable () {
		LaserAttack.OnEnemyKilled += HandleLaserAttackOnEnemyKilled;
		MenuSystemController.OnGameStart += HandleGameStart;
	}
	#endregion
	
	#region OnDisable
	private void OnDisable () {
		LaserAttack.OnEnemyKilled -= HandleLaserAttackOnEnemyKilled;
		MenuSystemController.OnGameStart -= HandleGameStart;
	}
	#endregion
	
	#region HandleGameStart
	private void HandleGameStart () {
		// The event is raised even on reset, so the display returns to 0.
		_score = 0;
		if (OnScoreUpdated != null) {
			OnScoreUpdated(_score);
		}
	}
	#endregion
	
	#region HandleLaserAttackOnEnemyKilled
	private void HandleLaserAttackOnEnemyKilled (EnemyTypes enemy) {
		// Example: killing Alien1 and then a UFO gives 100 and then 1100.
		switch (enemy) {
			case EnemyTypes.Alien1:
				_score += 100;
				break;
			case EnemyTypes.Alien2:
				_score += 200;
				break;
			case EnemyTypes.UFO:
				_score += 1000;
				break;
		}
		
		if (OnScoreUpdated != null) {
			OnScoreUpdated(_score);
		}
	}
	#endregion
	
	#region GetScore
	public int GetScore () {
		return _score;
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
