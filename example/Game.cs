// The host program: plays the engine's part. It starts the game, then reads one command a line
// (wait S, click NAME, key KEY, enter|stay|exit TAG, speed N, show) until its input ends.
// With --android followed by key=value settings it runs as on Android, the host answering so.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
	public static void Main (string[] args)
	{
		Start (args);
		// Runs until ReadLine gives null at end of input; the game only moves on through wait
		// commands.
		for (string line; (line = Console.ReadLine ()) != null;) {
			try {
				Do (line);
			} catch (Exception e) when (e is FormatException || e is NullReferenceException) {
				Console.WriteLine ("can't do here: " + line);
			}
		}
	}

	public static void Start (string[] args, string openScene = null)
	{
		// Reset sets the platform back to its default, so Android must be set after it; clearing
		// the settings keeps one start's answers out of the next.
		Engine.Reset ();
		AndroidJavaObject.settings.Clear ();
		if (args.FirstOrDefault () == "--android") {
			Application.platform = RuntimePlatform.Android;
			foreach (string[] setting in args.Skip (1).Select (a => a.Split ('=', 2))) {
				// The limit of 2 keeps any later '=' in the value: "channel=vivo" maps channel to
				// vivo, and a word with no '=' maps to itself, since Last is then the key.
				AndroidJavaObject.settings [setting [0]] = setting.Last ();
			}
		}
		Scenes.Register ();
		Engine.Start (typeof (Health).Assembly, openScene);
	}

	public static void Do (string line)
	{
		// Only the first space splits, so "click Main Camera" passes "Main Camera"; a bare command
		// gets an empty arg.
		string[] words = line.Trim ().Split (' ', 2);
		string arg = words.Length > 1 ? words [1] : "";
		switch (words [0]) {
		case "wait":
			Engine.Run (float.Parse (arg, CultureInfo.InvariantCulture));
			break;
		case "click":
			Click (arg);
			break;
		case "key":
			if (Enum.TryParse (arg, out KeyCode key)) {
				Engine.Press (key);
			} else {
				Console.WriteLine ("unknown key: " + arg);
			}
			break;
		case "enter":
		case "stay":
		case "exit":
			CollisionManager bike = Find<CollisionManager> (g => true);
			Collider trigger = Find<Collider> (g => g.tag == arg);
			if (bike && trigger) {
				// For example, "stay" becomes "OnTriggerStay", with the trigger's Collider as the
				// argument.
				bike.gameObject.SendMessage ("OnTrigger" + char.ToUpper (words [0] [0]) + words [0].Substring (1), trigger);
			} else {
				Console.WriteLine ("no bike or no trigger tagged " + arg);
			}
			break;
		case "speed":
			Find<BikeControl> (g => true).speed = float.Parse (arg, CultureInfo.InvariantCulture);
			break;
		case "show":
			Show ();
			break;
		case "":
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	/// <summary>
	/// Returns the first T on a matching active object, in creation order; c =&gt; c tests with
	/// Object's bool, and null comes back when none matches.
	/// </summary>
	static T Find<T> (Func<GameObject, bool> match) where T : Component => Engine.Active ().Where (match).Select (g => g.GetComponent<T> ()).FirstOrDefault (c => c);

	// The button becomes the selected object, as under a touch, then its listeners run.
	static void Click (string name)
	{
		Button button = Find<Button> (g => g.name == name);
		if (!button) {
			Console.WriteLine ("no active button: " + name);
		} else if (button.interactable) {
			EventSystem.current.currentSelectedGameObject = button.gameObject;
			// An exception stops UnityEvent.Invoke, so later listeners don't run; it is only
			// logged.
			try {
				button.onClick.Invoke ();
			} catch (Exception e) {
				Debug.Log (e);
			}
		}
	}

	static void Show ()
	{
		Console.WriteLine ("scene: " + SceneManager.GetActiveScene ().name);
		foreach (GameObject g in Engine.Active ()) {
			string path = g.name;
			// Builds the path up to the root, for example "HUD/Fuel/Fill Area/Fill".
			for (Transform t = g.transform.parent; t; t = t.parent) {
				path = t.name + "/" + path;
			}
			Text text = g.GetComponent<Text> ();
			Slider slider = g.GetComponent<Slider> ();
			Button button = g.GetComponent<Button> ();
			AudioSource audio = g.GetComponent<AudioSource> ();
			Console.WriteLine ("  " + path + (text ? " text=" + text.text : "") + (slider ? " value=" + slider.value.ToString ("0.##", CultureInfo.InvariantCulture) : "")
				+ (button ? " sprite=" + button.image.sprite?.name + " interactable=" + button.interactable : "") + (audio ? " enabled=" + audio.enabled : ""));
		}
		Console.WriteLine ("timeScale: " + Time.timeScale.ToString (CultureInfo.InvariantCulture));
		Console.WriteLine ("PlayerPrefs: " + string.Join (" ", PlayerPrefs.values.Select (p => p.Key + "=" + p.Value)));
	}
}
