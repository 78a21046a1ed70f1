// Stand-in for the Unity engine, not the engine: it only lets the scripts run. One scene list of objects,
// a frame loop that the host calls, messages, input and time. Nothing renders; the only physics is velocity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		public string name;

		// Puts a copy of the object, its components' fields and its children into the scene.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// The copy keeps the original's name and its Awake waits for the next frame, whereas
			// Unity appends (Clone) and calls Awake of an active copy inside Instantiate.
			GameObject copy = Copy ((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		static GameObject Copy (GameObject original, Transform parent) {
			GameObject copy = new GameObject (original.name, original.tag, parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components.Skip (1)) {
				Component k = (Component)c.MemberwiseClone ();
				k.gameObject = copy;
				k.state = 0;
				copy.components.Add (k);
			}
			foreach (Transform child in original.transform.children) {
				Copy (child.gameObject, copy.transform);
			}
			return copy;
		}
		/// <summary>
		/// Only a GameObject is accepted, and it leaves the scene at once; Unity also destroys
		/// components and delays destruction to the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject g = (GameObject)obj;
			GameObject.scene.Remove (g);
			foreach (Transform child in g.transform.children) {
				Destroy (child.gameObject);
			}
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> scene = new ();
		internal readonly List<Component> components = new ();
		public string tag;
		public Transform transform;

		// A prefab is kept out of the scene: no message reaches it and no lookup finds it.
		public GameObject (string name, string tag = "Untagged", Transform parent = null, bool prefab = false) {
			this.name = name;
			this.tag = tag;
			transform = AddComponent<Transform> ();
			transform.parent = parent;
			parent?.children.Add (transform);
			if (!prefab && (parent == null || parent.gameObject.inScene)) {
				scene.Add (this);
			}
		}
		public bool inScene => scene.Contains (this);
		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public bool CompareTag (string tag) => this.tag == tag;
		/// <summary>
		/// A message no component takes is dropped silently, while Unity's default for SendMessage
		/// logs an error when nothing receives it.
		/// </summary>
		public void SendMessage (string methodName, object value) => components.ToList ().ForEach (c => c.Call (methodName, value));
		/// <summary>
		/// A tag that was never defined gives null or an empty array here, where Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => scene.FirstOrDefault (g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag (string tag) => scene.Where (g => g.tag == tag).ToArray ();
	}

	public class Component : Object {
		public GameObject gameObject;
		internal int state;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T GetComponentInChildren<T> () {
			T c = GetComponent<T> ();
			foreach (Transform child in transform.children) {
				if (c == null) {
					c = child.GetComponentInChildren<T> ();
				}
			}
			return c;
		}
		// Calls the method of that name, private or public, if this component has one.
		internal void Call (string method, object value) {
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new[] { value }, null);
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator routine) => Engine.Step (this, routine);
		public static void print (object message) => Console.WriteLine (message);
	}

	// What the host calls in the engine's place: frames of game time.
	public static class Engine {
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new ();
		static double time;
		static float unstepped;

		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ()) {
				routines.Add ((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			}
		}
		// A frame of the given seconds; physics steps every fixedDeltaTime, so a shorter frame may have none.
		public static void Frame (int count = 1, float seconds = 0.02f) {
			for (; count > 0; count--) {
				// deltaTime, the fixed steps and the clock of WaitForSeconds ignore Time.timeScale
				// here, unlike Unity, so slowed frames still last 0.02 s.
				Time.deltaTime = seconds;
				Each (0, 1, "Awake");
				Each (1, 2, "Start");
				for (unstepped += seconds; unstepped >= Time.fixedDeltaTime; unstepped -= Time.fixedDeltaTime) {
					Each (2, 2, "FixedUpdate");
					foreach (Rigidbody rb in GameObject.scene.Select (g => g.GetComponent<Rigidbody> ()).Where (rb => rb != null).ToList ()) {
						rb.velocity += rb.force * Time.fixedDeltaTime;
						rb.force = new Vector3 ();
						rb.transform.position += rb.velocity * Time.fixedDeltaTime;
					}
				}
				Each (2, 2, "Update");
				time += seconds;
				foreach (var r in routines.Where (r => r.at <= time + 0.001f).ToList ()) {
					routines.Remove (r);
					if (r.owner.gameObject.inScene) {
						Step (r.owner, r.routine);
					}
				}
				Input.pressed.Clear ();
			}
		}
		static void Each (int from, int to, string method) {
			foreach (GameObject g in GameObject.scene.ToList ()) {
				foreach (Component c in g.components.Where (c => c.state == from).ToList ()) {
					if (g.inScene) {
						c.state = to;
						c.Call (method, null);
					}
				}
			}
		}
	}

	public class Transform : Component {
		internal Transform parent;
		internal readonly List<Transform> children = new ();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;

		// World position and rotation follow the parent's.
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation.Rotate (localPosition);
			set => localPosition = parent == null ? value : new Quaternion (N.Quaternion.Inverse (parent.rotation.q)).Rotate (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : new Quaternion (parent.rotation.q * localRotation.q);
			set => localRotation = parent == null ? value : new Quaternion (N.Quaternion.Inverse (parent.rotation.q) * value.q);
		}
		public Vector3 right => rotation.Rotate (Vector3.right);
		public Vector3 up => rotation.Rotate (Vector3.up);
		public Vector3 forward => rotation.Rotate (Vector3.forward);
		public Transform GetChild (int index) => children[index];
		// Turns forward towards the target, keeping up as near world up as it can.
		public void LookAt (Transform target) {
			N.Vector3 f = (target.position - position).normalized.n;
			N.Vector3 r = N.Vector3.Normalize (N.Vector3.Cross (N.Vector3.UnitY, f));
			N.Vector3 u = N.Vector3.Cross (f, r);
			rotation = new Quaternion (N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		internal Vector3 force;
		public Vector3 position => transform.position;
		// Forces add up and act over the next fixed step, on a mass of 1.
		public void AddForce (Vector3 force) => this.force += force;
	}

	public class Collider : Component {
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		public Bounds bounds => new Bounds { min = transform.position - Vector3.one * radius };
	}

	public struct Bounds {
		public Vector3 min;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class ParticleSystem : Component {
		public float startLifetime = 5, startSpeed = 5;
	}

	public class Camera : Component {
		public static Camera main => GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> ();
		public int pixelWidth => 800;
		public int pixelHeight => 600;
	}

	public enum KeyCode { Alpha1, Alpha2, O, L }

	// The host sets the axes and the mouse, and presses a key for the next frame.
	public static class Input {
		static readonly Dictionary<string, float> axes = new ();
		internal static readonly HashSet<KeyCode> pressed = new ();
		public static Vector3 mousePosition;
		public static void SetAxis (string axisName, float value) => axes[axisName] = value;
		public static void Press (KeyCode key) => pressed.Add (key);
		/// <summary>
		/// Returns the set value unsmoothed, and 0 for an axis never set, where Unity throws for an
		/// axis that is not set up.
		/// </summary>
		public static float GetAxis (string axisName) => axes.GetValueOrDefault (axisName);
		public static float GetAxisRaw (string axisName) => GetAxis (axisName);
		public static bool GetKeyDown (KeyCode key) => pressed.Contains (key);
	}

	public static class Time {
		public static float fixedDeltaTime = 0.02f, deltaTime = 0.02f, timeScale = 1;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		internal N.Vector3 n => new N.Vector3 (x, y, z);
		internal static Vector3 From (N.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public float magnitude => n.Length ();
		/// <summary>
		/// A zero vector yields NaN components here, where Unity returns zero.
		/// </summary>
		public Vector3 normalized => From (N.Vector3.Normalize (n));
		public static Vector3 operator + (Vector3 a, Vector3 b) => From (a.n + b.n);
		public static Vector3 operator - (Vector3 a, Vector3 b) => From (a.n - b.n);
		public static Vector3 operator - (Vector3 a) => From (-a.n);
		public static Vector3 operator * (Vector3 a, float d) => From (a.n * d);
		public static Vector3 operator * (float d, Vector3 a) => From (a.n * d);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		internal N.Quaternion q;
		internal Quaternion (N.Quaternion q) => this.q = q;
		public static Quaternion identity => new Quaternion (N.Quaternion.Identity);
		internal Vector3 Rotate (Vector3 v) => Vector3.From (N.Vector3.Transform (v.n, q));
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
	}

	public static class Mathf {
		public static float Floor (float f) => MathF.Floor (f);
	}

	public static class Random {
		static readonly System.Random random = new ();
		// The maximum is excluded.
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live in memory for this process only and are never written to disk, unlike
		/// Unity's.
		/// </summary>
		static readonly Dictionary<string, float> floats = new ();
		public static float GetFloat (string key) => floats.GetValueOrDefault (key);
		public static void SetFloat (string key, float value) => floats[key] = value;
	}

	public static class Application {
		public static int loadedLevel;
		public static void LoadLevel (int index) => SceneManagement.SceneManager.LoadScene (index);
	}

	public static class Gizmos {
		public static void DrawWireCube (Vector3 center, Vector3 size) => Console.WriteLine ("wire cube at " + center + " size " + size);
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// The host builds the objects of the scene with that index.
		public static Action<int> sceneLoaded;
		/// <summary>
		/// The scene is replaced at once, while Unity completes the load in the next frame.
		/// </summary>
		public static void LoadScene (int sceneBuildIndex) {
			GameObject.scene.Clear ();
			Application.loadedLevel = sceneBuildIndex;
			sceneLoaded?.Invoke (sceneBuildIndex);
		}
	}
}

namespace UnityEngine.UI {
	// Nothing renders: the alpha that a fade goes to is set at once, for the host to read.
	public class Graphic : MonoBehaviour {
		public float alpha = 1;
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
	}

	public class Image : Graphic {
	}

	public class Text : Graphic {
		public string text;
	}
}
