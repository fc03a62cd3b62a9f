// Stand-in for the Unity engine's player loop, for the host program: scenes in build order,
// frames of a fixed length (one physics step each), the script lifecycle, Invoke and key presses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameLength = 1 / 64f;
		public static List<(string name, Action build)> scenes = new List<(string name, Action build)> ();
		public static List<GameObject> objects = new List<GameObject> ();
		internal static HashSet<GameObject> kept = new HashSet<GameObject> ();
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static int current = -1, pending = -1;
		internal static KeyCode key;
		static bool loading;

		// Starts afresh: no objects, no saved values, normal time.
		public static void Reset ()
		{
			foreach (GameObject g in objects.ToArray ()) {
				Remove (g);
			}
			kept.Clear ();
			invokes.Clear ();
			PlayerPrefs.DeleteAll ();
			current = pending = -1;
			key = KeyCode.None;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Application.platform = default;
		}

		// Opens a scene if one is given, then runs every [RuntimeInitializeOnLoadMethod] of the game.
		public static void Start (Assembly game, string open = null)
		{
			if (open != null) {
				SceneManagement.SceneManager.LoadScene (open);
				Load ();
			}
			foreach (MethodInfo m in game.GetTypes ().SelectMany (t => t.GetMethods (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))) {
				if (m.IsDefined (typeof (RuntimeInitializeOnLoadMethodAttribute))) {
					m.Invoke (null, null);
				}
			}
			Load ();
		}

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / frameLength); i > 0; i--) {
				Frame ();
			}
		}

		public static void Press (KeyCode k) => key = k;

		public static IEnumerable<GameObject> Active () => objects.Where (g => g.activeInHierarchy).ToArray ();

		static IEnumerable<MonoBehaviour> Running () => Active ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToArray ();

		static void Frame ()
		{
			Time.deltaTime = frameLength * Time.timeScale;
			foreach (MonoBehaviour m in Running ().Where (m => !m.started && m && m.isActiveAndEnabled)) {
				m.started = true;
				Call (m, "Start");
			}
			foreach (string method in new[] { "FixedUpdate", "Update" }) {
				foreach (MonoBehaviour m in Running ().Where (m => m.started && m && m.isActiveAndEnabled)) {
					Call (m, method);
				}
			}
			for (int i = 0; i < invokes.Count; i++) {
				var (target, method, time) = invokes [i];
				invokes [i] = (target, method, time -= Time.deltaTime);
				if (time <= 0) {
					invokes.RemoveAt (i--);
					if (target) {
						Call (target, method);
					}
				}
			}
			key = KeyCode.None;
			Load ();
		}

		// Builds the pending scene, after destroying all but the objects kept through loads.
		static void Load ()
		{
			if (pending < 0) {
				return;
			}
			foreach (GameObject g in objects.Where (g => !kept.Contains (g.transform.Root ().gameObject)).ToArray ()) {
				Remove (g);
			}
			current = pending;
			pending = -1;
			loading = true;
			scenes [current].build ();
			loading = false;
			foreach (GameObject g in objects.Where (g => g.transform.parent == null).ToArray ()) {
				Wake (g);
			}
		}

		internal static void Remove (GameObject g)
		{
			foreach (Transform child in g.transform.children.ToArray ()) {
				Remove (child.gameObject);
			}
			g.destroyed = true;
			g.components.ForEach (c => c.destroyed = true);
			objects.Remove (g);
		}

		// Awake when first active, OnEnable each time the object becomes active and enabled.
		internal static void Wake (GameObject g)
		{
			if (!loading && g.activeInHierarchy) {
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour> ().ToArray ()) {
					Wake (m);
				}
				foreach (Transform child in g.transform.children.ToArray ()) {
					Wake (child.gameObject);
				}
			}
		}

		internal static void Wake (MonoBehaviour m)
		{
			if (loading) {
				return;
			}
			if (!m.awoken) {
				m.awoken = true;
				Call (m, "Awake");
			}
			if (m.isActiveAndEnabled) {
				Call (m, "OnEnable");
			}
		}

		internal static Transform Root (this Transform t) => t.parent == null ? t : t.parent.Root ();

		// Calls a script's method by name, public or private; what it throws is logged.
		internal static void Call (MonoBehaviour m, string method, object arg = null)
		{
			MethodInfo info = m.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				info?.Invoke (m, info.GetParameters ().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}
	}
}
