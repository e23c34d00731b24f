// A plain stand-in for the Unity engine, its renderer and physics and the phone's sensors: not the engine, only
// the members that the scripts of src/ call, with just enough of a frame loop (lifecycle messages, coroutines,
// time, device input, Instantiate/Destroy) for them to run for real. Members marked *host* are not called by
// src/: they serve the host's part (the scene's builder, the example and the tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Num = System.Numerics;

namespace UnityEngine {

	#region Host
	/// <summary>
	/// *host* The frame loop and the scene.
	/// </summary>
	public static class Host {
		public static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();

		/// <summary>
		/// One frame: the clock advances, Start runs once before a behaviour's first Update, Update runs on
		/// the behaviours of active objects, then the coroutines that are due resume.
		/// </summary>
		public static void Step () {
			Time.frame++;
			Time.deltaTime = 1F / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
			Time.clock += Time.deltaTime;
			List<MonoBehaviour> behaviours = Behaviours ();
			foreach (MonoBehaviour b in behaviours) {
				if (!b.started && b.gameObject.activeSelf) {
					b.started = true;
					b.Call ("Start");
				}
			}
			foreach (MonoBehaviour b in behaviours) {
				if (b.started && b.gameObject.activeSelf) {
					b.Call ("Update");
				}
			}
			// Those started in this frame wait for the next; the small margin keeps the clock's rounding
			// from costing a frame.
			for (int i = 0; i < coroutines.Count; i++) {
				if (!coroutines[i].done && coroutines[i].frame < Time.frame && coroutines[i].at <= Time.clock + 1e-6) {
					coroutines[i].Step ();
				}
			}
			coroutines.RemoveAll (c => c.done);
		}

		/// <summary>
		/// Unloads the scene, every object destroyed, and restarts the clock.
		/// </summary>
		public static void Unload () {
			foreach (GameObject g in scene.ToArray ()) {
				Object.Destroy (g);
			}
			coroutines.Clear ();
			Time.clock = 0;
		}

		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
			foreach (GameObject g in scene.ToArray ()) {
				foreach (Component c in g.components) {
					if (c is MonoBehaviour) {
						behaviours.Add ((MonoBehaviour)c);
					}
				}
			}
			return behaviours;
		}
	}
	#endregion

	#region Object
	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Copies a GameObject with its components into the scene, active, placed and turned as given.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			for (int i = 1; i < source.components.Count; i++) {
				copy.Add (source.components[i].Clone ());
			}
			return copy;
		}

		public static void Destroy (Object obj) {
			GameObject g = (GameObject)obj;
			g.SetActive (false);
			g.destroyed = true;
			Host.scene.Remove (g);
		}

		/// <summary>
		/// A destroyed object, or a component of one, equals null.
		/// </summary>
		public static bool operator == (Object a, Object b) {
			return ReferenceEquals (Alive (a), Alive (b));
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		static Object Alive (Object obj) {
			GameObject g = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			return g is null || !g.destroyed ? obj : null;
		}

		public override bool Equals (object other) { return base.Equals (other); }
		public override int GetHashCode () { return base.GetHashCode (); }
	}
	#endregion

	#region GameObject
	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed;
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Host.scene.Add (this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		/// <summary>*host*</summary>
		public bool activeSelf { get { return active; } }

		public void SetActive (bool value) {
			if (value == active) {
				return;
			}
			active = value;
			foreach (Component c in components.ToArray ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && value) {
					b.Enable ();
				} else if (b != null) {
					b.Call ("OnDisable");
				}
			}
			if (!value) {
				foreach (Coroutine c in Host.coroutines) {
					c.done |= c.owner.gameObject == this;
				}
			}
		}

		/// <summary>*host*</summary>
		public T AddComponent<T> () where T : Component, new () {
			return (T)Add (new T ());
		}

		internal Component Add (Component c) {
			c.gameObject = this;
			components.Add (c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) {
				b.awoken = b.started = false;
				if (active) {
					b.Enable ();
				}
			}
			return c;
		}

		/// <summary>*host*</summary>
		public T GetComponent<T> () where T : Component {
			return components.Find (c => c is T) as T;
		}

		/// <summary>
		/// *host* Calls the method of that name on the object's behaviours; nothing on an inactive object.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			if (!active) {
				return;
			}
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour) {
					((MonoBehaviour)c).Call (methodName, value);
				}
			}
		}
	}
	#endregion

	#region Components
	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer> (); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource> (); } }

		internal Component Clone () {
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) {
			return Run (routine, null);
		}

		public Coroutine StartCoroutine (string methodName) {
			return Run ((IEnumerator)Call (methodName), methodName);
		}

		public void StopCoroutine (string methodName) {
			foreach (Coroutine c in Host.coroutines) {
				c.done |= c.owner == this && c.name == methodName;
			}
		}

		Coroutine Run (IEnumerator routine, string name) {
			Coroutine c = new Coroutine { owner = this, name = name, routine = routine };
			Host.coroutines.Add (c);
			c.Step ();
			return c;
		}

		internal void Enable () {
			if (!awoken) {
				awoken = true;
				Call ("Awake");
			}
			Call ("OnEnable");
		}

		internal object Call (string method, params object[] args) {
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke (this, args);
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal double at;

		/// <summary>
		/// Runs to the next yield: after WaitForSeconds it is due that much later, else next frame.
		/// </summary>
		internal void Step () {
			if (!routine.MoveNext ()) {
				done = true;
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			frame = Time.frame;
			at = Time.clock + (wait == null ? 0 : wait.seconds);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		Vector3 localPosition;
		Quaternion localRot = Quaternion.identity;
		Transform parentTransform;

		/// <summary>The world rotation: the parent's, then the local one.</summary>
		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : (Quaternion)Num.Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : (Quaternion)Num.Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		/// <summary>
		/// Setting it keeps the world position and rotation.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform = value;
				position = p;
				rotation = r;
			}
		}

		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler (value); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 right { get { return rotation * new Vector3 (1, 0, 0); } }

		/// <summary>
		/// Turns forward toward the point, up kept up.
		/// </summary>
		public void LookAt (Vector3 worldPosition) {
			rotation = Num.Quaternion.CreateFromRotationMatrix (Num.Matrix4x4.CreateWorld (Num.Vector3.Zero, position - worldPosition, Num.Vector3.UnitY));
		}
	}

	public class Collider : Component {
	}

	public class Renderer : Component {
		public Material material { get; set; } = new Material ();
	}

	public class GUIText : Behaviour {
		public string text;
	}

	public class AudioSource : Behaviour {
		/// <summary>*host* What it played, in order.</summary>
		public readonly List<AudioClip> played = new List<AudioClip> ();

		public void PlayOneShot (AudioClip clip) {
			played.Add (clip);
		}
	}
	#endregion

	#region Assets
	public class AudioClip : Object {
	}

	public class Material : Object {
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public void SetTextureOffset (string name, Vector2 offset) {
			offsets[name] = offset;
		}

		/// <summary>*host*</summary>
		public Vector2 GetTextureOffset (string name) {
			return offsets.GetValueOrDefault (name);
		}
	}
	#endregion

	#region Math
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return Num.Vector3.Add (a, b); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return Num.Vector3.Subtract (a, b); }
		public static Vector3 operator * (Vector3 a, float d) { return Num.Vector3.Multiply (a, d); }
		public static implicit operator Num.Vector3 (Vector3 v) { return new Num.Vector3 (v.x, v.y, v.z); }
		public static implicit operator Vector3 (Num.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		/// <summary>
		/// The angles in degrees, taken in Unity's order: z, then x, then y.
		/// </summary>
		public Vector3 eulerAngles {
			get {
				float ex = MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1));
				float ey = MathF.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float ez = MathF.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}

		static float Degrees (float radians) {
			float degrees = radians * 180 / MathF.PI;
			return degrees < 0 ? degrees + 360 : degrees;
		}

		public static Quaternion Euler (Vector3 euler) {
			const float rad = MathF.PI / 180;
			return Num.Quaternion.CreateFromYawPitchRoll (euler.y * rad, euler.x * rad, euler.z * rad);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			return Num.Quaternion.Slerp (a, b, Math.Clamp (t, 0, 1));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) { return Num.Quaternion.Multiply (a, b); }
		public static Vector3 operator * (Quaternion q, Vector3 v) { return Num.Vector3.Transform (v, q); }
		public static implicit operator Num.Quaternion (Quaternion q) { return new Num.Quaternion (q.x, q.y, q.z, q.w); }
		public static implicit operator Quaternion (Num.Quaternion q) { return new Quaternion (q.X, q.Y, q.Z, q.W); }
	}

	public static class Random {
		/// <summary>
		/// The max is excluded.
		/// </summary>
		public static int Range (int min, int max) {
			return System.Random.Shared.Next (min, max);
		}

		public static float Range (float min, float max) {
			return min + (float)System.Random.Shared.NextDouble () * (max - min);
		}
	}
	#endregion

	#region Time
	public static class Time {
		internal static double clock;
		internal static int frame;

		public static float time { get { return (float)clock; } }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)clock; } }
	}
	#endregion

	#region Device
	/// <summary>
	/// The phone, which the host sets.
	/// </summary>
	public static class Input {
		public static readonly Gyroscope gyro = new Gyroscope ();
		public static bool isGyroAvailable = true;
		public static Vector3 acceleration;
		static readonly bool[] held = new bool[3];
		static readonly int[] downFrame = new int[3], upFrame = new int[3];

		public static bool GetMouseButtonDown (int button) {
			return downFrame[button] == Time.frame;
		}

		public static bool GetMouseButtonUp (int button) {
			return upFrame[button] == Time.frame;
		}

		/// <summary>
		/// *host* Presses or releases the button; the next frame sees it go down or up.
		/// </summary>
		public static void SetMouseButton (int button, bool down) {
			if (held[button] != down) {
				held[button] = down;
				(down ? downFrame : upFrame)[button] = Time.frame + 1;
			}
		}
	}

	public class Gyroscope {
		public bool enabled;
		public float updateInterval;
		/// <summary>Set by the host as the phone turns.</summary>
		public Quaternion attitude = Quaternion.identity;
	}

	/// <summary>
	/// Only the type is used.
	/// </summary>
	public enum ScreenOrientation {
	}
	#endregion

	#region Settings
	public static class RenderSettings {
		public static float fogEndDistance = 300;
	}

	public static class Application {
		public static int targetFrameRate = -1;
	}

	public static class QualitySettings {
		public static int vSyncCount = 1;
	}

	public static class Screen {
		// -2 is the system's own timeout.
		public static int sleepTimeout = -2;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public sealed class AddComponentMenuAttribute : Attribute {
		public AddComponentMenuAttribute (string menuName) {
		}
	}
	#endregion
}
