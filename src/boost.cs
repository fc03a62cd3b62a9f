using UnityEngine;


public class boost : MonoBehaviour {

	public float thrust ;

	public Rigidbody rb;
	// Use this for initialization
	void Start () {


		thrust = 200;

		rb = GetComponent<Rigidbody> ();


	}
	
	// Update is called once per frame
	void Update () {
		// The force is added once per rendered frame, so the total push depends on frame rate.
		rb.AddForce (Vector3.forward * 200f);  

	}
}
