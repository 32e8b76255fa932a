// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that the game's scripts call, and Engine, which holds the scene and plays Unity's loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement {
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Slider : Component {
		public float value;
	}
}

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z) => Euler (new Vector3 (x, y, z));
		public static Quaternion Euler (Vector3 euler) => new Quaternion { eulerAngles = euler };
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Random {
		public static int Range (int minInclusive, int maxExclusive) => System.Random.Shared.Next (minInclusive, maxExclusive);
	}

	public static class PlayerPrefs {
		/// <summary>
		/// These values are kept in memory only and cleared by Engine.Reset, whereas Unity's
		/// PlayerPrefs persist between runs.
		/// </summary>
		internal static Dictionary<string, object> values = new Dictionary<string, object> ();

		static T Get<T> (string key, T defaultValue) => values.TryGetValue (key, out object value) && value is T saved ? saved : defaultValue;
		public static int GetInt (string key, int defaultValue) => Get (key, defaultValue);
		public static float GetFloat (string key, float defaultValue) => Get (key, defaultValue);
		public static string GetString (string key, string defaultValue) => Get (key, defaultValue);
		public static void SetInt (string key, int value) => values [key] = value;
		public static void SetFloat (string key, float value) => values [key] = value;
	}

	public class Object {
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }

		// Puts what Resources.Load made in the scene, awake.
		public static Object Instantiate (Object original) {
			// Adds and returns the very object passed in, where Unity returns a new clone; callers
			// here pass what Resources.Load has just made.
			Engine.Add ((GameObject)original);
			return original;
		}

		// At once, and the object's pending Invoke and coroutines no longer run.
		public static void Destroy (Object obj) {
			// Only GameObjects are removed; destroying a component does nothing here, while Unity
			// removes that component.
			if (obj is GameObject gameObject) {
				Engine.roots.Remove (gameObject);
				gameObject.transform.parent = null;
			}
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public string tag;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
		}

		public Transform transform => (Transform)components [0];
		public bool activeSelf { get; private set; } = true;
		internal bool inScene => Engine.roots.Contains (transform.root.gameObject);

		/// <summary>
		/// Only sets the flag; Unity also runs OnEnable or OnDisable, and Awake on first
		/// activation.
		/// </summary>
		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		/// <summary>
		/// Any tag string is accepted and an unknown one gives null, while Unity throws for a tag
		/// not defined in its tag manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Engine.Active (Engine.roots).FirstOrDefault (g => g.tag == tag);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	// Positions add up along the parents; rotation and scale are the object's own.
	public class Transform : Component {
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion localRotation;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get => parentTransform;
			// Keeps localPosition, so the world position changes; Unity's parent setter keeps the
			// world position instead.
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform root => parent == null ? this : parent.root;
		public int childCount => children.Count;
		public Vector3 position { get => (parent?.position ?? default) + localPosition; set => localPosition = value - (parent?.position ?? default); }
		public Quaternion rotation { get => localRotation; set => localRotation = value; }

		public Transform GetChild (int index) => children [index];

		// Along the object's own facing: the translation is turned by its yaw.
		public void Translate (Vector3 translation) {
			double yaw = localRotation.eulerAngles.y * Math.PI / 180;
			float cos = (float)Math.Cos (yaw), sin = (float)Math.Sin (yaw);
			localPosition += new Vector3 (translation.x * cos + translation.z * sin, translation.y, translation.z * cos - translation.x * sin);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal object Call (string method) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
		public void Invoke (string methodName, float time) => Engine.Later (this, time, () => Call (methodName));
		public void StartCoroutine (string methodName) => Engine.Resume (this, (IEnumerator)Call (methodName));
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class Camera : Behaviour {
		public float fieldOfView, nearClipPlane;
	}

	public class RuntimeAnimatorController : Object {
	}

	public class Animator : Behaviour {
		public RuntimeAnimatorController runtimeAnimatorController;
		Dictionary<string, float> parameters = new Dictionary<string, float> ();

		/// <summary>
		/// Does nothing here; Unity switches the animator to the named state.
		/// </summary>
		public void Play (string stateName) {
		}

		public void SetFloat (string name, float value) => parameters [name] = value;
		/// <summary>
		/// An unset parameter throws KeyNotFoundException here; Unity warns and returns 0.
		/// </summary>
		public float GetFloat (string name) => parameters [name];
	}

	// Load makes a new copy of what the scene registered for the path, else a blank GameObject.
	public static class Resources {
		internal static Dictionary<string, Func<Object>> assets = new Dictionary<string, Func<Object>> ();

		/// <summary>
		/// Unity returns null for a path with no asset.
		/// </summary>
		public static Object Load (string path) => assets.TryGetValue (path, out Func<Object> make) ? make () : new GameObject (path);
	}

	// Not Unity's: the scene's root objects, the pending Invoke and coroutine steps, and the loop.
	public static class Engine {
		internal static List<GameObject> roots = new List<GameObject> ();
		static List<(float due, MonoBehaviour owner, Action run)> timers = new List<(float, MonoBehaviour, Action)> ();
		static float time;

		internal static void Reset () {
			roots.Clear ();
			timers.Clear ();
			time = 0;
			PlayerPrefs.values.Clear ();
			Resources.assets.Clear ();
		}

		internal static void Add (params GameObject[] objects) {
			roots.AddRange (objects);
			foreach (MonoBehaviour behaviour in Behaviours (Active (objects)))
				behaviour.Call ("Awake");
		}

		internal static IEnumerable<GameObject> Active (IEnumerable<GameObject> objects) =>
			objects.Where (g => g.activeSelf).SelectMany (g => Active (g.transform.children.Select (child => child.gameObject)).Prepend (g));

		static List<MonoBehaviour> Behaviours (IEnumerable<GameObject> objects) => objects.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();

		internal static void Later (MonoBehaviour owner, float seconds, Action run) => timers.Add ((time + seconds, owner, run));

		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ())
				Later (owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Resume (owner, routine));
		}

		// One frame: Start (once) and Update on each enabled behaviour, then what has come due.
		public static void Frame (float seconds) {
			Time.deltaTime = seconds;
			time += seconds;
			foreach (MonoBehaviour behaviour in Behaviours (Active (roots)))
				if (behaviour.enabled && behaviour.gameObject.inScene) {
					if (!behaviour.started)
						behaviour.Call ("Start");
					behaviour.started = true;
					behaviour.Call ("Update");
				}
			foreach (var timer in timers.Where (t => t.due <= time).ToList ()) {
				timers.Remove (timer);
				if (timer.owner.gameObject.inScene)
					timer.run ();
			}
		}
	}
}
