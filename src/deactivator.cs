/*
 * Hides its own GameObject 2.3 seconds of scaled time after every enable.
 */
using UnityEngine;

public class deactivator : MonoBehaviour {
	
	void OnEnable() {
		Invoke("deactivateit", 2.3f);
	}

	// Use this for initialization
	void Start () {
		
	}

	void deactivateit() {
	
		gameObject.SetActive (false);
	}
}
