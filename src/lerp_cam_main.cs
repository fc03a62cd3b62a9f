using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Menu camera: while isLerp is set it moves toward the view point of bike i, and clears isLerp
/// when it gets there.
/// </summary>
public class lerp_cam_main : MonoBehaviour {
	public static int i;
	public static bool isLerp;
	public List<Transform> points;		// One view point for each bike
	public float speed = 10f;

	void Update () {
		if (isLerp) {
			transform.position = Vector3.MoveTowards (transform.position, points [i].position, speed * Time.deltaTime);
			if (Vector3.Distance (transform.position, points [i].position) < 0.01f) {
				isLerp = false;
			}
		}
	}
}
