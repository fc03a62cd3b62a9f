/*
 * Plays the game from Game.Start through host commands given to Game.Do, then checks the scene
 * name, which objects are active, label texts, PlayerPrefs and the printed output. Start points
 * Console output at a fresh StringWriter before each game start, so log holds that run's Debug.Log
 * lines and the Android host's "host:" lines. Race builds on Start and Play to reach a running
 * level past its countdown, and Obj, Shown and Text look objects up by name in Engine.objects,
 * inactive ones included. Each wait becomes whole frames of 1/64 s, so wait 0.1 is 6 frames, or
 * 0.09375 s.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test for each job of the game, played through the host program's scenes as a player would.
public class JobTests
{
	static StringWriter log;

	static void Start (params string[] args)
	{
		// Output goes to the new writer before Game.Start, so what the start prints is captured
		// too.
		Console.SetOut (log = new StringWriter ());
		Game.Start (args);
	}

	/// <summary>
	/// Unlike Game.Main, nothing here catches what Do throws, so a malformed command fails the
	/// test.
	/// </summary>
	static void Play (params string[] commands) => commands.ToList ().ForEach (Game.Do);

	// The menu, with "lvl" levels already completed, then the level, past its countdown.
	static void Race (int level = 1, params string[] args)
	{
		Start (args);
		// This is set after Start, because Engine.Reset clears PlayerPrefs, and before any frame,
		// so the menu reads it; lvl counts levels done, so level - 1 opens the chosen one.
		PlayerPrefs.SetInt ("lvl", level - 1);
		// The waits come from the tests below: 3.1 s passes the health notice, 1.6 s the loading
		// panel, and 5.1 s the countdown (0.5 + 1 + 1 + 1 + 1.4 + 0.2).
		Play ("wait 3.1", "click Play", "click lvl", "click level" + level, "wait 1.6", "click FrstBtn", "wait 5.1");
	}

	/// <summary>
	/// Throws when no object has the name; where names repeat, the earliest created wins.
	/// </summary>
	static GameObject Obj (string name) => Engine.objects.First (g => g.name == name);
	static bool Shown (string name) => Obj (name).activeInHierarchy;
	static string Scene => SceneManager.GetActiveScene ().name;
	static string Text (string name) => Obj (name).GetComponent<Text> ().text;
	static BikeControl.BikeSetting Bike => Obj ("Player1").GetComponent<BikeControl> ().bikeSetting;

	[Fact]
	public void HealthNoticeShowsThreeSecondsThenMenu ()
	{
		Console.SetOut (log = new StringWriter ());
		// MainMenu is asked for as the opening scene, yet the Health scene is expected first.
		Game.Start (new string[0], "MainMenu");
		Assert.Equal ("Health", Scene);
		// 2.9 s is 186 frames, or 2.906 s, and the notice is still up; 0.2 s more makes 199
		// frames, or 3.109 s, and the menu has loaded.
		Play ("wait 2.9");
		Assert.True (Shown ("HealthNotice"));
		Play ("wait 0.2");
		Assert.Equal ("MainMenu", Scene);
		Assert.Equal ("zh", PlayerPrefs.GetString ("lang"));
	}

	[Fact]
	public void HostQueriesGiveInspectorValuesOffAndroidAndHostAnswersOn ()
	{
		Start ();
		Constant c = Constant.instance;
		Assert.Equal ((0, true, true, false, "xiaomi"), (c.getStatus (), c.getAdProj (), c.getReward (), c.getOrder (), c.getChannel ()));
		// The Android host answers getStatus from the "status" setting (the name minus "get",
		// lowercased, then converted), so status=500 gives the int 500 and adproj=false gives the
		// bool false.
		Start ("--android", "status=500", "adproj=false", "reward=false", "order=true", "channel=vivo");
		c = Constant.instance;
		Assert.Equal ((500, false, false, true, "vivo"), (c.getStatus (), c.getAdProj (), c.getReward (), c.getOrder (), c.getChannel ()));
	}

	[Fact]
	public void HostCallsFireEventsOffAndroidAndReachTheHostOn ()
	{
		Start ();
		int rewards = 0, orders = 0;
		Constant.instance.rewardEvent.AddListener (() => rewards++);
		Constant.instance.orderEvent.AddListener (() => orders++);
		// Off Android, openVideo and pay are each expected to fire their event once, and no call
		// reaches the host.
		Constant.instance.openVideo (1);
		Constant.instance.pay (2);
		Constant.instance.changeState (4);
		Assert.Equal ((1, 1), (rewards, orders));
		Assert.DoesNotContain ("host:", log.ToString ());

		Start ("--android");
		Constant.instance.orderEvent.AddListener (() => orders++);
		// On Android, pay reaches the host, printed as "host: pay 2", but the host never pays, so
		// the order count stays at 1.
		Constant.instance.pay (2);
		Constant.instance.changeState (4);
		Constant.instance.showTip ("hi");
		Constant.instance.openNativeIcon (1);
		Constant.instance.closeNativeIcon ();
		Constant.instance.exit ();
		Assert.Equal (1, orders);
		foreach (string call in new[] { "pay 2", "changeState 4", "showTip hi", "openNativeIcon 1", "closeNativeIcon", "exit" }) {
			Assert.Contains ("host: " + call, log.ToString ());
		}
	}

	[Fact]
	public void HostCallbacksReachConstantThroughScenes ()
	{
		Start ();
		Play ("wait 3.1");
		int rewards = 0, orders = 0;
		Constant.instance.rewardEvent.AddListener (() => rewards++);
		Constant.instance.orderEvent.AddListener (() => orders++);
		// RewardNode was built in the Health scene, and GameObject.Find still finds it after the
		// menu loads, so it has been kept through the load.
		GameObject.Find ("RewardNode").SendMessage ("RewardSuccess");
		GameObject.Find ("RewardNode").SendMessage ("buySuccess");
		Assert.Equal ((1, 1), (rewards, orders));
	}

	[Fact]
	public void ChannelButtonsFollowTheHost ()
	{
		Start ();
		// A scene built at the end of a frame gets its Start calls only in the next frame, hence
		// the extra 0.1 s before the buttons are checked.
		Play ("wait 3.1", "wait 0.1");
		Assert.Equal ("REWARD YINSI KEFU EXIT", string.Join (" ", new[] { "REWARD", "ORDER", "MOREGAME", "YINSI", "KEFU", "EXIT" }.Where (Shown)));
		Play ("click YINSI", "click EXIT");
		Assert.Contains ("clickYS", log.ToString ());
		Assert.Contains ("exit", log.ToString ());

		Start ("--android", "channel=oppo", "reward=false", "order=true");
		Play ("wait 3.1", "wait 0.1");
		// On this channel, with reward off and order on, REWARD hides while ORDER and MOREGAME
		// show.
		Assert.Equal ("ORDER MOREGAME YINSI KEFU EXIT", string.Join (" ", new[] { "REWARD", "ORDER", "MOREGAME", "YINSI", "KEFU", "EXIT" }.Where (Shown)));
		Play ("click MOREGAME");
		Assert.Contains ("host: moreGame", log.ToString ());

		Start ("--android", "channel=hw");
		Play ("wait 3.1", "wait 0.1");
		Assert.True (Shown ("YINSI"));
		Assert.False (Shown ("KEFU"));
	}

	[Fact]
	public void MenuPanelsSwitchAndTellTheHost ()
	{
		Start ();
		Play ("wait 3.1", "click Play");
		Assert.Equal (new[] { false, true }, new[] { Shown ("MainPanel"), Shown ("BikePanel") });
		Play ("click lvl", "click Backfromlevels");
		Assert.True (Shown ("BikePanel"));
		Assert.False (Shown ("LevelPanel"));
		Play ("click Back", "click Setting");
		Assert.Equal (new[] { false, true }, new[] { Shown ("MainPanel"), Shown ("SettingPanel") });
		Play ("click Back", "click me");
		Assert.Equal (new[] { true, true }, new[] { Shown ("MainPanel"), Shown ("SettingPanel") });
		Play ("click Info", "click cross", "click NetworkPnl", "click nec");
		Assert.False (Shown ("InfoPanel"));
		Assert.False (Shown ("nec"));
		Play ("click Network", "click REWARD");
		Assert.False (Shown ("NetworkPanel"));
		Assert.True (MainMenu.Instance.isReward);
		// key only sets Engine.key; GetKeyDown sees it during the next frame, and it is cleared at
		// that frame's end, so a wait must follow.
		Play ("click ExitPrompt", "key Escape", "wait 0.1");
		Assert.Equal (new[] { true, false }, new[] { Shown ("MainPanel"), Shown ("ExitPanel") });
		Play ("click ExitPrompt", "click Quit", "click No");
		Assert.Equal (new[] { true, false }, new[] { Shown ("MainPanel"), Shown ("ExitPanel") });
		foreach (string state in new[] { "changeState1", "changeState5", "changeState6", "changeState7", "exit" }) {
			Assert.Contains (state, log.ToString ());
		}
	}

	[Fact]
	public void EscapeClosesOnlyTheExitPrompt ()
	{
		Start ();
		Play ("wait 3.1", "click Setting", "key Escape", "wait 0.1");
		Assert.True (Shown ("SettingPanel"));
		Assert.False (Shown ("MainPanel"));
	}

	[Fact]
	public void SoundAndMusicFlipTheirFlagsSpritesAndSources ()
	{
		Start ();
		Play ("wait 3.1", "click Setting", "click soundOff", "click musicOff");
		Button sound = Obj ("soundOff").GetComponent<Button> ();
		Button music = Obj ("musicOff").GetComponent<Button> ();
		// Here 1 means off: after one click each, both keys are 1 and both sprites show off.
		Assert.Equal ((1, "soundOff", 1, "musicOff"), (PlayerPrefs.GetInt ("sound"), sound.image.sprite.name, PlayerPrefs.GetInt ("music"), music.image.sprite.name));
		Assert.False (Obj ("Music").GetComponent<AudioSource> ().isPlaying);
		Play ("click soundOff", "click musicOff");
		Assert.Equal ((0, "soundOn", 0, "musicOn"), (PlayerPrefs.GetInt ("sound"), sound.image.sprite.name, PlayerPrefs.GetInt ("music"), music.image.sprite.name));
		Assert.True (Obj ("Music").GetComponent<AudioSource> ().isPlaying);
		Play ("click soundSwitch");
		Assert.Equal ((1, "soundOff", true), (PlayerPrefs.GetInt ("sound"), sound.image.sprite.name, AudioListener.pause));
		Play ("click soundOff", "click soundSwitch");
		Assert.Equal ((1, "soundOff", true), (PlayerPrefs.GetInt ("sound"), sound.image.sprite.name, AudioListener.pause));
		// The pause flag is reset by hand so that the level start can be seen setting it again.
		AudioListener.pause = false;
		Play ("click Back", "click Play", "click lvl", "click level1", "wait 1.6");
		Assert.True (AudioListener.pause);
		// Both off, then the game starts afresh: the menu is silent and the icons show off.
		Start ();
		PlayerPrefs.SetInt ("sound", 1);
		PlayerPrefs.SetInt ("music", 1);
		Play ("wait 3.1");
		Assert.Equal ((true, false), (AudioListener.pause, Obj ("Music").GetComponent<AudioSource> ().isPlaying));
		Assert.Equal (("soundOff", "musicOff"), (Obj ("soundOff").GetComponent<Button> ().image.sprite.name, Obj ("musicOff").GetComponent<Button> ().image.sprite.name));
	}

	[Fact]
	public void MenuShowsProgress ()
	{
		Start ();
		PlayerPrefs.SetInt ("lvl", 2);
		PlayerPrefs.SetInt ("score", 1234);
		Play ("wait 3.1", "wait 0.1");
		Assert.Equal ("1234", Text ("score"));
		// With lvl 2, three level buttons open: level lvl + 1 is the newest open one.
		Assert.Equal (new[] { true, true, true, false }, Enumerable.Range (1, 4).Select (i => Obj ("level" + i).GetComponent<Button> ().interactable));
	}

	[Fact]
	public void ChosenBikeIsSavedAndDressesTheLevel ()
	{
		Start ();
		// The camera starts at the origin, and BikeView0 at (0, 2, -6) is about 6.32 away, about
		// 0.63 s at speed 10, so 1 s is enough to arrive and clear isLerp.
		Play ("wait 3.1", "click Play", "wait 1");
		Assert.False (lerp_cam_main.isLerp);
		Assert.Equal (Obj ("BikeView0").transform.position, Obj ("Main Camera").transform.position);
		Play ("click lvl", "click level1", "wait 1.6");
		Assert.Equal (0, PlayerPrefs.GetInt ("horse"));
		Assert.Equal ("BikeTexture0", Obj ("txtTure").GetComponent<Renderer> ().material.mainTexture.name);
	}

	[Fact]
	public void OnlyAnUnlockedBikeIsShownAndBikeThreeRidesTheSecondRig ()
	{
		foreach (int bike in new[] { 1, 3 }) {
			Start ();
			// horse3 unlocks bike 3 but not bike 1, and lerp_cam_main.i is set directly as if the
			// player had moved to that bike.
			PlayerPrefs.SetInt ("horse3", 1);
			Play ("wait 3.1", "click Play");
			lerp_cam_main.i = bike;
			Play ("click lvl", "click level1", "wait 1.6");
			Assert.Equal (bike == 3 ? "BikeTexture3" : null, Obj ("txtTure").GetComponent<Renderer> ().material.mainTexture?.name);
			Assert.Equal (bike == 3, Shown ("Player2"));
			Assert.Equal (bike == 3 ? "Player2" : "Player1", Obj ("Main Camera").GetComponent<BikeCamera> ().target.name);
		}
	}

	[Fact]
	public void ChosenLevelLoadsAfterTheLoadingPanel ()
	{
		Start ();
		PlayerPrefs.SetInt ("lvl", 2);
		// 1.4 s is 90 frames, and the game is still loading; 0.2 s more makes 103 frames, or 1.61
		// s, and the Level scene is up with only Level3's root active.
		Play ("wait 3.1", "click Play", "click lvl", "click level3", "wait 1.4");
		Assert.True (Shown ("LoadingPanel"));
		Play ("wait 0.2");
		Assert.Equal ("Level", Scene);
		Assert.Equal (new[] { 3 }, Enumerable.Range (1, 12).Where (i => Obj ("Level" + i).activeSelf));
		Assert.Contains ("changeState2", log.ToString ());
	}

	[Fact]
	public void CountdownStartsTheRace ()
	{
		Start ();
		Play ("wait 3.1", "click Play", "click lvl", "click level1", "wait 1.6", "click FrstBtn");
		Assert.Equal (new[] { false, true }, new[] { Shown ("FirstPanel"), Shown ("CountPanel") });
		// Select is lazy, so each wait runs only when ToArray reads that element, in order; at
		// 0.5, 1.5, 2.5, 3.5 and 4.9 s the label reads 3, 2, 1 and then the last text twice.
		var seen = new[] { 0.5f, 1, 1, 1, 1.4f }.Select (s => { Play ("wait " + s); return Text ("StartText"); });
		Assert.Equal (new[] { "3", "2", "1", "开始", "开始" }, seen.ToArray ());
		Assert.False (Shown ("HUD"));
		Play ("wait 0.2");
		Assert.True (Shown ("HUD"));
		Assert.False (Shown ("StartText"));
		Assert.True (Obj ("Timer").GetComponent<Timer_Script> ().enabled && Obj ("Scripts").GetComponent<Patrol> ().enabled);
	}

	[Fact]
	public void TimerCountsDownTheLevelLimitAndFailsAtZero ()
	{
		Race (1);
		// 1:39 is 99 s. After 93.5 s the countdown label is hidden and after 94.5 s it reads 5;
		// the fail panel is not up at 98.8 s but is at 99.1 s, with the timer at 0.
		Assert.Equal ("1:39", Text ("TimerText"));
		Play ("wait 60", "enter oxygen", "wait 33.5");
		Assert.False (Shown ("CountdownText"));
		Play ("wait 1");
		Assert.Equal ("5", Text ("CountdownText"));
		Play ("wait 4.3");
		Assert.False (Shown ("FailPanel"));
		Play ("wait 0.3");
		Assert.Equal ("0", Text ("TimerText"));
		Assert.True (Shown ("FailPanel"));
		// The free coin is given once; the timer still at zero does not offer it again.
		Play ("click clickGetCoin", "wait 0.1", "click clickGetCoin");
		// One coin gives 200; the second click finds no active button, since FreeCoinPanel is then
		// hidden.
		Assert.Equal ((200, false), (PlayerPrefs.GetInt ("score"), Shown ("FreeCoinPanel")));
	}

	[Fact]
	public void FuelDrainsByLevelAndColoursByBand ()
	{
		Race (7);
		Slider fuel = Obj ("Fuel").GetComponent<Slider> ();
		float start = fuel.value;
		Play ("wait 10");
		// Level 7 drains 14 in 10 s and level 6 drains 13, or 1.4 and 1.3 a second; precision 1
		// compares to one decimal.
		Assert.Equal (14, start - fuel.value, 1);
		Race (6);
		fuel = Obj ("Fuel").GetComponent<Slider> ();
		Image fill = Obj ("Fill").GetComponent<Image> ();
		start = fuel.value;
		Play ("wait 10");
		Assert.Equal (13, start - fuel.value, 1);
		// At 1.3 a second from about 100, the fuel is near 87 after 10 s, 61 after 30, 35 after 50
		// and 19 after 62, when it turns red and the low warnings show.
		Assert.Equal (new Color32 (0, 255, 33, 255), fill.color);
		Play ("wait 20");
		Assert.Equal (new Color32 (37, 180, 44, 255), fill.color);
		Play ("wait 20");
		Assert.Equal (new Color32 (184, 203, 6, 255), fill.color);
		Assert.False (Shown ("FuelLow"));
		Play ("wait 12");
		Assert.Equal (new Color32 (236, 40, 40, 255), fill.color);
		Assert.True (Shown ("FuelLow") && Shown ("OxygenLowBeep"));
		Play ("enter oxygen", "wait 0.1");
		Assert.Equal (new Color32 (0, 255, 33, 255), fill.color);
		Assert.False (Shown ("FuelLow") || Shown ("OxygenLowBeep"));
		Assert.True (Shown ("OxygenAdded"));
		Play ("wait 2.3");
		Assert.False (Shown ("OxygenAdded"));
		Play ("wait 78");
		Assert.True (Shown ("FailPanel"));
	}

	[Fact]
	public void PickupsScoreAndBoost ()
	{
		Race ();
		Play ("enter diamond", "wait 0.1");
		Assert.Equal ("500", Text ("Diamonds"));
		Play ("enter boost");
		Assert.Equal (400, Bike.bikePower);
		// Boost raises power to 400 and shows the first and last splash with both boost particles;
		// the splashes go within 2.4 s, while the particles wait for boostdown.
		Assert.True (new[] { "Splash0", "Splash3", "BoostParticle0", "BoostParticle1" }.All (Shown));
		Play ("wait 2.4");
		Assert.False (Shown ("Splash0") || Shown ("Splash3"));
		Assert.True (Shown ("BoostParticle1"));
		Play ("enter boostdown");
		BikeControl control = Obj ("Player1").GetComponent<BikeControl> ();
		Assert.Equal ((20f, 3f, 1), (Bike.bikePower, control.speed, control.currentGear));
		Assert.False (Shown ("BoostParticle0") || Shown ("BoostParticle1"));
	}

	[Fact]
	public void ZonesSetPowerStiffnessAndJumps ()
	{
		Race ();
		// Select is lazy again: each enter runs as ToArray reaches it, so each power is read right
		// after its own zone.
		var powers = new[] { "speedup", "lsspeedup", "speeddown" }.Select (tag => { Play ("enter " + tag); return Bike.bikePower; });
		Assert.Equal (new[] { 120f, 200, 20 }, powers.ToArray ());
		Play ("enter speedt", "stay speedt");
		Assert.Equal ((0.5f, 0.5f, 100f, 25f, 450f), (Bike.stiffness, Bike.bikePower, Bike.LimitForwardSpeed, Bike.shiftUpRPM, Obj ("Player1").GetComponent<Rigidbody> ().mass));
		Play ("exit speedt", "enter speedt1");
		// Leaving speedt and entering speedt1 restores the values Scenes gave the bike.
		Assert.Equal ((1.8f, 20f, 500f, 250f, 400f, 200f, 2500f), (Bike.stiffness, Bike.bikePower, Bike.LimitForwardSpeed, Bike.shiftPower, Bike.shiftUpRPM, Bike.shiftDownRPM, Obj ("Player1").GetComponent<Rigidbody> ().mass));
		Play ("enter hurdle");
		Assert.True (Obj ("hurdle").GetComponent<Animator> ().GetBool ("hurd"));
		Assert.True (CollisionManager.Instance.isJump);
		Play ("wait 1.1");
		Assert.False (CollisionManager.Instance.isJump);
	}

	[Fact]
	public void JumpDuringAHurdleShowsALabelAndAddsJumps ()
	{
		Race ();
		Play ("click Jump");
		Assert.Equal (0, UIManager.Instance.totalJumps);
		// The label is drawn at random: enough hurdles to see each of the three.
		for (int i = 0; i < 20; i++) {
			int before = UIManager.Instance.totalJumps;
			Play ("enter hurdle", "click Jump", "click Jump");
			string label = new[] { "Jumps+3", "Jumps+2", "Jumps+1" }.Single (Shown);
			// Exactly one label shows, and its last character gives the jumps added: for Jumps+2,
			// '2' - '0' = 2.
			Assert.Equal (label.Last () - '0', UIManager.Instance.totalJumps - before);
			Play ("wait 1.1");
			Assert.False (Shown (label));
		}
	}

	[Fact]
	public void FinishSavesTheRunAndOpensTheCompletePanel ()
	{
		Race ();
		Play ("enter diamond", "enter endPoint");
		Assert.True (Shown ("FinishEffect") && Obj ("completeaudiosource").GetComponent<AudioSource> ().isPlaying);
		// The finish slows time to 0.2, and the complete panel appears between 2.9 and 3.1 s of
		// frames later.
		Assert.Equal (0.2f, Time.timeScale);
		Play ("wait 2.9");
		Assert.False (Shown ("CompletePanel"));
		Play ("wait 0.2");
		Assert.True (Shown ("CompletePanel") && Shown ("FreeCoinPanel"));
		Assert.False (Shown ("HUD"));
		// One diamond's 500 becomes the saved score, and lvl becomes 1 for completing level 1.
		Assert.Equal (("500", 500, 1), (Text ("CompleteText"), PlayerPrefs.GetInt ("score"), PlayerPrefs.GetInt ("lvl")));
		Assert.Contains ("changeState3", log.ToString ());
	}

	[Fact]
	public void FirstOfFinishOrFailWins ()
	{
		Race ();
		// Whichever of endPoint and fallen comes first decides the outcome; a fall first saves
		// neither score nor level.
		Play ("enter endPoint", "wait 3.1", "enter fallen", "wait 1");
		Assert.True (Shown ("CompletePanel"));
		Assert.False (Shown ("FailPanel"));
		Race ();
		Play ("enter diamond", "enter fallen", "enter endPoint", "wait 3.1");
		Assert.True (Shown ("FailPanel"));
		Assert.False (Shown ("CompletePanel"));
		Assert.Equal ((0, 0), (PlayerPrefs.GetInt ("score"), PlayerPrefs.GetInt ("lvl")));
	}

	[Fact]
	public void FallingFailsTheLevel ()
	{
		Race ();
		Play ("enter fallen");
		Assert.True (Shown ("FailPanel") && Obj ("failaudiosource").GetComponent<AudioSource> ().isPlaying);
		Assert.False (Shown ("HUD"));
		Assert.Equal (0.0001f, Time.timeScale);
	}

	[Fact]
	public void PauseMenuStopsResumesRestartsAndLeaves ()
	{
		Race ();
		Play ("click tapIns");
		Assert.False (Shown ("tapIns"));
		Play ("click Pause");
		Assert.Equal ((true, false, 0f), (Shown ("PausePanel"), Shown ("HUD"), Time.timeScale));
		Play ("click Resume");
		Assert.Equal ((false, true, 1f), (Shown ("PausePanel"), Shown ("HUD"), Time.timeScale));
		Play ("click Pause", "click Restart", "wait 0.1");
		Assert.Equal ((false, true, 1f), (Shown ("PausePanel"), Shown ("FirstPanel"), Time.timeScale));
		Play ("click FrstBtn", "wait 5.1", "click Pause", "click Home", "wait 0.1");
		Assert.Equal ("MainMenu", Scene);
		Assert.True (Shown ("MainPanel"));
	}

	[Fact]
	public void NextOpensTheLevelPanelAndHomeTheMainPanel ()
	{
		foreach (string button in new[] { "Next", "cHome" }) {
			Race ();
			Play ("enter endPoint", "wait 3.1", "click " + button, "wait 0.1");
			Assert.Equal ("MainMenu", Scene);
			Assert.Equal (button == "Next", Shown ("LevelPanel"));
			// Either button returns to the menu, Next with LevelPanel open, and level2 is unlocked
			// both ways.
			Assert.True (Obj ("level2").GetComponent<Button> ().interactable);
		}
	}

	[Fact]
	public void RewardedVideosGrantTheirOwnRewardOnly ()
	{
		Race ();
		Play ("click clickSupSpeed");
		Assert.Equal (400, Bike.bikePower);
		Assert.True (Shown ("Splash0") && Shown ("BoostParticle0"));
		Assert.False (Shown ("clickSupSpeed"));
		Play ("enter diamond", "enter endPoint", "wait 3.1", "click clickGetDouble");
		// After the double-reward video, the test expects power 0.005 and the score doubled from
		// 500 to 1000; the free coin then adds 200 to the saved score only, leaving the label at
		// 1000.
		Assert.Equal (0.005f, Bike.bikePower);
		Assert.Equal (("1000", 1000), (Text ("CompleteText"), PlayerPrefs.GetInt ("score")));
		Assert.False (Shown ("clickGetDouble"));
		Play ("click clickGetCoin");
		Assert.Equal (("1000", 1200), (Text ("CompleteText"), PlayerPrefs.GetInt ("score")));
		Assert.False (Shown ("FreeCoinPanel"));
	}

	[Fact]
	public void RideSoundFollowsSpeedUntilAPanelShows ()
	{
		Race ();
		AudioSource ride = Obj ("BikeSound").GetComponent<AudioSource> ();
		var seen = new[] { "1", "0.5", "0", "0.5", "2" }.Select (s => { Play ("speed " + s, "wait 0.1"); return ride.enabled; });
		// Sound stays on from 1 down to 0.5, turns off at 0, stays off back at 0.5 and returns at
		// 2, so turning on needs more speed than staying on.
		Assert.Equal (new[] { true, true, false, false, true }, seen.ToArray ());
		Play ("enter fallen", "wait 0.1");
		Assert.False (ride.enabled);
	}

	[Fact]
	public void EffectsPushHideAndShow ()
	{
		Race ();
		Rigidbody body = Obj ("BoostBody").GetComponent<Rigidbody> ();
		float before = body.velocity.z;
		Play ("wait 1");
		// The boost body's forward velocity grows by 200 over 1 s of frames.
		Assert.Equal (200, body.velocity.z - before, 1);
		Play ("enter endPoint", "wait 2.4");
		// FinishParticles appear between 2.4 and 2.6 s after the finish.
		Assert.False (Shown ("FinishParticles"));
		Play ("wait 0.2");
		Assert.True (Shown ("FinishParticles"));
	}

	[Fact]
	public void RiderFollowsTheBike ()
	{
		Race ();
		Obj ("Player1").transform.position = new Vector3 (3, 0, 40);
		Play ("wait 0.1");
		// 0.1 s later, the rider's destination is the bike's new position.
		Assert.Equal (new Vector3 (3, 0, 40), Obj ("AIRider").GetComponent<UnityEngine.AI.NavMeshAgent> ().destination);
	}

	[Fact]
	public void AndroidChannelsRuleTheNoticeAndButtons ()
	{
		Start ("--android", "channel=overseas");
		// After two 0.1 s waits, or 12 frames, the overseas channel has reached the menu with no 3
		// s notice, in English and without YINSI or KEFU.
		Play ("wait 0.1", "wait 0.1");
		Assert.Equal (("MainMenu", "en"), (Scene, PlayerPrefs.GetString ("lang")));
		Assert.False (Shown ("YINSI") || Shown ("KEFU"));
		Start ("--android", "channel=none");
		Play ("wait 0.1");
		Assert.Equal (("MainMenu", "zh"), (Scene, PlayerPrefs.GetString ("lang")));
	}

	[Fact]
	public void AndroidVideosRewardThroughRewardNodeAndPayGrantsNothing ()
	{
		Race (1, "--android", "reward=true");
		// With reward on, the host's openVideo sends RewardSuccess to RewardNode at once, so the
		// boost applies.
		Play ("click clickSupSpeed");
		Assert.Equal (400, Bike.bikePower);
		int orders = 0;
		Constant.instance.orderEvent.AddListener (() => orders++);
		Constant.instance.pay (1);
		Assert.Equal (0, orders);
		Race (1, "--android", "reward=false");
		// With reward off, neither video button shows during the race or after the finish.
		Assert.False (Shown ("clickSupSpeed") || Shown ("clickGetDouble"));
		Play ("enter endPoint", "wait 3.1");
		Assert.False (Shown ("FreeCoinPanel") || Shown ("clickGetDouble"));
	}
}
