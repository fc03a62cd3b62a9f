// Stand-ins for the bike physics kit: its controller and follow camera need the engine's physics
// and renderer, so only the values that the game's scripts read and write are here.
using UnityEngine;

public class BikeControl : MonoBehaviour
{
	public BikeSetting bikeSetting = new BikeSetting ();
	// Set by the physics, here by the host program.
	public float speed;
	public int currentGear;

	public class BikeSetting
	{
		public float bikePower, LimitForwardSpeed, shiftPower, shiftUpRPM, shiftDownRPM, stiffness;
	}
}

public class BikeCamera : MonoBehaviour
{
	public static float bikespeedf;
	public Transform target;

	// The camera's pull-back at the finish is only seen on screen.
	public void BikeAccelBack (int direction)
	{
	}

	void Update ()
	{
		bikespeedf = target.GetComponent<BikeControl> ().speed;
	}
}

// Stand-in for the grid path kit: Scripts.cs only names its square type.
public class GridGenerator
{
	public class GridSquare { }
}
