// Stand-in of the Unity engine, not the engine: the members that src/ calls, and a frame loop
// (Engine) through which a host builds scenes, runs frames and delivers triggers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// This stub removes a GameObject from the scene list at once and leaves a component passed
		/// in untouched. Unity instead destroys objects and components alike at the end of the
		/// frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			Engine.objects.Remove (obj as GameObject);
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		bool active = true;
		List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) => active = value;
		public bool CompareTag (string value) => tag == value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		/// <summary>
		/// In this stub the new component is awoken only at the next Engine.Frame, unlike Unity,
		/// which calls Awake inside AddComponent on an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		/// <summary>
		/// A tag nobody defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) =>
			Engine.objects.Where (o => o.activeInHierarchy && o.CompareTag (tag)).ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class Transform : Component
	{
		/// <summary>
		/// Position is a plain field here, so moving a parent leaves its children where they are,
		/// unlike Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;
		List<Transform> children = new List<Transform> ();

		public void SetParent (Transform value)
		{
			parent?.children.Remove (this);
			parent = value;
			value?.children.Add (this);
		}

		public Transform GetChild (int index) => children [index];
		public void Rotate (Vector3 eulers) => rotation = rotation * Quaternion.Euler (eulers);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0f, 0f, 0f, 1f);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		// Degrees, applied about Z, then X, then Y.
		public static Quaternion Euler (Vector3 e) => Axis (0f, 1f, 0f, e.y) * Axis (1f, 0f, 0f, e.x) * Axis (0f, 0f, 1f, e.z);

		static Quaternion Axis (float x, float y, float z, float degrees)
		{
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin (half);
			return new Quaternion (x * s, y * s, z * s, (float)Math.Cos (half));
		}

		// Forward along the direction, with the world's up kept up (no roll).
		public static Quaternion LookRotation (Vector3 forward)
		{
			double yaw = Math.Atan2 (forward.x, forward.z);
			double pitch = Math.Atan2 (-forward.y, Math.Sqrt (forward.x * forward.x + forward.z * forward.z));
			return Euler (new Vector3 ((float)(pitch * 180.0 / Math.PI), (float)(yaw * 180.0 / Math.PI), 0f));
		}

		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }
		public override string ToString () => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum KeyCode { R }

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		public static bool GetKeyDown (KeyCode key) => pressed.Contains (key);
	}

	public static class Mathf
	{
		public static int RoundToInt (float f) => (int)Math.Round (f);
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component { }

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectsWithTag ("MainCamera")
			.Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null);
	}

	public class Material
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class AudioClip : Object { }

	// Kept as key<TAB>value lines in a text file in the working folder.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, string> Load () => File.Exists (file)
			? File.ReadAllLines (file).Select (l => l.Split ('\t', 2)).ToDictionary (p => p [0], p => p [1])
			: new Dictionary<string, string> ();

		public static string GetString (string key, string defaultValue) => Load ().TryGetValue (key, out string value) ? value : defaultValue;
		public static int GetInt (string key, int defaultValue) => int.TryParse (GetString (key, null), out int value) ? value : defaultValue;
		public static void SetInt (string key, int value) => SetString (key, value.ToString ());

		public static void SetString (string key, string value)
		{
			Dictionary<string, string> prefs = Load ();
			prefs [key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "\t" + p.Value));
		}
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute (float height) { }
	}

	public class HideInInspector : Attribute { }

	// The host's side: the scene's objects, one frame at a time, and trigger delivery.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject> ();

		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Run ("Awake", b => !b.awoken && (b.awoken = true));
			Run ("Start", b => b.enabled && !b.started && (b.started = true));
			// FixedUpdate runs exactly once per frame, with that frame's deltaTime. Unity runs it
			// on its own fixed time step, which can be zero or several times per frame.
			Run ("FixedUpdate", b => b.enabled && b.started);
			foreach (GameObject o in objects.Where (o => o.activeInHierarchy && o.GetComponent<Rigidbody> () != null)) {
				Rigidbody rb = o.GetComponent<Rigidbody> ();
				Vector3 step = rb.velocity * deltaTime;
				o.transform.position += new Vector3 (
					rb.constraints.HasFlag (RigidbodyConstraints.FreezePositionX) ? 0f : step.x,
					rb.constraints.HasFlag (RigidbodyConstraints.FreezePositionY) ? 0f : step.y,
					rb.constraints.HasFlag (RigidbodyConstraints.FreezePositionZ) ? 0f : step.z);
			}
			Run ("Update", b => b.enabled && b.started);
			Run ("LateUpdate", b => b.enabled && b.started);
			Input.pressed.Clear ();
		}

		public static void Press (KeyCode key) => Input.pressed.Add (key);

		public static void Trigger (GameObject target, Collider other)
		{
			foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour> ())
				Send (b, "OnTriggerEnter", other);
		}

		static void Run (string message, Func<MonoBehaviour, bool> when)
		{
			foreach (MonoBehaviour b in objects.ToList ().SelectMany (o => o.GetComponents<MonoBehaviour> ()))
				if (b.gameObject.activeInHierarchy && when (b))
					Send (b, message);
		}

		static void Send (MonoBehaviour b, string message, params object[] args)
		{
			try {
				b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (b, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
		}
	}
}
