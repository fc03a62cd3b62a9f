/*
 * Counts down from 4 on its Text, then hides itself and turns on the HUD, Timer_Script and Patrol.
 */
using UnityEngine;
using UnityEngine.UI;

public class startText : MonoBehaviour {

	float Count;
	Text txt;
	public GameObject HUD;
	public GameObject timerobj;
	public GameObject Scriptsobj;
	

	// Use this for initialization
	void Start () {
		Count = 4;
		txt = GetComponent<Text>();
	}

    // Update is called once per frame
    void Update () {

		Count -= 1 * Time.deltaTime;

		// Casting to int truncates, so the text shows 3, 2 and 1. The fixed word then shows while
		// Count falls from 1 to -1.
		if(Count > 1)
        {
			txt.text = ((int)Count).ToString();
        }

        else if((int)Count <= 1&&(int)Count >-1) 
        {
			txt.text = "开始";

		}

        else if((int)Count == -1)
        {
            // Count between -2 and -1 ends the countdown; deactivating the object stops Update, so
            // this branch runs once.
            gameObject.SetActive(false);
            HUD.SetActive(true);
            timerobj.GetComponent<Timer_Script>().enabled = true;
            Scriptsobj.GetComponent<Patrol>().enabled = true;
        }
	}
}
