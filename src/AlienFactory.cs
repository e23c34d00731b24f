/*
 * Spawns random enemy prefabs around this object while a game runs. MenuSystemController's start
 * event resets the count and launches Generator, which waits, calls CreateEnemy and then starts a
 * new copy of itself; the end event clears GameOn and stops it.
 */
using UnityEngine;

public class AlienFactory : MonoBehaviour {
	
	#region Public References
	public GameObject[] Enemies;
	#endregion
	
	#region Private Variables
	private bool GameOn;
	/// <summary>
	/// Set to 0 at each game start, so the initial 6 matters only before the first start.
	/// </summary>
	private int totalEnemies = 6;
	#endregion
	
	#region Start
	private void Start () {
		
	}
	#endregion
	
	#region OnEnable
	private void OnEnable () {
		MenuSystemController.OnGameStart += HandleGameStart;
		MenuSystemController.OnGameEnd += HandleGameEnd;
	}
	#endregion
	
	#region OnDisable
	private void OnDisable () {
		MenuSystemController.OnGameStart -= HandleGameStart;
		MenuSystemController.OnGameEnd -= HandleGameEnd;
	}
	#endregion
	
	#region HandleGameEnd
	private void HandleGameEnd () {
		//Set Game
		GameOn = false;
		//Terminate Generator Coroutine
		StopCoroutine("Generator");
	}
	#endregion
	
	#region HandleGameStart
	private void HandleGameStart () {
		//Set Game
		GameOn = true;
		totalEnemies = 0;
		//Activate Generator Coroutine
		StartCoroutine("Generator");
	}
	#endregion
	
	#region Generator
	private System.Collections.IEnumerator Generator () {
		// Integer Random.Range excludes its upper bound, so each wait is 1 to 4 whole seconds.
		yield return new WaitForSeconds (Random.Range (1, 5));
		// Spawns only while fewer than 30 have been made, so a game gets at most 30 enemies.
		if (totalEnemies + 1 < 31 && GameOn) {
			CreateEnemy ();
			// Restarting by string name keeps StopCoroutine("Generator") able to stop it.
			StartCoroutine("Generator");	
		}
	}
	#endregion
	
	#region Update
	private void Update () {
	}
	#endregion
	
	#region CreateEnemy
	private void CreateEnemy () {
		int enemyType = Random.Range (0, Enemies.Length);
		GameObject newEnemy = Instantiate (Enemies[enemyType], new Vector3 (Random.Range (-15f, 15f), transform.position.y, Random.Range (-15f, 15f)), Quaternion.identity) as GameObject;
		// LaserAttack reads these names to tell enemy types apart; any index above 2 keeps the
		// default clone name.
		switch (enemyType) {
		case 0:
			newEnemy.transform.name = "alien_01_mobile";
			break;
		case 1:
			newEnemy.transform.name = "alien_02_mobile";
			break;
		case 2:
			newEnemy.transform.name = "UFO_mobile";
			break;
		}
		totalEnemies++;
	}
	#endregion
}
