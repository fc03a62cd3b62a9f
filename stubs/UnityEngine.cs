// Stand-in for the Unity engine: only the types and members that the game's scripts and the host
// program use. Objects, scenes, the script lifecycle, time and input work for real; rendering,
// physics and sound output are not there.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) => !ReferenceEquals (o, null) && !o.destroyed;
		public static bool operator == (Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => base.Equals (o);
		public override int GetHashCode () => base.GetHashCode ();

		/// <summary>
		/// Takes effect at once here, unlike Unity, which destroys the object only after the
		/// current frame's update loop.
		/// </summary>
		public static void Destroy (Object o)
		{
			if (o is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
			} else if (o is GameObject g) {
				g.transform.SetParent (null);
				Engine.Remove (g);
			}
		}

		// Keeps the root of the object's hierarchy through scene loads.
		public static void DontDestroyOnLoad (Object o)
		{
			Engine.kept.Add ((o is Component c ? c.transform : ((GameObject)o).transform).Root ().gameObject);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		bool self = true;

		public GameObject (string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this, name = name };
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { set => SetActive (value); }

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			self = value;
			if (!was && activeInHierarchy) {
				Engine.Wake (this);
			}
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this, name = name };
			components.Add (c);
			if (c is MonoBehaviour m && activeInHierarchy) {
				Engine.Wake (m);
			}
			return c;
		}

		/// <summary>
		/// A message that no script receives passes silently here, unlike Unity, whose default
		/// options log an error.
		/// </summary>
		public void SendMessage (string method, object arg = null)
		{
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour> ().ToArray ()) {
				Engine.Call (m, method, arg);
			}
		}

		public static GameObject Find (string name) => Engine.Active ().FirstOrDefault (g => g.name == name);
		public static GameObject FindGameObjectWithTag (string tag) => Engine.Active ().FirstOrDefault (g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.Active ().Where (g => g.tag == tag).ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
		internal List<Transform> children = new List<Transform> ();

		public Transform GetChild (int index) => children [index];

		public void SetParent (Transform p)
		{
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get => isEnabled;
			set {
				bool was = isActiveAndEnabled;
				isEnabled = value;
				if (!was && isActiveAndEnabled && this is MonoBehaviour m) {
					Engine.Wake (m);
				}
			}
		}
		public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke (string method, float time) => Engine.invokes.Add ((this, method, time));
		public static void print (object message) => Debug.Log (message);
	}

	public class Collider : Component { }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;

		/// <summary>
		/// The velocity changes at once, scaled by the frame's deltaTime, unlike Unity, which
		/// applies the force at its next physics step over the fixed timestep.
		/// </summary>
		public void AddForce (Vector3 force) => velocity = velocity + force * (Time.deltaTime / mass);
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) => bools [name] = value;
		public bool GetBool (string name) => bools.GetValueOrDefault (name);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return MathF.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance (current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) => Engine.key == key;
	}

	public static class PlayerPrefs
	{
		// Read by the host program to show what is saved.
		public static SortedDictionary<string, object> values = new SortedDictionary<string, object> ();

		public static int GetInt (string key) => values.TryGetValue (key, out object v) && v is int i ? i : 0;
		public static void SetInt (string key, int value) => values [key] = value;
		public static string GetString (string key) => values.TryGetValue (key, out object v) && v is string s ? s : "";
		public static void SetString (string key, string value) => values [key] = value;
		public static void DeleteAll () => values.Clear ();
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static int loadedLevel => Engine.current;

		public static void LoadLevel (int index) => Engine.pending = index;
	}

	[AttributeUsage (AttributeTargets.Method)]
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call) => listeners.Add (call);
		public void RemoveAllListeners () => listeners.Clear ();

		public void Invoke ()
		{
			foreach (UnityAction call in listeners.ToArray ()) {
				call ();
			}
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color32 color;
	}

	public class Slider : Component
	{
		/// <summary>
		/// Nothing clamps the value here, unlike Unity, which keeps it between minValue and
		/// maxValue (0 and 1 unless changed), so the 100 that Scenes sets would become 1.
		/// </summary>
		public float value;
	}

	public class Button : Component
	{
		public bool interactable = true;
		public Image image;
		public UnityEvent onClick = new UnityEvent ();
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem ();
		public GameObject currentSelectedGameObject;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		/// <summary>
		/// An unknown name sets pending to -1, which cancels any pending load and loads nothing,
		/// with no message, unlike Unity, which logs an error.
		/// </summary>
		public static void LoadScene (string name) => Engine.pending = Engine.scenes.FindIndex (s => s.name == name);
		public static Scene GetActiveScene () => new Scene { name = Engine.current < 0 ? "" : Engine.scenes [Engine.current].name };
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
	}
}
