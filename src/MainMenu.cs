using UnityEngine;
using UnityEngine.EventSystems;  
using UnityEngine.UI;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour {
	public static bool isCamRotating;			// To save Camera  
	public List<GameObject> Panals;	// To save all panals   
	public static int currentlvl;
	public GameObject lvl;
	public GameObject btnPlay;
	public Sprite soundOn, soundOff, musicOn, musicOff;
	public Button btnSound,btnMusic;
	public GameObject removeadsbtn, unlockalllevelsbtn;
	public static MainMenu Instance;
	public bool isReward;
	public Text score;
	public GameObject kf, moreBtn, ys;
	void Awake () {

	}

	// Use this for initialization
	void Start () {
		print (PlayerPrefs.GetInt ("lvl"));

		Instance = this;
		PlayerPrefs.SetInt ("horse0", 1);	// Setting the player horse locked For this example we giving the player access to this horse right away
		if (PlayerPrefs.GetInt ("maxspeed0") <= 0) {
			PlayerPrefs.SetInt ("maxspeed0", 10);
		}	// Setting the speed for the horse   
		if (PlayerPrefs.GetInt ("maxstamina0") <= 0) {
			PlayerPrefs.SetInt ("maxstamina0", 10);
		}
		Time.timeScale = 1f;		// Time will simply go normal 

		if (PlayerPrefs.GetInt ("sound") == 1) {	// Setting the required sound sprite
			btnSound.image.sprite = soundOff;
		} else {
			btnSound.image.sprite = soundOn;
		}
		AudioListener.pause = PlayerPrefs.GetInt ("sound") == 1;
		if (PlayerPrefs.GetInt ("music") == 1) {	// Setting the required music sprite, and stopping the music when it is off
			btnMusic.image.sprite = musicOff;
			GameObject.Find ("Music").GetComponent<AudioSource> ().Stop ();
		} else {
			btnMusic.image.sprite = musicOn;
		}
		// Unlocks level buttons 0 through the saved "lvl" value, so "lvl" must stay below the
		// number of children of lvl.
		for (int i = 0; i <= PlayerPrefs.GetInt ("lvl"); i++) {
			lvl.transform.GetChild (i).GetComponent<Button> ().interactable = true;
		}

		// To do desired panal active 
		for (int i = 0; i < Panals.Count; i++) {
			Panals [i].SetActive (false);
		}
		Panals [0].SetActive (true);

		// After a "next level" the level panel opens on top of panel 0, which stays active too.
		if (UIManager.isNext) {
			Panals [2].SetActive (true);
		}
		else {
			Panals [0].SetActive (true);
		}

		isCamRotating = true; 
		Debug.Log ("主界面");
		Constant.instance.changeState (1);
		
	}
	public void clickYS(){
		Constant.instance.clickYS ();
	}
	public void moreGame() {
		Constant.instance.moreGame();
	}
	void Update () {
		// The score text is read from PlayerPrefs every frame, so changes saved elsewhere show at
		// once.
		score.text = PlayerPrefs.GetInt ("score").ToString ();
		// Escape only closes panel 4 and returns to panel 0; on other panels it does nothing.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (!Panals [0].activeSelf) {
				if (Panals [4].activeSelf) {
					Panals [4].SetActive (false);
					Panals[0].SetActive(true);
				}
			}
		}
	}

	// Method is used to play panals   
	public void onButtonClick(string btnName) {
		if (btnName == "Play"){
			// Resets the camera lerp to the first bike before the selection panel opens.
			lerp_cam_main.i = 0;
			lerp_cam_main.isLerp = true;
			Panals [0].SetActive (false);
			Panals [1].SetActive (true);
			Debug.Log ("选车");
			Constant.instance.changeState (5);
		}
		if (btnName == "Back") {
			lerp_cam_main.i = 0;
			lerp_cam_main.isLerp = true;
			foreach (GameObject panal in Panals) {
				panal.SetActive (false);
			}
			Panals [0].SetActive (true);
			isCamRotating = true;
			Debug.Log ("返回 1");
			Constant.instance.changeState (1);
		}	// Main Menu panal back button

		if (btnName == "Backfromlevels") {
			foreach (GameObject panal in Panals) {
				panal.SetActive (false);
			}
			Panals [1].SetActive (true);
			Debug.Log ("返回 2");
			Constant.instance.changeState (5);
		}	// Levels back panal button

		if (btnName == "Setting") {
			foreach (GameObject panal in Panals) {
				panal.SetActive (false);
			}
			Panals [5].SetActive (true);
			Debug.Log ("设置");
			Constant.instance.changeState (6);
		}
		if (btnName == "cross") {
			Panals [6].SetActive (false);
		}

		if (btnName == "soundOff") {			// Sound on/off button setting
			// Sound value 1 means muted here: the button shows soundOff when the value is 1.
			if (PlayerPrefs.GetInt ("sound") == 1) {
				EventSystem.current.currentSelectedGameObject.GetComponent<Button>().image.sprite = soundOn;
				PlayerPrefs.SetInt ("sound", 0);
			} else if (PlayerPrefs.GetInt ("sound") == 0) {
				EventSystem.current.currentSelectedGameObject.GetComponent<Button>().image.sprite = soundOff;
				PlayerPrefs.SetInt ("sound", 1);
			}
		}
		if (btnName == "musicOff") {			// Music on/off button setting
			// Music value 1 means stopped; toggling to 0 starts the "Music" source again.
			if (PlayerPrefs.GetInt ("music") == 1) {
				EventSystem.current.currentSelectedGameObject.GetComponent<Button>().image.sprite = musicOn;
				PlayerPrefs.SetInt ("music", 0);
				GameObject.Find ("Music").GetComponent<AudioSource> ().Play ();
			} else if (PlayerPrefs.GetInt ("music") == 0) {
				EventSystem.current.currentSelectedGameObject.GetComponent<Button>().image.sprite = musicOff;
				PlayerPrefs.SetInt ("music", 1);
				GameObject.Find ("Music").GetComponent<AudioSource> ().Stop ();
			}
		}
		if (btnName == "lvl") {				// Setting on levels panal
			foreach (GameObject panal in Panals) {
				panal.SetActive (false);
			}
			Panals [2].SetActive (true);		
			// The bike index being shown by the camera lerp is saved as the chosen one.
			PlayerPrefs.SetInt ("horse", lerp_cam_main.i);	// Saving the player choosen horse   
			print (PlayerPrefs.GetInt ("horse") + " " + PlayerPrefs.GetInt ("horse0") + " " + PlayerPrefs.GetInt ("horse1") + " " + PlayerPrefs.GetInt ("horse2")); 
			Debug.Log ("选关");
			Constant.instance.changeState (7);
		}

		if (btnName == "nec") {				// Network problem close button
			EventSystem.current.currentSelectedGameObject.SetActive(false);
		}

		if (btnName == "me") {
			Panals [5].SetActive (true);
		}
		if (btnName == "Reward") {
			isReward = true;
		}

	}
	/// <summary>
	/// currentlvl is static, so Patrol and Timer_Script in the next scene read the chosen level
	/// from here.
	/// </summary>
	public void lvlSelection(int i){				// Settings of the levels to play
		currentlvl = i;
		Panals [3].SetActive (true);
		Invoke ("loadscene", 1.5f);
	}

	void loadscene()
	{
		// Loads the scene right after this one in the build order, so the level scene must follow
		// the menu.
		Application.LoadLevel(Application.loadedLevel + 1);		// Method is used for loading level
	}

	public void soundSwitch()		// Sound Controls
	{
		// The global audio pause follows the saved flag, so the sound and the icon stay in step.
		AudioListener.pause = PlayerPrefs.GetInt ("sound") == 0;
		if (PlayerPrefs.GetInt ("sound") == 0) {
			btnSound.image.sprite = soundOff;
			PlayerPrefs.SetInt ("sound", 1);
		} else {
			btnSound.image.sprite = soundOn;
			PlayerPrefs.SetInt ("sound", 0);
		}
	}

	public void Quit () {
		Constant.instance.exit ();
	}

	public void No() {
		foreach (GameObject panal in Panals) {
			panal.SetActive (false);
		}
		Panals [0].SetActive (true);
	}

	public void yes() {					// Exit Yes button
	}

	public void rateUs() {				// Rate us button
	}

	public void more() {				// More button
	}

	public void share() {				// Share button
	}

	public void Reward() {				// Reward Button
	}

	public void Network() {				// Network problem button
		Panals [7].SetActive (false);
	}

	public void NetworkPnl () {			// Network problem panal
		Panals [7].SetActive (true);
	}

	public void removeadsfn() {
		print ("remove adsss");
	}
	public void unlockalllevelsfn() {
	}
}
