/*
 * Runs the game flow. Start hides the target and the play-again objects, then waits 20.5 s.
 * Countdown then shows 3, 2, 1 and GO a second apart, widening the fog and switching off tutorial
 * objects. One more second later it raises OnGameStart, to which ScoreSystem and AlienFactory
 * subscribe, and starts GameTimer. When time runs out, the timer raises OnGameEnd and shows the
 * play-again objects; LaserAttack's OnPlayAgain starts a new round.
 */
using UnityEngine;

public class MenuSystemController : MonoBehaviour {
	
	#region Public References
	public GUIText TextView;
	public GUIText TimerView;
	public GameObject TutorialSystem1;
	public GameObject TutorialSystem2;
	public GameObject TutorialSystem3;
	public GameObject TutorialSystem4;
	public GameObject Play1;
	public GameObject Play2;
	public GameObject Play3;
	public GameObject Play4;
	public GameObject TargetSite;
	#endregion
	
	#region Delegates & Events
	public delegate void MenuSystemEvent();
	public static event MenuSystemEvent OnGameStart;
	public static event MenuSystemEvent OnGameEnd;
	#endregion
	
	#region Private Variables
	private bool readyForScore;
	/// <summary>
	/// Seconds per round; HandlePlayAgain resets it to 60.
	/// </summary>
	private int timerTime = 60;
	/// <summary>
	/// Shown and then decremented, so the display reads 3, 2, 1.
	/// </summary>
	private int TimeCount = 3;
	#endregion
	
	#region OnEnable
	private void OnEnable () {
		ScoreSystem.OnScoreUpdated += HandleScoreUpdate;
		LaserAttack.OnPlayAgain += HandlePlayAgain;
	}
	#endregion
	
	#region OnDisable
	private void OnDisable () {
		ScoreSystem.OnScoreUpdated -= HandleScoreUpdate;
		LaserAttack.OnPlayAgain -= HandlePlayAgain;
	}
	#endregion
	
	#region HandlePlayAgain
	private void HandlePlayAgain () {
		Play1.SetActive (false);
		Play2.SetActive (false);
		Play3.SetActive (false);
		Play4.SetActive (false);
		// Must be reset before GameTimer restarts, because the previous round left it at 0.
		timerTime = 60;
		//Produce game start event
		if (OnGameStart != null) {
			OnGameStart ();
		}
		//Run Timer
		StartCoroutine (GameTimer ());
	}
	#endregion
	
	#region HandleScoreUpdate
	private void HandleScoreUpdate (int score) {
		TextView.text = score.ToString();
	}
	#endregion
	
	#region Start
	private void Start () {
		StartCoroutine (DelayCountdown ());
		TargetSite.SetActive (false);
		Play1.SetActive (false);
		Play2.SetActive (false);
		Play3.SetActive (false);
		Play4.SetActive (false);
	}
	#endregion
	
	#region DelayCountdown
	private System.Collections.IEnumerator DelayCountdown() {
		yield return new WaitForSeconds(20.5F);
		StartCoroutine (Countdown ());
	}
	#endregion
	
	#region Countdown
	private System.Collections.IEnumerator Countdown() {
		yield return new WaitForSeconds(1F);
		TextView.text = TimeCount.ToString ();
		TimeCount--;
		// The fog end grows from 2 to 4, 6 and finally 18 during the countdown, revealing the
		// scene step by step.
		RenderSettings.fogEndDistance = 2F;
		TutorialSystem1.SetActive (false);
		
		yield return new WaitForSeconds(1F);
		TextView.text = TimeCount.ToString ();
		TimeCount--;
		RenderSettings.fogEndDistance = 4F;
		TutorialSystem2.SetActive (false);
		
		yield return new WaitForSeconds(1F);
		TextView.text = TimeCount.ToString ();
		TimeCount--;
		RenderSettings.fogEndDistance = 6F;
		TutorialSystem3.SetActive (false);
		
		yield return new WaitForSeconds(1F);
		TextView.text = "GO";
		RenderSettings.fogEndDistance = 18F;
		TutorialSystem4.SetActive (false);
		
		// The game starts 25.5 s after Start: 20.5 s of delay plus five 1 s steps.
		yield return new WaitForSeconds(1F);
		TextView.text = "000";
		readyForScore = true;
		TargetSite.SetActive (true);
		//Produce game start event
		if (OnGameStart != null) {
			OnGameStart ();
		}
		//Run Timer
		StartCoroutine (GameTimer ());
	}
	#endregion
	
	#region GameTimer
	/// <summary>
	/// Ticks once a second by starting a fresh copy of itself. From 60, the first tick shows ":59"
	/// and the sixtieth shows ":0". The next tick finds timerTime at 0, so it ends the game 61 s
	/// after the round began.
	/// </summary>
	private System.Collections.IEnumerator GameTimer() {
		yield return new WaitForSeconds(1F);
		// Same as timerTime > 0.
		if (timerTime-1 > -1) {
			timerTime--;
			TimerView.text = ":"+timerTime.ToString ();
			StartCoroutine (GameTimer());	
		} else {
			TimerView.text = "GAME OVER!";
			if (OnGameEnd != null) {
				OnGameEnd ();
			}
			Play1.SetActive(true);
			Play2.SetActive(true);
			Play3.SetActive(true);
			Play4.SetActive(true);
		}
	}
	#endregion
}
