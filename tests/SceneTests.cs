using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Frames;

/// <summary>
/// What the game's scene does, loaded as the example loads it.
/// </summary>
public class SceneTests {
	readonly MenuSystemController menu;

	public SceneTests () {
		// The engine's state is static, so without this a previous test's objects and coroutines
		// would remain, and the clock would already be past times such as 21 s.
		Host.Unload ();
		menu = Game.Build ();
	}

	void Aim (string message, GameObject target) {
		// SendMessage calls nothing on an inactive object, so aiming while the sight is hidden
		// (still the case at 21 s) has no effect.
		menu.TargetSite.SendMessage (message, target.GetComponent<Collider> ());
	}

	/// <summary>
	/// Drops an enemy of the factory's prefab, named as the factory names it, and holds the sight on it.
	/// </summary>
	void Kill (int type) {
		string[] names = { "alien_01_mobile", "alien_02_mobile", "UFO_mobile" };
		GameObject[] prefabs = Host.scene.Find (g => g.name == "AlienFactory").GetComponent<AlienFactory> ().Enemies;
		// The copy is a new active object that gets the prefab's Collider and script copies, so
		// its behaviours wake even though the prefab itself is inactive.
		GameObject enemy = (GameObject)Object.Instantiate (prefabs[type], new Vector3 (0, 20, 5), Quaternion.identity);
		// Set after the copy is made, replacing the "(Clone)" name that Instantiate gives.
		enemy.name = names[type];
		Aim ("OnTriggerEnter", enemy);
		// 1.1 s covers the one-second hold that the sight test measures, with a frame or two to
		// spare.
		Run (1.1F);
		Assert.False (enemy.activeSelf);
	}

	[Fact]
	public void TheTutorialCountsDownIntoASixtySecondRound () {
		GameObject[] panels = { menu.TutorialSystem1, menu.TutorialSystem2, menu.TutorialSystem3, menu.TutorialSystem4 };
		// "000" is shown at 25.5 s and replaced in the same frame by the score's reset, 0.
		string[] messages = { "3", "2", "1", "GO", "0" };
		float[] fog = { 2, 4, 6, 18, 18 };
		RunTo (21);
		Assert.Equal ("", menu.TextView.text);
		Assert.All (panels, p => Assert.True (p.activeSelf));
		Assert.False (menu.TargetSite.activeSelf);
		for (int i = 0; i < messages.Length; i++) {
			RunTo (22 + i);
			Assert.Equal (messages[i], menu.TextView.text);
			Assert.Equal (fog[i], RenderSettings.fogEndDistance);
			// Panel k is shown while i < k-1, so at 24 s (i = 2) only TutorialSystem3 and
			// TutorialSystem4 are still up.
			Assert.Equal (new[] { i < 0, i < 1, i < 2, i < 3 }, panels.Select (p => p.activeSelf));
		}
		Assert.True (menu.TargetSite.activeSelf);
		for (int left = 59; left >= 0; left--) {
			// The round counts down one second per step, from ":59" at 27 s to ":0" at 86 s.
			RunTo (86 - left);
			Assert.Equal (":" + left, menu.TimerView.text);
			Assert.False (menu.Play1.activeSelf);
		}
		RunTo (87);
		Assert.Equal ("GAME OVER!", menu.TimerView.text);
		Assert.All (new[] { menu.Play1, menu.Play2, menu.Play3, menu.Play4 }, p => Assert.True (p.activeSelf));
	}

	[Fact]
	public void EnemiesDropOneToFourSecondsApartUntilGameOver () {
		RunUntil (() => menu.TextView.text == "0");
		float last = Time.time;
		HashSet<GameObject> seen = new HashSet<GameObject> ();
		while (menu.TimerView.text != "GAME OVER!") {
			Host.Step ();
			// seen.Add is true only the first time, so each enemy is checked once, in the frame it
			// appears, against the gap since the previous drop.
			foreach (GameObject enemy in Game.Enemies ().Where (seen.Add)) {
				Assert.Contains (enemy.name, new[] { "alien_01_mobile", "alien_02_mobile", "UFO_mobile" });
				Assert.InRange (Time.time - last, 0.99F, 4.01F);
				Assert.Equal (20, enemy.transform.position.y);
				Assert.InRange (enemy.transform.position.x, -15, 15);
				Assert.InRange (enemy.transform.position.z, -15, 15);
				last = Time.time;
			}
		}
		// Sixty seconds at most four seconds apart gives at least 15 drops.
		Assert.InRange (seen.Count, 15, 30);
		Run (5);
		Assert.All (Game.Enemies (), e => Assert.Contains (e, seen));
	}

	[Fact]
	public void HoldingTheSightOneSecondDestroysTheEnemy () {
		LaserAttack laser = menu.TargetSite.GetComponent<LaserAttack> ();
		// Two enemies are needed: one to kill and one to spare.
		RunUntil (() => Game.Enemies ().Count == 2);
		GameObject enemy = Game.Enemies ()[0], spared = Game.Enemies ()[1];
		float held = Time.time;
		Aim ("OnTriggerEnter", enemy);
		Run (0.45F);
		Assert.False (laser.Tech2.activeSelf);
		Run (0.1F);
		Assert.True (laser.Tech2.activeSelf);
		Assert.False (laser.Tech3.activeSelf);
		Vector3 where = enemy.transform.position;
		while (enemy.activeSelf) {
			where = enemy.transform.position;
			Host.Step ();
		}
		Assert.InRange (Time.time - held, 0.99F, 1.02F);
		Assert.True (laser.Tech3.activeSelf);
		GameObject explosion = Host.scene.Find (g => g.name == "Explosion(Clone)");
		Vector3 moved = explosion.transform.position - where;
		Assert.All (new[] { moved.x, moved.y, moved.z }, d => Assert.InRange (d, -0.2F, 0.2F));
		Run (0.45F);
		Assert.True (laser.Tech2.activeSelf && laser.Tech3.activeSelf);
		Run (0.1F);
		Assert.False (laser.Tech2.activeSelf || laser.Tech3.activeSelf);

		Aim ("OnTriggerEnter", spared);
		Run (0.6F);
		// 0.6 s of holding does not carry over after the exit, so the spared enemy survives the
		// next second.
		Aim ("OnTriggerExit", spared);
		Run (1);
		Assert.True (spared.activeSelf);
	}

	[Fact]
	public void KillsAddTheirWorthToTheScore () {
		RunUntil (() => menu.TextView.text == "0");
		Kill (0);
		Kill (0);
		Kill (2);
		Assert.Equal ("1200", menu.TextView.text);
		Assert.Equal (1200, ScoreSystem.Instance.GetScore ());
		Kill (1);
		// The alien_02 prefab's kill adds 200.
		Assert.Equal (1400, ScoreSystem.Instance.GetScore ());
	}

	[Fact]
	public void EachKillPlaysTheDestroyClip () {
		AudioSource speaker = Host.scene.Find (g => g.name == "SFXManager").GetComponent<AudioSource> ();
		RunUntil (() => menu.TextView.text == "0");
		Kill (0);
		Kill (2);
		Assert.Equal (new[] { "Destroy", "Destroy" }, speaker.played.Select (c => c.name));
	}

	[Fact]
	public void HoldingTheSightOnAReplayTargetStartsANewRound () {
		RunUntil (() => menu.TextView.text == "0");
		Kill (0);
		RunUntil (() => menu.TimerView.text == "GAME OVER!");
		List<GameObject> earlier = Game.Enemies ();
		// Any replay target works, not only Play1, which the example aims at.
		Aim ("OnTriggerEnter", menu.Play3);
		Run (1.1F);
		Assert.All (new[] { menu.Play1, menu.Play2, menu.Play3, menu.Play4 }, p => Assert.False (p.activeSelf));
		// The new round's score.
		Assert.Equal ("0", menu.TextView.text);
		Run (1);
		Assert.Equal (":59", menu.TimerView.text);
		Run (4);
		Assert.Contains (Game.Enemies (), e => !earlier.Contains (e));
	}
}
