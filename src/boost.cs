using UnityEngine;


public class boost : MonoBehaviour {

	public float thrust ;

	public Rigidbody rb;
	// Use this for initialization
	void Start () {


		thrust = 200;

		rb = GetComponent<Rigidbody> ();


	}
	
	// FixedUpdate is called once per physics step, so the push does not depend on frame rate
	void FixedUpdate () {
		rb.AddForce (Vector3.forward * thrust);  

	}
}
