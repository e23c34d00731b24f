// The host's part, which Unity's scene and player do on the phone: it builds the game's scene in code, runs the
// frame loop of the stand-in engine (stubs/), plays the phone's and the physics' part and prints what the
// screen shows once a second, until the second GAME OVER.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's scene, every script of src/ in it, wired as its fields ask. The tests load the same scene.
/// </summary>
public static class Game {

	#region Build
	public static MenuSystemController Build () {
		GameObject camera = new GameObject ("Main Camera");
		camera.AddComponent<GyroscopeCamera> ();
		GameObject sight = Child ("TargetSite", camera);
		sight.AddComponent<Collider> ();
		LaserAttack laser = sight.AddComponent<LaserAttack> ();
		laser.Tech2 = Child ("Tech2", sight);
		laser.Tech3 = Child ("Tech3", sight);
		laser.Explosion = Prefab ("Explosion");
		laser.Explosion.AddComponent<TimedDestroyer> ();

		MenuSystemController menu = new GameObject ("MenuSystemController").AddComponent<MenuSystemController> ();
		menu.TextView = Text ("TextView", "");
		menu.TimerView = Text ("TimerView", "");
		menu.TutorialSystem1 = Panel ("TutorialSystem1");
		menu.TutorialSystem2 = Panel ("TutorialSystem2");
		menu.TutorialSystem3 = Panel ("TutorialSystem3");
		menu.TutorialSystem4 = Panel ("TutorialSystem4");
		menu.Play1 = Target ("PlayAgain1");
		menu.Play2 = Target ("PlayAgain2");
		menu.Play3 = Target ("PlayAgain3");
		menu.Play4 = Target ("PlayAgain4");
		menu.TargetSite = sight;

		new GameObject ("ScoreSystem").AddComponent<ScoreSystem> ();
		SFXManager sfx = new GameObject ("SFXManager").AddComponent<SFXManager> ();
		sfx.gameObject.AddComponent<AudioSource> ();
		sfx.Blaster = new AudioClip { name = "Blaster" };
		sfx.Destroy = new AudioClip { name = "Destroy" };

		GameObject factory = new GameObject ("AlienFactory");
		factory.transform.position = new Vector3 (0, 20, 0);
		factory.AddComponent<AlienFactory> ().Enemies = new GameObject[] { Enemy<BasicAlienAttack> ("alien_01"), Enemy<BasicAlienAttack> ("alien_02"), Enemy<FlyingAlienAttack> ("UFO") };

		new GameObject ("MobileSettings").AddComponent<MobileSettings> ();

		new GameObject ("GyroTest").AddComponent<GyroTest> ();
		new GameObject ("Rotator").AddComponent<Rotator> ();
		ViewController view = new GameObject ("ViewController").AddComponent<ViewController> ();
		view.XRot = Text ("XRot", "");
		view.YRot = Text ("YRot", "");
		view.ZRot = Text ("ZRot", "");
		new GameObject ("TouchTest").AddComponent<TouchTest> ().TouchViewer = Text ("TouchViewer", "TOUCHED");
		new GameObject ("DisplayTimer").AddComponent<DisplayTimer> ().TimerView = Text ("SinceStart", "");

		GameObject background = new GameObject ("Background");
		background.AddComponent<Renderer> ();
		background.AddComponent<MaterialScroller> ();
		new GameObject ("Planet").AddComponent<RotationSpinner> ().GLITCH = true;
		new GameObject ("Title").AddComponent<Text3DController> ();
		return menu;
	}

	static GameObject Child (string name, GameObject parent) {
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// A prefab is made inactive before its components go on, so that it runs nothing.
	/// </summary>
	static GameObject Prefab (string name) {
		GameObject prefab = new GameObject (name);
		prefab.SetActive (false);
		return prefab;
	}

	static GameObject Enemy<T> (string name) where T : Component, new () {
		GameObject enemy = Prefab (name);
		enemy.AddComponent<Collider> ();
		enemy.AddComponent<T> ();
		return enemy;
	}

	static GUIText Text (string name, string text) {
		GUIText view = new GameObject (name).AddComponent<GUIText> ();
		view.text = text;
		return view;
	}

	/// <summary>
	/// The panels' art is a blank placeholder: a text that shows the panel's name.
	/// </summary>
	static GameObject Panel (string name) {
		return Text (name, name).gameObject;
	}

	static GameObject Target (string name) {
		GameObject target = Panel (name);
		target.AddComponent<Collider> ();
		return target;
	}
	#endregion

	#region Enemies
	/// <summary>
	/// The live enemies, known by name as LaserAttack knows them; the prefabs are inactive.
	/// </summary>
	public static List<GameObject> Enemies () {
		return Host.scene.FindAll (g => g.activeSelf && (g.name.StartsWith ("alien") || g.name.StartsWith ("UFO")));
	}
	#endregion
}

public static class Program {

	#region Main
	public static void Main () {
		MenuSystemController menu = Game.Build ();
		AudioSource speaker = Host.scene.Find (g => g.name == "SFXManager").GetComponent<AudioSource> ();
		int roundsOver = 0, heard = 0, second = 0;
		MenuSystemController.OnGameEnd += () => roundsOver++;
		GameObject aim = null;
		while (roundsOver < 2) {
			// The phone turns slowly and is touched once, for about a second.
			float t = Time.time;
			Input.gyro.attitude = Quaternion.Euler (new Vector3 (20 * System.MathF.Sin (t / 5), 3 * t, 0));
			Input.acceleration = new Vector3 (System.MathF.Sin (t / 3), System.MathF.Cos (t / 3), -0.5F);
			Input.SetMouseButton (0, t >= 3 && t < 4);

			Host.Step ();

			// The physics, after the frame: the sight is held on a replay target while one shows, else on one
			// live enemy until it is gone.
			GameObject next = menu.Play1.activeSelf ? menu.Play1 : Game.Enemies ().FirstOrDefault ();
			if (next != aim && (aim == null || !aim.activeSelf || next == menu.Play1)) {
				if (aim != null && aim.activeSelf) {
					menu.TargetSite.SendMessage ("OnTriggerExit", aim.GetComponent<Collider> ());
				}
				aim = next;
				if (aim != null) {
					menu.TargetSite.SendMessage ("OnTriggerEnter", aim.GetComponent<Collider> ());
				}
			}

			foreach (AudioClip clip in speaker.played.Skip (heard)) {
				System.Console.WriteLine ("  sound: " + clip.name);
			}
			heard = speaker.played.Count;
			if (Time.time >= second || roundsOver == 2) {
				Show ();
				second++;
			}
		}
	}

	/// <summary>
	/// The time and the texts of the GUITexts that are enabled: what the screen shows.
	/// </summary>
	static void Show () {
		IEnumerable<string> texts = Host.scene.Where (g => g.activeSelf).Select (g => g.GetComponent<GUIText> ()).Where (v => v != null && v.enabled).Select (v => v.name + " " + v.text);
		System.Console.WriteLine (Time.time.ToString ("0.0").PadLeft (6) + " s | " + string.Join (" | ", texts));
	}
	#endregion
}
