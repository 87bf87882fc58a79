// Stand-in for the Unity engine: only the members the game's scripts call, and Engine, the frame loop
// that the host drives in Unity's place. No physics, no drawing.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject> ();
		internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static float now;

		// One frame: Start on scripts not yet started, Update on the rest, then the Invokes that are due.
		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			now += deltaTime;
			foreach (var b in Scripts ()) if (!b.started && Live (b)) { b.started = true; b.Call ("Start"); }
			foreach (var b in Scripts ()) if (b.started && Live (b)) b.Call ("Update");
			foreach (var i in invokes.ToList ()) if (i.due <= now && invokes.Remove (i) && scene.Contains (i.target.gameObject)) i.target.Call (i.method);
		}

		static List<MonoBehaviour> Scripts () => scene.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		static bool Live (MonoBehaviour b) => scene.Contains (b.gameObject) && b.gameObject.activeSelf;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public class Object {
		public string name;

		// A shallow copy of the prefab's components, placed at position, taking part in the loop.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			var from = original as GameObject;
			var copy = new GameObject (from.name) { tag = from.tag };
			copy.components.Clear ();
			foreach (var c in from.components) copy.Add ((Component) c.Copy ());
			// The rotation argument is ignored; Unity applies it.
			copy.transform.position = position;
			return copy as T;
		}

		/// <summary>
		/// Removes at once; Unity destroys only after the current frame's updates.
		/// </summary>
		public static void Destroy (Object obj) => Engine.scene.Remove (obj as GameObject);
		internal object Copy () => MemberwiseClone ();
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name, params System.Type[] types) {
			this.name = name;
			Add (new Transform ());
			foreach (var t in types) Add ((Component) System.Activator.CreateInstance (t));
			Engine.scene.Add (this);
		}

		public Transform transform => GetComponent<Transform> ();
		public bool CompareTag (string t) => tag == t;
		public void SetActive (bool value) => activeSelf = value;
		public T AddComponent<T> () where T : Component, new () => (T) Add (new T ());
		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		// Unity's SendMessage: calls the method of that name on each script of the object.
		public void SendMessage (string method, object value) {
			// A message no script handles is dropped silently; Unity logs an error by default.
			foreach (var b in components.OfType<MonoBehaviour> ()) b.Call (method, value);
		}

		internal Component Add (Component c) {
			c.gameObject = this;
			components.Add (c);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	public class Transform : Component {
		public Vector3 position, eulerAngles;
		public void Rotate (Vector3 angles) => eulerAngles += angles;
		/// <summary>
		/// Empty, so nothing is reparented, unlike Unity.
		/// </summary>
		public void SetParent (Transform p, bool worldPositionStays) { }
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public void Invoke (string method, float delay) => Engine.invokes.Add ((this, method, Engine.now + delay));
		internal void Call (string method, params object[] args) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
	}

	// Visible until the host, in the camera's place, says otherwise.
	public class Renderer : Component {
		public bool isVisible = true;
	}

	public class Collider : Component { }

	public class Collision { }

	// Plays for a second after it is first asked.
	public class ParticleSystem : Component {
		float started = -1;
		public bool isPlaying {
			get {
				if (started < 0) started = Engine.now;
				return Engine.now - started < 1;
			}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) => System.Console.WriteLine ("sound: " + clip.name);
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Physics {
		public static Vector3 gravity;
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Input {
		public static HashSet<string> held = new HashSet<string> ();
		public static bool GetKey (string name) => held.Contains (name);
	}

	// Ints kept as key=value lines in a file, so that they outlast the program.
	public static class PlayerPrefs {
		public static string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Read () => File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) => Read ().TryGetValue (key, out int v) ? v : defaultValue;

		public static void SetInt (string key, int value) {
			var prefs = Read ();
			prefs [key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void Log (object message) => System.Console.WriteLine (message);
	}

	public static class Application {
		public static void OpenURL (string url) => System.Console.WriteLine ("open: " + url);
	}

	public static class WWW {
		public static string EscapeURL (string s) => System.Uri.EscapeDataString (s);
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static System.Action<int> build;

		// Drops every object and pending Invoke and builds the scene again; statics stay.
		public static void LoadScene (int index) {
			Engine.scene.Clear ();
			Engine.invokes.Clear ();
			// Rebuilds at once; Unity finishes loading a scene in the next frame.
			build (index);
		}
	}
}
