/*
 * Counts down a per-level time limit chosen in Start from MainMenu.currentlvl, drawing it as
 * minutes and seconds and failing the level through UIManager when it runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer_Script : MonoBehaviour {

	public Text countdowntext,timer;
	private int secondsLeft;
	private float Count;
	private float Zero;
	public static bool islvlfail;

	// Use this for initialization
	void Start () {
		islvlfail = false;
		Zero = 0.0f;
		// Levels outside 1 to 12 leave Count at 0, so the first Update reports failure.
		if (MainMenu.currentlvl == 1) {
			Count = 100.0f;
		} else if (MainMenu.currentlvl == 2) {
				Count = 110.0f;
		} else if (MainMenu.currentlvl == 3) {
				Count = 110.0f;
		} else if (MainMenu.currentlvl == 4) {
			Count = 115.0f;
		} else if (MainMenu.currentlvl == 5) {
			Count = 250.0f;
		} else if (MainMenu.currentlvl == 6) {
			Count = 160.0f;
		} else if (MainMenu.currentlvl == 7) {
			Count = 275.0f;
		} else if (MainMenu.currentlvl == 8) {
			Count = 275.0f;
		} else if (MainMenu.currentlvl == 9) {
			Count = 290.0f;
		} else if (MainMenu.currentlvl == 10) {
			Count = 320.0f;
		} else if (MainMenu.currentlvl == 11) {
			Count = 250.0f;
		} else if (MainMenu.currentlvl == 12) {
			Count = 220.0f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		TimerStart ();
	}

	public void TimerStart()
	{
		Count -= Time.deltaTime;
		secondsLeft = (int)Count;
		// Count is truncated to whole seconds; 100 gives 1:40 and 65.7 gives 1:05.
		timer.text = string.Format("{0}:{1:00}", secondsLeft / 60, secondsLeft % 60);
		// Below six seconds the large countdown shows 5 down to 1, then hides once it reaches 0.
		if (secondsLeft < 6) {
			countdowntext.gameObject.SetActive (true);
			countdowntext.text = ((int)Count).ToString();
		}
		if (secondsLeft <= 0) {
			countdowntext.gameObject.SetActive (false);           
			timer.text = Zero.ToString();
			UIManager.Instance.levelFail ();
		}
	} 



}
