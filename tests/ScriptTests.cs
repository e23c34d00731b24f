using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Frames;

/// <summary>
/// What single scripts do, each on a GameObject of its own, run by the frame loop.
/// </summary>
public class ScriptTests {

	public ScriptTests () {
		Host.Unload ();
		// This is static state; without it a test would inherit the rate that an earlier test
		// left, such as the -1 of the MobileSettings test, which makes Step fall back to 30 frames
		// a second.
		Application.targetFrameRate = 60;
	}

	static T Make<T> () where T : Component, new () {
		// The object is active, so AddComponent runs Awake and OnEnable at once; Start waits for
		// the first Step.
		return new GameObject (typeof (T).Name).AddComponent<T> ();
	}

	[Fact]
	public void TheExplosionIsClearedAwayAfterTimeToDie () {
		GameObject explosion = Make<TimedDestroyer> ().gameObject;
		RunTo (4.9F);
		Assert.Contains (explosion, Host.scene);
		RunTo (5.1F);
		Assert.DoesNotContain (explosion, Host.scene);
	}

	[Fact]
	public void AliensDiveThenClimbAwayAndTheUfoCircles () {
		Transform alien = Make<BasicAlienAttack> ().transform, ufo = Make<FlyingAlienAttack> ().transform;
		alien.position = ufo.position = new Vector3 (3, 20, 4);
		List<float> alienSteps = new List<float> (), ufoSteps = new List<float> ();
		float lowest = 20;
		while (alien.gameObject.activeSelf || ufo.gameObject.activeSelf) {
			float alienY = alien.position.y, ufoY = ufo.position.y;
			Host.Step ();
			if (alien.gameObject.activeSelf) {
				// Rounding to four places keeps float noise in the subtraction from adding extra
				// values for Distinct.
				alienSteps.Add ((float)System.Math.Round (alien.position.y - alienY, 4));
				lowest = System.Math.Min (lowest, alien.position.y);
			}
			if (ufo.gameObject.activeSelf) {
				ufoSteps.Add ((float)System.Math.Round (ufo.position.y - ufoY, 4));
				// The start point (3, 20, 4) lies 5 from the y axis, so the UFO circles at that
				// radius.
				Assert.InRange (System.MathF.Sqrt (ufo.position.x * ufo.position.x + ufo.position.z * ufo.position.z), 4.99F, 5.1F);
			}
		}
		// At 60 frames a second, -0.025 a frame is 1.5 units a second down and 0.125 is 7.5 a
		// second up, and the down steps come first.
		Assert.Equal (new[] { -0.025F, 0.125F }, alienSteps.Distinct ());
		Assert.InRange (lowest, 5.5F, 5.525F);
		Assert.InRange (alien.position.y, 30, 30.125F);
		Assert.Equal (new[] { -0.025F, 0.0525F }, ufoSteps.Distinct ());
		Assert.InRange (ufo.position.y, 30, 30.0525F);
		float turned = System.MathF.Atan2 (ufo.position.z, ufo.position.x) - System.MathF.Atan2 (4, 3);
		Assert.InRange (System.MathF.Abs (turned), 1.5F, 2);
	}

	[Fact]
	public void TheCameraEasesTowardTheTurnedAttitude () {
		Input.gyro.attitude = Quaternion.Euler (new Vector3 (0, 90, 0));
		Transform camera = Make<GyroscopeCamera> ().transform;
		camera.position = new Vector3 (1, 2, 3);
		Quaternion goal = Input.gyro.attitude * Quaternion.Euler (new Vector3 (0, 0, 180)), expected = Quaternion.identity;
		for (int i = 0; i < 3; i++) {
			Host.Step ();
			// Each frame the rotation moves halfway from the previous one to the goal.
			expected = Quaternion.Slerp (expected, goal, 0.5F);
			Same (expected, camera.localRotation);
		}
		// By now the script has given the camera a parent; because the parent setter keeps world
		// values, the position still reads (1, 2, 3).
		Same (Quaternion.Euler (new Vector3 (90, 180, 0)), camera.parent.localRotation);
		Assert.Equal (new[] { 1F, 2, 3 }, new[] { camera.position.x, camera.position.y, camera.position.z }.Select (v => System.MathF.Round (v, 4)));

		Input.isGyroAvailable = false;
		Transform still = Make<GyroscopeCamera> ().transform, gyroTest = Make<GyroTest> ().transform;
		Host.Step ();
		// The flag is false for the one Step that runs Start and Update, and is restored because
		// Input is static.
		Input.isGyroAvailable = true;
		Same (Quaternion.identity, still.localRotation);
		Same (Input.gyro.attitude, gyroTest.localRotation);
	}

	[Fact]
	public void TheTiltReadOutsFollowTheAcceleration () {
		Input.acceleration = new Vector3 (0.25F, 0.5F, 0.75F);
		Transform rotator = Make<Rotator> ().transform;
		ViewController view = Make<ViewController> ();
		view.XRot = Make<GUIText> ();
		view.YRot = Make<GUIText> ();
		view.ZRot = Make<GUIText> ();
		Host.Step ();
		Vector3 angles = rotator.localEulerAngles;
		// The rotator's angles come out as the raw acceleration values in degrees; the stub's
		// eulerAngles maps them back unchanged, because they are small and positive.
		Assert.Equal (new[] { 0.25F, 0.5F, 0.75F }, new[] { angles.x, angles.y, angles.z }.Select (v => System.MathF.Round (v, 3)));
		Assert.Equal (new[] { "0.25", "0.5", "0.75" }, new[] { view.XRot.text, view.YRot.text, view.ZRot.text });
	}

	[Fact]
	public void TheTouchReadOutShowsWhileTouched () {
		TouchTest touch = Make<TouchTest> ();
		touch.TouchViewer = Make<GUIText> ();
		Host.Step ();
		Assert.False (touch.TouchViewer.enabled);
		Input.SetMouseButton (0, true);
		// The press shows as a button-down in the first Step after SetMouseButton.
		Host.Step ();
		Host.Step ();
		Assert.True (touch.TouchViewer.enabled);
		Input.SetMouseButton (0, false);
		Host.Step ();
		Assert.False (touch.TouchViewer.enabled);
	}

	[Fact]
	public void TheClockShowsSecondsSinceStart () {
		DisplayTimer timer = Make<DisplayTimer> ();
		timer.TimerView = Make<GUIText> ();
		RunTo (2.5F);
		// At 1/60 s a frame, the loop stops in the first frame at or past 2.5 s; float rounding
		// can add one frame, about 2.517 s.
		Assert.InRange (float.Parse (timer.TimerView.text), 2.5F, 2.52F);
	}

	[Fact]
	public void TheSceneryScrollsAndSpins () {
		MaterialScroller across = Make<Renderer> ().gameObject.AddComponent<MaterialScroller> ();
		MaterialScroller down = Make<Renderer> ().gameObject.AddComponent<MaterialScroller> ();
		down.VERTICAL = true;
		RotationSpinner spinner = Make<RotationSpinner> (), zSpinner = Make<RotationSpinner> (), glitch = Make<RotationSpinner> ();
		zSpinner.zRotOnly = true;
		glitch.GLITCH = true;
		for (int i = 0; i < 10; i++) {
			Host.Step ();
		}
		Vector2 acrossOffset = across.renderer.material.GetTextureOffset ("_MainTex"), downOffset = down.renderer.material.GetTextureOffset ("_MainTex");
		// Ten frames make about 1/6 s; the horizontal scroller moves x and the VERTICAL one moves
		// y, each by -0.05 per second.
		Assert.Equal (new[] { -Time.time * 0.05F, 0, 0, -Time.time * 0.05F }, new[] { acrossOffset.x, acrossOffset.y, downOffset.x, downOffset.y });
		// 30 degrees in 1/6 s is a spin of 180 degrees a second.
		Assert.Equal (30, spinner.transform.localEulerAngles.y, 2);
		Assert.Equal (30, zSpinner.transform.localEulerAngles.z, 2);
		RunUntil (() => glitch.Speed < 0);
		Assert.InRange (Time.time, 0.1F, 3.25F);
	}

	[Fact]
	public void MobileSettingsRunsAtSixtyFramesAndKeepsTheScreenAwake () {
		Application.targetFrameRate = -1;
		QualitySettings.vSyncCount = 1;
		Screen.sleepTimeout = -2;
		Make<MobileSettings> ();
		Host.Step ();
		// Step fixes deltaTime before it runs Start, so the second Step is the first that surely
		// uses the new rate.
		Host.Step ();
		Assert.Equal (1 / 60F, Time.deltaTime);
		Assert.Equal (0, QualitySettings.vSyncCount);
		// The stub's default of -2 is the system's own timeout, so -1 is a different value set by
		// the script.
		Assert.Equal (-1, Screen.sleepTimeout);
	}
}
