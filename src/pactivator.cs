/*
 * Turns particlesef on 0.5 seconds after Start, which runs only once per component.
 */
using UnityEngine;

public class pactivator : MonoBehaviour {

	public GameObject particlesef;

	void OnEnable () {
		
       
	}
	void Start()
	{
		Invoke("activateit", 0.5f);

	}
	
	void activateit () {
		particlesef.SetActive (true);
	
	}
}
