// The game's scenes, built in code as the Unity editor would have saved them: the objects, names,
// tags and field values that the scripts read, and each handler wired to a named button. Art is a
// blank placeholder with a name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Each level root gets one child per tag here, named and tagged alike and carrying a Collider,
	/// so the host's enter, stay and exit commands can find a trigger by tag; only triggers under
	/// an active root are found.
	/// </summary>
	public static readonly string[] triggerTags = { "endPoint", "hurdle", "speedup", "lsspeedup", "speeddown", "fallen", "diamond", "boost", "boostdown", "speedt", "speedt1", "oxygen" };

	public static void Register ()
	{
		// Clearing first keeps repeated starts from adding duplicates; the order fixes the build
		// indices Health 0, MainMenu 1 and Level 2, which Application.LoadLevel and loadedLevel
		// use.
		Engine.scenes.Clear ();
		Engine.scenes.Add (("Health", Health));
		Engine.scenes.Add (("MainMenu", Menu));
		Engine.scenes.Add (("Level", Level));
	}

	/// <summary>
	/// SetActive comes after SetParent, so activeInHierarchy already takes the parent into account.
	/// While Engine builds a scene, its loading flag makes SetActive and AddComponent wake nothing;
	/// Awake and OnEnable run once the build ends, from each active root down.
	/// </summary>
	static GameObject Go (string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject g = new GameObject (name) { tag = tag };
		g.transform.SetParent (parent?.transform);
		g.SetActive (active);
		return g;
	}

	static Text Label (string name, GameObject parent, bool active = true) => Go (name, parent, active).AddComponent<Text> ();

	static AudioSource Sound (string name, GameObject parent = null, bool active = true) => Go (name, parent, active).AddComponent<AudioSource> ();

	static Button Btn (string name, GameObject parent, params UnityAction[] clicks)
	{
		Button b = Go (name, parent).AddComponent<Button> ();
		// Every button gets an Image, so button.image is there for Show and for sprite changes;
		// listeners are added, and later run, in the order given.
		b.image = b.gameObject.AddComponent<Image> ();
		clicks.ToList ().ForEach (b.onClick.AddListener);
		return b;
	}

	static void Health ()
	{
		// RewardNode carries Constant and RewardNode, and the Android host sends RewardSuccess to
		// the object of that name after openVideo; HealthNotice starts inactive.
		GameObject node = Go ("RewardNode");
		node.AddComponent<Constant> ();
		node.AddComponent<RewardNode> ();
		Go ("Health").AddComponent<Health> ().health = Go ("HealthNotice", null, false);
	}

	static void Menu ()
	{
		lerp_cam_main cam = Go ("Main Camera").AddComponent<lerp_cam_main> ();
		cam.points = new List<Transform> ();
		// Five view points at x = 0, 4, 8, 12 and 16, height 2, z -6; lerp_cam_main moves toward
		// points[i].
		for (int i = 0; i < 5; i++) {
			cam.points.Add (Go ("BikeView" + i).transform);
			cam.points [i].position = new Vector3 (i * 4, 2, -6);
		}
		Sound ("Music").Play ();

		MainMenu m = Go ("MainMenu").AddComponent<MainMenu> ();
		// The list order gives the indices used below: p[0] MainPanel, p[1] BikePanel, p[2]
		// LevelPanel, p[3] LoadingPanel (no buttons), p[4] ExitPanel, p[5] SettingPanel, p[6]
		// InfoPanel and p[7] NetworkPanel; all start active.
		m.Panals = new[] { "MainPanel", "BikePanel", "LevelPanel", "LoadingPanel", "ExitPanel", "SettingPanel", "InfoPanel", "NetworkPanel" }.Select (n => Go (n)).ToList ();
		List<GameObject> p = m.Panals;
		m.soundOn = new Sprite { name = "soundOn" };
		m.soundOff = new Sprite { name = "soundOff" };
		m.musicOn = new Sprite { name = "musicOn" };
		m.musicOff = new Sprite { name = "musicOff" };

		m.score = Label ("score", p [0]);
		foreach (string name in new[] { "Play", "Setting", "me" }) {
			// Each foreach pass has its own name variable, so every lambda passes its own button's
			// name.
			Btn (name, p [0], () => m.onButtonClick (name));
		}
		Btn ("NetworkPnl", p [0], m.NetworkPnl);
		Btn ("ExitPrompt", p [0], () => p [0].SetActive (false), () => p [4].SetActive (true));
		Btn ("Info", p [0], () => p [6].SetActive (true));
		foreach (ButtonMgr.BTN kind in new[] { ButtonMgr.BTN.REWARD, ButtonMgr.BTN.ORDER, ButtonMgr.BTN.MOREGAME, ButtonMgr.BTN.YINSI, ButtonMgr.BTN.KEFU, ButtonMgr.BTN.EXIT }) {
			Button b = Btn (kind.ToString (), p [0]);
			ButtonMgr mgr = b.gameObject.AddComponent<ButtonMgr> ();
			mgr.name = kind;
			// ORDER and KEFU fall to the empty delegate, so clicking them runs no listener.
			b.onClick.AddListener (kind switch {
				ButtonMgr.BTN.REWARD => () => m.onButtonClick ("Reward"),
				ButtonMgr.BTN.MOREGAME => mgr.more,
				ButtonMgr.BTN.YINSI => mgr.clickYS,
				ButtonMgr.BTN.EXIT => mgr.exit,
				_ => delegate { }
			});
		}
		m.removeadsbtn = Btn ("removeads", p [0], m.removeadsfn).gameObject;

		Btn ("Back", p [1], () => m.onButtonClick ("Back"));
		Btn ("lvl", p [1], () => m.onButtonClick ("lvl"));

		m.lvl = Go ("LevelButtons", p [2]);
		for (int i = 1; i <= 12; i++) {
			// The for variable is shared by every pass, so it is copied; without the copy each
			// button would pass 13, the value i ends at.
			int level = i;
			Btn ("level" + i, m.lvl, () => m.lvlSelection (level)).interactable = false;
		}
		// MainMenu.Start unlocks child "lvl", so after the twelfth level a thirteenth child is needed.
		Btn ("MoreLevels", m.lvl).interactable = false;
		Btn ("Backfromlevels", p [2], () => m.onButtonClick ("Backfromlevels"));

		Btn ("Quit", p [4], m.Quit);
		Btn ("No", p [4], m.No);

		// The sound and music buttons are named for their off state and pass that name on click;
		// MainMenu keeps them to swap their sprites.
		m.btnSound = Btn ("soundOff", p [5], () => m.onButtonClick ("soundOff"));
		m.btnMusic = Btn ("musicOff", p [5], () => m.onButtonClick ("musicOff"));
		Btn ("soundSwitch", p [5], m.soundSwitch);
		Btn ("Back", p [5], () => m.onButtonClick ("Back"));

		Btn ("cross", p [6], () => m.onButtonClick ("cross"));

		Btn ("Network", p [7], m.Network);
		Btn ("nec", p [7], () => m.onButtonClick ("nec"));
	}

	static void Level ()
	{
		// Each of the twelve roots, Level1 to Level12, starts inactive and holds the twelve
		// trigger children; only the hurdle gets an Animator.
		GameObject levels = Go ("Levels", null, true, "Levels");
		for (int i = 1; i <= 12; i++) {
			GameObject root = Go ("Level" + i, levels, false);
			foreach (string tag in triggerTags) {
				GameObject trigger = Go (tag, root, true, tag);
				trigger.AddComponent<Collider> ();
				if (tag == "hurdle") {
					trigger.AddComponent<Animator> ();
				}
			}
		}
		// The HUD starts hidden, and the bike's OxygenAdded label and clickSupSpeed button are
		// built inside it.
		GameObject hud = Go ("HUD", null, false);

		GameObject bike = Go ("Player1");
		GameObject finish = Go ("FinishEffect", bike, false);
		finish.AddComponent<pactivator> ().particlesef = Go ("FinishParticles", finish, false);
		// These are the values the bike goes back to after the speedt1 zone, together with mass
		// 2500, as the tests check.
		bike.AddComponent<BikeControl> ().bikeSetting = new BikeControl.BikeSetting { bikePower = 20, LimitForwardSpeed = 500, shiftPower = 250, shiftUpRPM = 400, shiftDownRPM = 200, stiffness = 1.8f };
		bike.AddComponent<Rigidbody> ().mass = 2500;
		CollisionManager collisions = bike.AddComponent<CollisionManager> ();
		// Four inactive splash objects under the bike, Splash0 to Splash3, each with a
		// deactivator.
		collisions.watersplashs = Enumerable.Range (0, 4).Select (i => Go ("Splash" + i, bike, false)).ToArray ();
		collisions.watersplashs.ToList ().ForEach (s => s.AddComponent<deactivator> ());
		collisions.bostparticle = new[] { Go ("BoostParticle0", bike, false), Go ("BoostParticle1", bike, false) };
		collisions.oxygenadded = Label ("OxygenAdded", hud, false);
		collisions.oxygenadded.gameObject.AddComponent<deactivator> ();
		collisions.supSpeedBtn = Btn ("clickSupSpeed", hud, collisions.clickSupSpeed).gameObject;
		// Player2 starts inactive with default settings; the camera below follows Player1 unless a
		// script retargets it.
		GameObject bike2 = Go ("Player2", null, false);
		bike2.AddComponent<BikeControl> ();
		Go ("Main Camera", null, true, "MainCamera").AddComponent<BikeCamera> ().target = bike.transform;

		foreach (string name in new[] { "completeaudiosource", "failaudiosource", "Pickdiamond", "Pickboost", "Pickaudiosource", "GallopSoundFx" }) {
			Sound (name);
		}
		AudioSource ride = Sound ("BikeSound");
		ride.gameObject.AddComponent<bicyclesoundcontroller> ().audiosourcebi = ride.gameObject;
		Go ("BoostBody").AddComponent<Rigidbody> ().gameObject.AddComponent<boost> ();
		GameObject rider = Go ("AIRider", null, true, "AI");
		rider.AddComponent<UnityEngine.AI.NavMeshAgent> ();
		rider.AddComponent<TestTarget> ().Target = bike;

		GameObject jumps = Go ("jumpsText", hud);
		for (int i = 3; i > 0; i--) {
			Label ("Jumps+" + i, jumps, false).text = "+" + i;
		}
		Slider fuel = Go ("Fuel", hud).AddComponent<Slider> ();
		// Fuel starts at 100; the Image under Fill Area is the one whose colour the tests read.
		fuel.value = 100;
		Go ("Background", fuel.gameObject);
		Go ("Fill", Go ("Fill Area", fuel.gameObject)).AddComponent<Image> ();
		Patrol patrol = Go ("Scripts").AddComponent<Patrol> ();
		// Patrol and Timer_Script start disabled; the startText component at the end holds both of
		// their objects.
		patrol.enabled = false;
		patrol.patrol = fuel;
		patrol.fuellow = Label ("FuelLow", hud, false);
		patrol.oxygenlowbeep = Sound ("OxygenLowBeep", null, false);
		Timer_Script timer = Go ("Timer").AddComponent<Timer_Script> ();
		timer.enabled = false;
		timer.timer = Label ("TimerText", hud);
		timer.countdowntext = Label ("CountdownText", hud, false);

		UIManager ui = Go ("UIManager").AddComponent<UIManager> ();
		// UIManager's panels by index: 0 PausePanel, 1 CompletePanel, 2 FailPanel, all inactive.
		ui.Panals = new[] { "PausePanel", "CompletePanel", "FailPanel" }.Select (n => Go (n, null, false)).ToList ();
		ui.HUD = hud;
		ui.Player1 = bike;
		ui.Player2 = bike2;
		ui.txtTure = Go ("txtTure");
		ui.txtTure.AddComponent<Renderer> ();
		// Five textures, BikeTexture0 to BikeTexture4, one for each bike view point.
		ui.PlayerTextures = Enumerable.Range (0, 5).Select (i => new Texture { name = "BikeTexture" + i }).ToList ();
		ui.diamondstext = Label ("Diamonds", hud);
		Btn ("Pause", hud, ui.Pause);
		Btn ("Jump", hud, ui.JumpText);
		Btn ("tapIns", hud, ui.tapIns);

		Btn ("Resume", ui.Panals [0], ui.Resume);
		Btn ("Restart", ui.Panals [0], ui.Restart);
		Btn ("Home", ui.Panals [0], ui.Home);
		ui.lvlCompleteText = new List<Text> { Label ("CompleteText", ui.Panals [1]) };
		ui.doubleBtn = Btn ("clickGetDouble", ui.Panals [1], ui.clickGetDouble).gameObject;
		Btn ("Next", ui.Panals [1], ui.Next);
		Btn ("cHome", ui.Panals [1], ui.cHome);
		// FailPanel reuses the names Restart and Home; the host's click takes the first active
		// button of that name, which is the one on the panel that is showing.
		Btn ("Restart", ui.Panals [2], ui.Restart);
		Btn ("Home", ui.Panals [2], ui.Home);
		ui.freeCoin = Go ("FreeCoinPanel", null, false);
		Btn ("clickGetCoin", ui.freeCoin, ui.clickGetCoin);
		Btn ("closeFreeCoin", ui.freeCoin, ui.closeFreeCoin);

		ui.pnl_fst = Go ("FirstPanel", null, true, "fst");
		Btn ("FrstBtn", ui.pnl_fst, () => ui.OnButtonClick ("FrstBtn"));
		ui.pnl_count = Go ("CountPanel", null, false);
		startText count = Label ("StartText", ui.pnl_count).gameObject.AddComponent<startText> ();
		count.HUD = hud;
		count.timerobj = timer.gameObject;
		count.Scriptsobj = patrol.gameObject;
	}
}
