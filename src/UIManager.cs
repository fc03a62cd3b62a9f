/*
 * Runs the in-level UI. Awake turns on the child of the "Levels" object that matches
 * MainMenu.currentlvl and applies the saved horse choice, and Start sets the static Instance.
 * Gameplay code then calls levelComplete, levelFail, Pause and Resume. These switch the Panals
 * entries and the HUD, change Time.timeScale, add levelScore to the saved "score" and step
 * per-event ad counters. The reward buttons go through Constant.instance.rewardEvent: a click
 * handler replaces every listener with one callback and then opens a video, so getDouble or
 * getCoin_Game runs only when that event is invoked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
public class UIManager : MonoBehaviour
{

	public List<GameObject> Panals;
	// 0 = Pause, 1 = LvlComplete, 2 = LvlFail

	public GameObject HUD;
	public GameObject GallopSoundFx;
	public GameObject pnl_fst;
	public GameObject pnl_count;

	public static UIManager Instance;

	public static bool isNext;
	public GameObject txtTure;
	public List<Texture> PlayerTextures;
	public int totalJumps;
	public List<Text> lvlCompleteText;

	public GameObject Player1;
	public GameObject Player2;

	public static int levelScore;
    public Text diamondstext;

    public bool bReward;

    public GameObject doubleBtn;
    public GameObject freeCoin;

    // Use this for initialization
    void Awake ()
	{
		print (MainMenu.currentlvl);
		Time.timeScale = 1;

		// Level numbers start at 1, so level 1 turns on child 0; currentlvl must lie between 1 and
		// the child count.
		GameObject.FindGameObjectWithTag ("Levels")
			.transform.GetChild (MainMenu.currentlvl - 1).gameObject.SetActive (true);

		// A texture is applied only for the index that equals the saved "horse" and whose
		// "horse"+i flag is 1. For example, horse = 2 with horse2 = 1 applies PlayerTextures[2].
		for (int i = 0; i < 5; i++) 
		{
			if (PlayerPrefs.GetInt ("horse") == i && PlayerPrefs.GetInt ("horse" + i) == 1) 
			{
				txtTure.GetComponent<Renderer> ().material.mainTexture = PlayerTextures [i];

				// When the saved horse is 3, Player2 replaces Player1 and the camera follows
				// Player2's transform.
				if (PlayerPrefs.GetInt ("horse") == 3 && PlayerPrefs.GetInt ("horse" + i) == 1) 
				{
					Player1.SetActive (false);
					Player2.SetActive (true);
					GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<BikeCamera> ().target = Player2.transform;
				}
			}
		}
        Debug.Log("开始游戏");
        Constant.instance.changeState(2);
        // bReward is read here, before Start runs, so opendoubleBtn and the end-of-level handlers
        // all see the same value.
        bReward = Constant.instance.getReward();
	}

	void Start()
	{
		levelScore = 0;

		if (PlayerPrefs.GetInt ("Removeads") == 0) 
		{
		}

		GallopSoundFx = GameObject.Find ("GallopSoundFx");

		isNext = false;
		totalJumps = 0;

		// Until this line runs, Instance keeps whatever it held before: null on the first load, or
		// the previous scene's object.
		Instance = this;
        // A saved "sound" of 1 pauses all audio; any other value, including a missing key (read as
        // 0), unpauses it.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }
        opendoubleBtn();
    }

	/// <summary>
	/// Picks the action from the button's name string; only "FrstBtn" does any work, swapping the
	/// first panel for the countdown panel.
	/// </summary>
	public void OnButtonClick(string btnName)
	{
		switch (btnName) 
		{
		case "FrstBtn":
			GameObject.FindGameObjectWithTag ("fst").SetActive (false);

			pnl_fst.SetActive (false);
			pnl_count.SetActive (true);
			break;

		case "Pause":
			break;

		case "Resume":
			break;

		case "Next":
			break;

		default:
			print("Button Name Did't Matched");
			break;
		}
	}

	public void GetStarted()
	{
		foreach (GameObject ai in GameObject.FindGameObjectsWithTag ("AI")) 
		{

		}
	}

    void Update()
	{
        // levelScore is static and can be changed from anywhere, so the text is rewritten every
        // frame.
        diamondstext.text = levelScore.ToString();

    }


	public void tapIns()
	{
		// Hides whichever UI object the event system has selected, normally the button that was
		// just pressed.
		EventSystem.current.currentSelectedGameObject.SetActive (false);
	}


	public void levelComplete()
	{
		// The guard stops a second completion, or a completion after the fail panel has shown,
		// from adding the score again. Levels 1 to 12 all add levelScore the same way; any other
		// level adds nothing and leaves the text unchanged.
		if (!Panals[2].activeSelf && !Panals[1].activeSelf)
		{
			if (MainMenu.currentlvl > 0 && MainMenu.currentlvl < 4)
			{
				PlayerPrefs.SetInt ("score", PlayerPrefs.GetInt ("score") + levelScore);
				lvlCompleteText [0].text = levelScore.ToString ();
			}

			if (MainMenu.currentlvl > 3 && MainMenu.currentlvl < 7)
			{
				PlayerPrefs.SetInt ("score", PlayerPrefs.GetInt ("score") + levelScore);
				lvlCompleteText [0].text = levelScore.ToString ();
			}

			if (MainMenu.currentlvl > 6 && MainMenu.currentlvl < 8)
			{
				PlayerPrefs.SetInt ("score", PlayerPrefs.GetInt ("score") + levelScore);
				lvlCompleteText [0].text = levelScore.ToString ();
			}

			if (MainMenu.currentlvl > 7 && MainMenu.currentlvl < 13)
			{
				PlayerPrefs.SetInt ("score", PlayerPrefs.GetInt ("score") + levelScore);
				lvlCompleteText [0].text = levelScore.ToString ();
			}

			HUD.SetActive (false);
			Panals [1].SetActive (true);
			// "lvl" keeps the highest level completed. With lvl = 5, finishing level 3 leaves it
			// at 5.
			if (PlayerPrefs.GetInt ("lvl") <= MainMenu.currentlvl)
			{
				PlayerPrefs.SetInt ("lvl", MainMenu.currentlvl);
			}

			if (PlayerPrefs.GetInt ("Removeads") == 0) 
			{
				// The counter rises on each completion; at 2 it logs and goes back to 0, so the
				// log fires on every second completion.
				PlayerPrefs.SetInt ("CompleteAdsShow", PlayerPrefs.GetInt ("CompleteAdsShow") + 1);
				if (PlayerPrefs.GetInt ("CompleteAdsShow") == 2) 
				{
					print ("show video ads");
					PlayerPrefs.SetInt ("CompleteAdsShow", 0);
				} 
				else 
				{

				}
			}
		}
		// These last lines sit outside the guard, so they run on every call.
		Time.timeScale = 0.0001f;
        if (bReward == true)
        {
            freeCoin.SetActive(true);
        }

        Constant.instance.changeState(3);
    }
	public void levelFail()
	{
		// Uses the same guard as levelComplete, so the fail panel never opens over the complete
		// panel or opens twice.
		if (!Panals[1].activeSelf && !Panals[2].activeSelf)
		{
			HUD.SetActive (false);
			Time.timeScale = 0.0001f;
			Panals [2].SetActive (true);

			if (PlayerPrefs.GetInt ("Removeads") == 0) 
			{
				PlayerPrefs.SetInt ("FailAdsShow", PlayerPrefs.GetInt ("FailAdsShow") + 1);
				if (PlayerPrefs.GetInt ("FailAdsShow") == 2) 
				{
					print ("show video ads");
					PlayerPrefs.SetInt ("FailAdsShow", 0);
				} 
				else 
				{

				}
			}

			if (bReward == true)
			{
				freeCoin.SetActive(true);
			}
			Constant.instance.changeState(3);
		}
    }

	public void Pause()
	{
		Panals [0].SetActive (true);
		HUD.SetActive (false);
		// A timeScale of 0 halts time-scaled updates and Invoke timers until Resume sets it back
		// to 1.
		Time.timeScale = 0;

		if (PlayerPrefs.GetInt ("Removeads") == 0) 
		{
			PlayerPrefs.SetInt ("pauseAdsShow", PlayerPrefs.GetInt ("pauseAdsShow") + 1);
			if (PlayerPrefs.GetInt ("pauseAdsShow") == 2) 
			{
				print ("show video ads");
				PlayerPrefs.SetInt ("pauseAdsShow", 0);
			} 
			else 
			{

			}
		}
        Debug.Log("暂停");
        Constant.instance.changeState(8);
    }
    public void Resume()
    {
        

        // Reverses the panel, HUD and time changes that Pause made.
        Panals [0].SetActive (false);
		HUD.SetActive (true);
		Time.timeScale = 1;

		if (PlayerPrefs.GetInt ("Removeads") == 0) 
		{
		}
    }

	public void Restart()
	{
		// Reloading the scene runs Awake and Start again, which zeroes levelScore and totalJumps.
		Application.LoadLevel(Application.loadedLevel);    //Restart

		if (PlayerPrefs.GetInt ("Removeads") == 0) 
		{
		}
    }

	public void Home()
	{
		SceneManager.LoadScene ("MainMenu");
    }
	public void cHome()
	{
		SceneManager.LoadScene ("MainMenu"); 
    }

	public void Next()
	{
		// isNext is static, so its value outlives the scene change; Start sets it back to false on
		// the next level load.
		isNext = true;
		SceneManager.LoadScene ("MainMenu");
    }
	public void rateUs()
	{
    }
	public void JumpText()
	{
		// Only runs while isJump is true and none of the three jumpsText children is showing, so
		// only one message shows at a time.
		if (CollisionManager.Instance.isJump && !GameObject.Find ("jumpsText").transform.GetChild(0).gameObject.activeSelf && !GameObject.Find ("jumpsText").transform.GetChild(1).gameObject.activeSelf && !GameObject.Find ("jumpsText").transform.GetChild(2).gameObject.activeSelf) 
		{
			// The integer Range excludes its top value, giving 0, 1 or 2. Child 0 adds 3 jumps,
			// child 1 adds 2 and child 2 adds 1.
			int rndJmp = UnityEngine.Random.Range (0, 3);
			GameObject.Find ("jumpsText").transform.GetChild (rndJmp).gameObject.SetActive (true);

			if (rndJmp == 0) 
			{
				totalJumps += 3;
			} 
			else if (rndJmp == 1) 
			{
				totalJumps += 2;
			} 
			else 
			{
				totalJumps += 1;
			}

			// Invoke uses scaled time, so the messages stay up longer while the game is slowed.
			Invoke ("RestJumps", 1.0f);
		}
	}

	public void RestJumps()
	{
		for (int i = 0; i < 3; i++)
		{
			GameObject.Find ("jumpsText").transform.GetChild (i).gameObject.SetActive (false);
		}
	}


    public void opendoubleBtn()
    {
        if (bReward == true)
        {
            doubleBtn.SetActive(true);
        }
        else
        {
            doubleBtn.SetActive(false);
        }
    }
    public void clickGetDouble()
    {
        // Clearing the listeners first keeps an earlier callback, such as getCoin_Game, from
        // firing for this video.
        Constant.instance.rewardEvent.RemoveAllListeners();
        Constant.instance.rewardEvent.AddListener(() => { getDouble(); });
        Constant.instance.openVideo(2);
    }

    public void getDouble()
    {
        doubleBtn.SetActive(false);
        // The score already got levelScore at completion, so this adds it a second time. For
        // example, with levelScore = 50 the score gains 100 in total and the text shows 100.
        PlayerPrefs.SetInt("score", (PlayerPrefs.GetInt("score") + levelScore) );
        levelScore *= 2;
        lvlCompleteText[0].text = levelScore.ToString();
    }

    public void closeFreeCoin()
    {
        freeCoin.SetActive(false);
    }
    public void clickGetCoin()
    {
        Constant.instance.rewardEvent.RemoveAllListeners();
        Constant.instance.rewardEvent.AddListener(() => { getCoin_Game(); });
        Constant.instance.openVideo(3);
    }

    public void getCoin_Game()
    {
        // Adds a fixed 200 to the saved score and leaves levelScore and its text unchanged.
        PlayerPrefs.SetInt("score", (PlayerPrefs.GetInt("score") + 200));
        freeCoin.SetActive(false);
    }
}
