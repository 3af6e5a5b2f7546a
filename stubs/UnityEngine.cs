// Stand-in for the Unity 4 engine: only what src/Scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool dead;

		public static implicit operator bool (Object o) => o is { dead: false };
		public static bool operator == (Object a, Object b) => a ? ReferenceEquals (a, b) : !b;
		public static bool operator != (Object a, Object b) => !(a == b);

		/// <summary>
		/// Unity can destroy a lone component; this stub casts to GameObject, so passing a
		/// component here throws.
		/// </summary>
		public static void Destroy (Object obj, float t = 0) => Engine.Later (t, () => Engine.Kill ((GameObject)obj));
		public static void DontDestroyOnLoad (Object obj) => ((GameObject)obj).kept = true;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var from = original as GameObject ?? ((Component)original).gameObject;
			var clone = new GameObject (from.name + "(Clone)") { tag = from.tag, layer = from.layer };
			clone.transform.position = position;
			foreach (var part in from.parts) {
				var copy = (Component)part.MemberwiseClone ();
				copy.gameObject = clone;
				clone.parts.Add (copy);
			}
			return original is GameObject ? clone : clone.parts[from.parts.IndexOf ((Component)original)];
		}
	}

	public class GameObject : Object {
		public string tag;
		public int layer;
		public Transform transform = new ();
		internal List<Component> parts = new ();
		internal bool kept;

		public GameObject (string name, bool prefab = false) { // a prefab stays out of the level
			this.name = name;
			if (!prefab) Engine.objects.Add (this);
		}

		/// <summary>
		/// Unity calls Awake inside AddComponent; here Awake and Start wait for the next
		/// Engine.Frame.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			parts.Add (new T { gameObject = this });
			return (T)parts[^1];
		}

		public T GetComponent<T> () => parts.OfType<T> ().FirstOrDefault ();
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (g => g.name == name);
	}

	public class Transform {
		public Transform parent;
		public Vector3 localPosition;

		/// <summary>
		/// Setting position here stores it as localPosition even under a parent, where Unity
		/// converts it to local space.
		/// </summary>
		public Vector3 position { get => parent == null ? localPosition : parent.position + localPosition; set => localPosition = value; }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D> ();
		public AudioSource audio => GetComponent<AudioSource> ();
		public GUIText guiText => GetComponent<GUIText> ();
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component {
		internal bool awake, started;
		public void StartCoroutine (IEnumerator routine) => Engine.Resume (this, routine);
	}

	public struct Vector2 (float x, float y) {
		public float x = x, y = y;
		public static implicit operator Vector2 (Vector3 v) => new (v.x, v.y);
	}

	/// <summary>
	/// The z argument is dropped in this stub, while Unity keeps it.
	/// </summary>
	public struct Vector3 (float x, float y, float z = 0) {
		public float x = x, y = y;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y);
	}

	/// <summary>
	/// Euler ignores its angles and gives identity here, unlike Unity.
	/// </summary>
	public struct Quaternion { public static Quaternion identity; public static Quaternion Euler (float x, float y, float z) => identity; }
	public struct LayerMask { public int value; public static implicit operator LayerMask (int value) => new () { value = value }; }

	public class SerializeField : Attribute { }
	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class GUIText : Component { public string text; }
	public class SpriteRenderer : Component { public Sprite sprite; }
	public class ParticleSystem : Component { public float startLifetime; }
	public class WaitForSeconds (float seconds) { public float seconds = seconds; }
	public enum KeyCode { Escape }
	public static class SleepTimeout { public const int NeverSleep = -1; }
	public static class Screen { public static int width = 1920, height = 1080, sleepTimeout; }
	public static class AudioListener { public static float volume = 1; }
	public static class Time { public static float deltaTime, timeScale = 1; }
	public static class Random { public static int Range (int min, int max) => System.Random.Shared.Next (min, max); }
	public static class Debug { public static void LogError (object message) => Console.WriteLine ("error " + message); }

	public class AudioSource : Component { public void PlayOneShot (AudioClip clip) => Console.WriteLine ($"sound {clip.name} {AudioListener.volume}"); }

	public class Camera : Component {
		public float orthographicSize;
		/// <summary>
		/// The first camera in the level, with no check of the MainCamera tag that Unity makes.
		/// </summary>
		public static Camera main => Engine.All<Camera> ().FirstOrDefault ();

		public Vector3 ScreenToWorldPoint (Vector3 pixel) {
			float unit = 2 * orthographicSize / Screen.height;
			return transform.position + new Vector3 ((pixel.x - Screen.width / 2f) * unit, (pixel.y - Screen.height / 2f) * unit);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1, gravityScale = 1;
		public void AddForce (Vector2 force) => velocity = new (velocity.x + force.x / mass * 0.02f, velocity.y + force.y / mass * 0.02f);
	}

	public class Collider2D : Component {
		public Vector2 center, size = new (1, 1);
		public bool isTrigger;
		float X => transform.position.x + center.x;
		float Y => transform.position.y + center.y;
		internal float Bottom => Y - size.y / 2;
		internal float Top => Y + size.y / 2;
		internal bool Hits (Collider2D o) => Math.Abs (X - o.X) < (size.x + o.size.x) / 2 && Math.Abs (Y - o.Y) < (size.y + o.size.y) / 2;
		internal bool Near (Vector2 p, float r) => Math.Abs (p.x - X) <= size.x / 2 + r && Math.Abs (p.y - Y) <= size.y / 2 + r;
	}

	public static class Physics2D {
		public static Collider2D OverlapPoint (Vector2 point) => OverlapCircle (point, 0, -1);
		/// <summary>
		/// Each box is widened by radius on both axes, a square test, where Unity tests a circle.
		/// </summary>
		public static Collider2D OverlapCircle (Vector2 point, float radius, LayerMask layerMask) =>
			Engine.All<Collider2D> ().FirstOrDefault (c => (layerMask.value >> c.gameObject.layer & 1) == 1 && c.Near (point, radius));
	}

	public static class Application {
		public static string loadedLevelName;
		public static bool quitting;
		public static void LoadLevel (string name) => Engine.next = name;
		public static void Quit () => quitting = true;
	}

	public static class PlayerPrefs {
		public static string file = "PlayerPrefs.txt";

		/// <summary>
		/// Prefs live in a tab-separated text file reread on each call, unlike Unity's platform
		/// store.
		/// </summary>
		static Dictionary<string, string> Load () => File.Exists (file) ? File.ReadLines (file).Select (l => l.Split ('\t')).ToDictionary (p => p[0], p => p[1]) : new ();
		public static string GetString (string key) => Load ().GetValueOrDefault (key, "");
		public static int GetInt (string key) => int.TryParse (GetString (key), out int value) ? value : 0;
		public static void SetInt (string key, int value) => SetString (key, "" + value);
		public static void SetString (string key, string value) =>
			File.WriteAllLines (file, Load ().Where (p => p.Key != key).Select (p => p.Key + "\t" + p.Value).Append (key + "\t" + value));
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static int touchCount;
		public static bool mouseDown, escape;
		/// <summary>
		/// Both ignore their argument, unlike Unity, which tells buttons and keys apart.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => mouseDown;
		public static bool GetKey (KeyCode key) => escape;
	}

	// The host's side: levels built by name, and one 0.02 s frame at a time.
	public static class Engine {
		public static readonly Dictionary<string, Action> levels = new ();
		public static readonly List<GameObject> objects = new ();
		static readonly List<(double due, Action act)> later = new ();
		internal static double time;
		internal static string next;

		internal static List<T> All<T> () => objects.SelectMany (g => g.parts).OfType<T> ().ToList ();

		public static void Frame () {
			float step = 0.02f * Time.timeScale;
			Time.deltaTime = step;
			var scripts = All<MonoBehaviour> ();
			foreach (var s in scripts.Where (s => !s.awake)) { s.awake = true; Send (s, "Awake"); }
			foreach (var s in scripts.Where (s => !s.started)) { s.started = true; Send (s, "Start"); }
			if (step > 0) {
				scripts.ForEach (s => Send (s, "FixedUpdate"));
				All<Rigidbody2D> ().ForEach (b => Move (b, step));
			}
			scripts.ForEach (s => Send (s, "Update"));
			time += step;
			foreach (var l in later.Where (l => l.due <= time + 1e-4).ToList ()) {
				later.Remove (l);
				l.act ();
			}
			if (next != null) Load ();
		}

		// Steps a coroutine after each wait while its owner lives.
		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (owner && routine.MoveNext ()) Later ((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Resume (owner, routine));
		}

		internal static void Later (float seconds, Action act) => later.Add ((time + seconds, act));

		static void Send (Object target, string message, params object[] args) =>
			target.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (target, args);

		internal static void Kill (GameObject obj) {
			objects.Remove (obj);
			obj.dead = true;
			obj.parts.ForEach (p => p.dead = true);
		}

		static void Load () {
			objects.Where (g => !g.kept).ToList ().ForEach (Kill);
			Application.loadedLevelName = next;
			next = null;
			levels[Application.loadedLevelName] ();
		}

		// A fall onto a box stops on its top; a new overlap with a trigger is told to both.
		static void Move (Rigidbody2D body, float step) {
			var box = body.GetComponent<Collider2D> ();
			var others = All<Collider2D> ().FindAll (o => box && o.gameObject != body.gameObject);
			var before = others.FindAll (o => box.Hits (o));
			body.velocity.y -= 9.81f * body.gravityScale * step;
			body.transform.position += new Vector3 (body.velocity.x * step, body.velocity.y * step);
			foreach (var other in others.Where (o => box.Hits (o))) {
				if (other.isTrigger) {
					if (!before.Contains (other)) {
						body.gameObject.parts.ForEach (s => Send (s, "OnTriggerEnter2D", other));
						other.gameObject.parts.ForEach (s => Send (s, "OnTriggerEnter2D", box));
					}
				}
				else if (body.velocity.y <= 0 && box.Bottom - body.velocity.y * step >= other.Top - 1e-3) {
					body.transform.position += new Vector3 (0, other.Top - box.Bottom);
					body.velocity.y = 0;
				}
			}
		}
	}
}
