/*
 * Drains the fuel slider each frame at a rate chosen by MainMenu.currentlvl and recolours its fill
 * image by band, showing a low-fuel text and beep below 26 and failing the level through UIManager
 * at the end. CollisionManager refills the slider to 100 on an oxygen pickup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Patrol : MonoBehaviour {

	public Slider patrol;
	public Text fuellow;
	public AudioSource oxygenlowbeep;
	public static Patrol instance;

	

	// Use this for initialization
	void Start () {
		instance = this; 

	}
	
	// Update is called once per frame
	void Update () {

		// Levels 1 to 6 lose 1.3 units a second and levels 7 to 12 lose 1.4; level 0 and levels
		// above 12 do not drain.
		if (MainMenu.currentlvl > 0 && MainMenu.currentlvl < 4) {
			patrol.value -= Time.deltaTime * 1.3f;
		}

		if (MainMenu.currentlvl > 3 && MainMenu.currentlvl < 7) {
			patrol.value -= Time.deltaTime * 1.3f;
		}

		if (MainMenu.currentlvl > 6 && MainMenu.currentlvl < 10) {
			patrol.value -= Time.deltaTime * 1.4f;
		}
		if (MainMenu.currentlvl > 9 && MainMenu.currentlvl < 13) {
			patrol.value -= Time.deltaTime * 1.4f;
		}

		if (patrol.value < 101 && patrol.value > 65) {
			patrol.transform.GetChild (1).GetChild (0).GetComponent<Image> ().color = new Color32 (0, 255, 33, 255);
			fuellow.gameObject.SetActive (false);
			oxygenlowbeep.gameObject.SetActive (false);
		} else if (patrol.value < 66 && patrol.value > 40) {
			patrol.transform.GetChild (1).GetChild (0).GetComponent<Image> ().color = new Color32 (37,180,44, 255);
		} else if (patrol.value < 41 && patrol.value > 25) {
			patrol.transform.GetChild (1).GetChild (0).GetComponent<Image> ().color = new Color32 (184,203,6, 255);
		} else if (patrol.value < 26 && patrol.value > 0) {
			patrol.transform.GetChild (1).GetChild (0).GetComponent<Image> ().color = new Color32 (236,40,40, 255);
			fuellow.gameObject.SetActive (true);
			oxygenlowbeep.gameObject.SetActive (true);
		} else if (patrol.value <= 2) {
			UIManager.Instance.levelFail ();
			fuellow.gameObject.SetActive (false);
			oxygenlowbeep.gameObject.SetActive (false);
		}
	
	}
}
