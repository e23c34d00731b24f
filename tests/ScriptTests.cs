using UnityEngine;
using Xunit;
using static Frames;

/// <summary>
/// The jobs of single scripts, each on a GameObject of its own, run by the frame loop.
/// </summary>
public class ScriptTests {

	public ScriptTests () {
		Host.Unload ();
		Application.targetFrameRate = 60;
	}

	static T Make<T> () where T : Component, new () {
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
}
