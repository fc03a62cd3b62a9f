using UnityEngine;
using UnityEngine.AI;
public class TestTarget : MonoBehaviour
{
	public GameObject Target;
	void Start()
	{
		// Get the agent component
		GetComponent<NavMeshAgent>().destination = Target.transform.position;
	}
	
	// Update is called once per frame
	void Update()
	{
		// The destination is reset every frame so the agent follows a moving target.
		GetComponent<NavMeshAgent>().destination = Target.transform.position;
	}
}
