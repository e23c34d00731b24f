using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Frames {
	public static void RunTo (float time) {
		while (Time.time < time) {
			Host.Step ();
		}
	}

	public static void Run (float seconds) {
		RunTo (Time.time + seconds);
	}

	/// <summary>
	/// Runs until the condition holds, for 200 s of game time at the most.
	/// </summary>
	public static void RunUntil (System.Func<bool> condition) {
		while (!condition () && Time.time < 200) {
			Host.Step ();
		}
		Assert.True (condition ());
	}

	public static void Same (Quaternion expected, Quaternion actual) {
		Assert.InRange (System.Math.Abs (System.Numerics.Quaternion.Dot (expected, actual)), 0.9999F, 1.0001F);
	}
}
