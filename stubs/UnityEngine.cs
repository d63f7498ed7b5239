// Stand-in for the Unity engine (not rebuilt): the members the scripts, the player and the loop call,
// and EngineLoop, which runs one frame in Unity's order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static void DontDestroyOnLoad (Object target) {
			((target as Component)?.gameObject ?? (GameObject) target).kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			EngineLoop.objects.Add (this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) { active = value; }
		public bool CompareTag (string value) => tag == value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public static GameObject FindGameObjectWithTag (string value) =>
			EngineLoop.objects.FirstOrDefault (g => g.activeInHierarchy && g.tag == value);

		public void SendMessage (string method, object value = null) {
			foreach (var component in components.ToList ())
				EngineLoop.Call (component, method, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke (string method, float time) {
			EngineLoop.invokes.Add ((this, method, Time.time + time));
		}

		public static void print (object message) { Console.WriteLine (message); }
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public void SetParent (Transform value) { parent = value; }

		/// <summary>
		/// Adds only the parent's position and ignores its rotation and scale, unlike Unity, whose
		/// world position applies the parent's whole transform.
		/// </summary>
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public void Rotate (Vector3 euler) { rotation = Quaternion.Euler (rotation.eulerAngles + euler); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static float Distance (Vector3 a, Vector3 b) { var d = a - b; return (float) Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z); }
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	// Held as Euler angles, each wrapped to 0-360.
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler (Vector3 e) => Euler (e.x, e.y, e.z);
		public static Quaternion Euler (float x, float y, float z) =>
			new Quaternion { eulerAngles = new Vector3 (Wrap (x), Wrap (y), Wrap (z)) };
		static float Wrap (float angle) => (angle % 360 + 360) % 360;
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf {
		public static int FloorToInt (float f) => (int) Math.Floor (f);
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, time;
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class AudioSource : Behaviour {
		public int plays;

		public void Play () { plays++; }
	}

	// A sphere of the given radius around the object's position.
	public class Collider : Component {
		public bool isTrigger;
		public float radius = 1;
	}

	// Kept in PlayerPrefs.txt in the working folder, one key=value a line.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs => prefs ??= File.Exists (file)
			? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1]))
			: new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) => Prefs.TryGetValue (key, out var v) ? v : defaultValue;
		/// <summary>
		/// Writes the file on every SetInt, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save is called or the application quits.
		/// </summary>
		public static void SetInt (string key, int value) { Prefs[key] = value; Save (); }
		public static void DeleteAll () { Prefs.Clear (); Save (); }
		static void Save () { File.WriteAllLines (file, Prefs.Select (p => p.Key + "=" + p.Value)); }
	}

	public class AsyncOperation {
		public float progress;
		public bool isDone;
		internal int scene;
	}

	public static class Application {
		// Loaded at the end of the frame, as Unity does.
		public static void LoadLevel (int index) { EngineLoop.pending = index; }

		public static AsyncOperation LoadLevelAsync (int index) => EngineLoop.loading = new AsyncOperation { scene = index };

		public static void OpenURL (string url) { Console.WriteLine ("open " + url); }
	}

	// The engine's player loop.
	public static class EngineLoop {
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static int pending = -1;
		internal static AsyncOperation loading;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		// A fresh engine, as a new start of the game has.
		public static void Reset () {
			objects.Clear ();
			invokes.Clear ();
			touching.Clear ();
			pending = -1;
			loading = null;
			Time.timeScale = 1;
			Time.time = 0;
			AudioListener.pause = false;
			Advertisements.Advertisement.ready = false;
			GoogleMobileAds.Api.RewardBasedVideoAd.Instance = new GoogleMobileAds.Api.RewardBasedVideoAd ();
			RCC_Settings.instance = new RCC_Settings ();
		}

		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			var live = objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
			// Awake and Start for objects made since the last frame both wait for this call,
			// whereas Unity calls Awake as an object is created or its scene loads.
			foreach (var b in live.Where (b => !b.awoken)) {
				b.awoken = true;
				Call (b, "Awake");
			}
			foreach (var b in live.Where (b => b.enabled && !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (var message in new[] { "Update", "LateUpdate" })
				foreach (var b in live.Where (b => b.started && b.enabled && b.gameObject.activeInHierarchy))
					Call (b, message);
			foreach (var due in invokes.Where (i => i.at <= Time.time).ToList ()) {
				invokes.Remove (due);
				Call (due.target, due.method);
			}

			var colliders = objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<Collider> ()).ToList ();
			var now = new HashSet<(Collider, Collider)> (from t in colliders where t.isTrigger
				from o in colliders where o.gameObject != t.gameObject
				&& Vector3.Distance (t.transform.position, o.transform.position) < t.radius + o.radius select (t, o));
			foreach (var (t, o) in now.Except (touching)) {
				t.gameObject.SendMessage ("OnTriggerEnter", o);
				o.gameObject.SendMessage ("OnTriggerEnter", t);
			}
			foreach (var (t, o) in touching.Except (now)) {
				t.gameObject.SendMessage ("OnTriggerExit", o);
				o.gameObject.SendMessage ("OnTriggerExit", t);
			}
			touching = now;

			// Progress climbs 0.9 per second of unscaled frame time, so a load ends after about
			// one second even while paused. Unity's load time depends on the scene's content
			// instead.
			if (loading != null && (loading.progress = Math.Min (0.9f, loading.progress + seconds * 0.9f)) >= 0.9f) {
				pending = loading.scene;
				loading.isDone = true;
				loading = null;
			}
			if (pending >= 0) {
				objects.RemoveAll (g => !g.kept);
				invokes.RemoveAll (i => !i.target.gameObject.kept);
				var index = pending;
				pending = -1;
				SceneManagement.SceneManager.scenes[index] ();
			}
		}

		internal static void Call (object target, string method, object value = null) {
			var m = target.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			try {
				m?.Invoke (target, m.GetParameters ().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
		}
	}
}

namespace UnityEngine.SceneManagement {

	// The scenes in build order: each builds its objects.
	public static class SceneManager {
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
	}
}
