/*
 * Switches the bike AudioSource on or off each frame from BikeCamera.bikespeedf, and holds it off
 * once the complete or fail panel is open.
 */
using UnityEngine;

public class bicyclesoundcontroller : MonoBehaviour {

	public GameObject audiosourcebi;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if (!UIManager.Instance.Panals[1].activeSelf && !UIManager.Instance.Panals[2].activeSelf)
		{
			// Speeds between 0 and 1 match neither check, so the source keeps its last state; for
			// example, 0.5 after 2 leaves it on.
			if (BikeCamera.bikespeedf <= 0 ) 
			{
				audiosourcebi.GetComponent<AudioSource> ().enabled=false;

			}
			
			else if( BikeCamera.bikespeedf >=1)
			{
				audiosourcebi.GetComponent<AudioSource> ().enabled=true;

			}
		}

		if (UIManager.Instance.Panals[1].activeSelf || UIManager.Instance.Panals[2].activeSelf) 
		{
			audiosourcebi.GetComponent<AudioSource> ().enabled = false;
		}
	}

}
