/*
 * Runs at startup to force the Health scene first, then from that scene sets the language
 * preference and moves on to MainMenu, after a 3 second notice except on the none, overseas and
 * hwedu channels, where it loads at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Health : MonoBehaviour
{
	public GameObject health;
	void Start(){
		if (Constant.instance.getChannel () == "none" || Constant.instance.getChannel () == "overseas" || Constant.instance.getChannel () == "hwedu") {
			health.active = false;
			DownHealth ();
		} else {
			health.active = true;
			Invoke ("DownHealth", 3.0f);
		} 
		if (Constant.instance.getChannel () == "overseas") {
			PlayerPrefs.SetString ("lang", "en");
		} else {
			PlayerPrefs.SetString ("lang", "zh");
		}
	} 
	void DownHealth(){
		SceneManager.LoadScene ("MainMenu");
	}
	void Update(){
	}
	
	[RuntimeInitializeOnLoadMethod]
	static void Initialize ()
	{
		string sceneToLoad = "Health";
		if (SceneManager.GetActiveScene ().name.Equals (sceneToLoad)) {
			return;
		}
		SceneManager.LoadScene(sceneToLoad);
	}
}
