// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SocialPlatforms): only what
// the scripts call, plus the frame loop, physics and input that the host example drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		public static GameObject Instantiate(GameObject o) { return o.Copy(null); }
		public static GameObject Instantiate(GameObject o, Vector3 position, Quaternion rotation) {
			GameObject g = o.Copy(null);
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}
		/// <summary>
		/// Removes the object at once; Unity's Destroy defers the actual destruction until after
		/// the current frame's updates.
		/// </summary>
		public static void Destroy(GameObject o) {
			foreach (Transform c in o.transform.children.ToList()) Destroy(c.gameObject);
			o.transform.parent = null;
			GameObject.scene.Remove(o);
		}
	}

	public class GameObject : Object {
		// The live scene; prefabs are objects taken out of it.
		public static List<GameObject> scene = new List<GameObject>();
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component>();
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}
		/// <summary>
		/// Only attaches the component; unlike Unity, this stub calls no Awake or OnEnable here,
		/// and Start waits for the next frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Answers null for any tag not found, including tags never defined; Unity throws for an
		/// undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return scene.FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return scene.Where(g => g.tag == tag).ToArray(); }
		internal GameObject Copy(Transform parent) {
			GameObject g = new GameObject(name) { tag = tag };
			g.transform.position = transform.position;
			g.transform.rotation = transform.rotation;
			g.transform.localScale = transform.localScale;
			g.transform.parent = parent;
			foreach (Component c in components) g.components.Add(c.CopyTo(g));
			foreach (Transform c in transform.children) c.gameObject.Copy(g.transform);
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public bool enabled = true;
		internal bool started;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		internal Component CopyTo(GameObject g) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = g;
			c.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) { PlayerLoop.Step(new PlayerLoop.Routine { owner = gameObject, body = routine }); }
		internal void Send(string message, params object[] args) {
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public class Transform : Component {
		Vector3 at;
		Transform up;
		/// <summary>
		/// A plain field here: setting it neither turns nor moves the children, whereas in Unity
		/// children follow their parent's rotation.
		/// </summary>
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		// World position; children move with it.
		public Vector3 position {
			get { return at; }
			set { foreach (Transform c in children) c.position += value - at; at = value; }
		}
		// Setting the parent keeps the world position.
		public Transform parent {
			get { return up; }
			set { up?.children.Remove(this); up = value; value?.children.Add(this); }
		}
		public Transform root { get { return up == null ? this : up.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	// The frame loop: Start, Update, coroutines on the frame clock, then plain 2D physics.
	public static class PlayerLoop {
		const float deltaTime = 1f / 60;
		static float time;
		internal class Routine { public GameObject owner; public IEnumerator body; public float at; public bool done; }
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		internal static void Step(Routine r) {
			if (!routines.Contains(r)) routines.Add(r);
			r.done = !r.body.MoveNext();
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.at = time + (w == null ? 0 : w.seconds);
		}

		public static void Clear() {
			GameObject.scene.Clear();
			routines.Clear();
			contacts.Clear();
		}

		public static void Frame() {
			time += deltaTime;
			List<MonoBehaviour> all = GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in all)
				if (b.enabled && !b.started && GameObject.scene.Contains(b.gameObject)) { b.started = true; b.Send("Start"); }
			foreach (MonoBehaviour b in all)
				if (b.enabled && b.started && GameObject.scene.Contains(b.gameObject)) b.Send("Update");
			foreach (Routine r in routines.ToList())
				if (!r.done && r.at <= time + 0.0001f && GameObject.scene.Contains(r.owner)) Step(r);
			routines.RemoveAll(r => r.done || !GameObject.scene.Contains(r.owner));
			Physics();
			Input.down = Input.up = false;
			Input.keys.Clear();
		}

		static void Physics() {
			foreach (GameObject g in GameObject.scene.ToList()) {
				Rigidbody2D body = g.GetComponent<Rigidbody2D>();
				if (body != null) g.transform.position += (Vector3)body.velocity * deltaTime;
			}
			List<Collider2D> colliders = GameObject.scene.Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToList();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			// Newest first, so a child (a target's bullseye) meets the arrow before its parent in the same step.
			for (int i = colliders.Count - 1; i > 0; i--)
				for (int j = i - 1; j >= 0; j--) {
					Collider2D a = colliders[i], b = colliders[j];
					if (a.transform.root == b.transform.root || !a.Overlaps(b)) continue;
					now.Add((a, b));
					if (contacts.Contains((a, b))) continue;
					// Enter messages go to any overlapping pair even when neither has a
					// Rigidbody2D, and solid contacts never push bodies apart; Unity needs a
					// Rigidbody2D for contacts and resolves solid ones.
					if (a.isTrigger || b.isTrigger) { Send(a, "OnTriggerEnter2D", b); Send(b, "OnTriggerEnter2D", a); }
					else { Send(a, "OnCollisionEnter2D", new Collision2D()); Send(b, "OnCollisionEnter2D", new Collision2D()); }
				}
			contacts = now;
		}

		static void Send(Collider2D to, string message, object arg) {
			if (GameObject.scene.Contains(to.gameObject))
				foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList()) b.Send(message, arg);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Vector4 {
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	// Kept as Euler angles, each in [0, 360).
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return Euler(0, 0, 0); } }
		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3((x % 360 + 360) % 360, (y % 360 + 360) % 360, (z % 360 + 360) % 360) };
		}
	}

	public static class Mathf {
		public const float Rad2Deg = 57.29578f;
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept in memory only, so values last until the process ends; Unity writes PlayerPrefs to
		/// persistent storage.
		/// </summary>
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum KeyCode { Escape }

	// Set by the host: the pointer in screen units, Fire1, and keys; Down and Up last one frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool fire, down, up;
		public static List<KeyCode> keys = new List<KeyCode>();
		/// <summary>
		/// The button name is ignored, so every button reads the same state, unlike Unity's
		/// per-axis buttons.
		/// </summary>
		public static bool GetButton(string name) { return fire; }
		public static bool GetButtonDown(string name) { return down; }
		public static bool GetButtonUp(string name) { return up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public class Camera : Component {
		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }
		// Screen units are world units centred on the view, mirrored in x while the camera is turned about y.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float side = transform.rotation.eulerAngles.y == 180 ? -1 : 1;
			return new Vector3(transform.position.x + side * p.x, transform.position.y + p.y, 0);
		}
	}

	public class Sprite : Object { }
	public class Renderer : Component { public int sortingOrder; }
	public class SpriteRenderer : Renderer { public Sprite sprite; }
	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[3];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}
	/// <summary>
	/// Bodies have no gravity in this stub and move only by velocity; a dynamic Rigidbody2D in
	/// Unity falls by default.
	/// </summary>
	public class Rigidbody2D : Component { public Vector2 velocity; public bool isKinematic; }
	public class DistanceJoint2D : Component { }
	// An axis-aligned box of size, scaled by the localScale of the object and its parents.
	public class Collider2D : Component {
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);
		Vector2 half() {
			Vector2 h = new Vector2(size.x / 2, size.y / 2);
			for (Transform t = transform; t != null; t = t.parent) { h.x *= t.localScale.x; h.y *= t.localScale.y; }
			return h;
		}
		internal bool Overlaps(Collider2D o) {
			Vector2 a = half(), b = o.half();
			return Math.Abs(transform.position.x - o.transform.position.x) < a.x + b.x
				&& Math.Abs(transform.position.y - o.transform.position.y) < a.y + b.y;
		}
	}
	public class Collision2D { }
	public class AudioSource : Component {
		public bool isPlaying;
		/// <summary>
		/// isPlaying never turns false again here, while Unity clears it when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}
	public static class AudioListener { public static float volume = 1; }
	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// LoadLevel is carried out by the host at the frame's end; Quit ends its loop.
	public static class Application {
		public static string loadedLevelName, next;
		public static bool quit;
		public static void LoadLevel(string name) { next = name; }
		public static void Quit() { quit = true; }
	}

	public static class Social {
		public static SocialPlatforms.ISocialPlatform Active;
		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser { void Authenticate(Action<bool> callback); }
	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
		public Color color = new Color(1, 1, 1, 1);
	}
	public class Image : Component { public Sprite sprite; }
}
