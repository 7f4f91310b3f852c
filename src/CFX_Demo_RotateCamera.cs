/*
 * Orbits the object around rotationCenter, about the world up axis, at speed degrees per second
 * while the static rotating flag is on.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour
{
	// Static variables
	public static bool rotating = true;
	
	// Settable in the inspector
	public Transform rotationCenter;
	public float speed = 30;
	
	void Update ()
	{
		if (rotating)
		{
			transform.RotateAround (rotationCenter.position, Vector3.up, speed * Time.deltaTime);
		}
	}
}
