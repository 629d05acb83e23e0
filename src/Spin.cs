/*
 * Rotates the object every frame by speed about each enabled axis, adding 0.1 on Y.
 */
using UnityEngine;

public class Spin : MonoBehaviour 
{
	public bool spinY = false;
	public bool spinX = false;
	public bool spinZ = true;
	public float speed = 1.0f;

	void Update () 
	{
		transform.Rotate(new Vector3(spinX ? speed : 0, spinY ? speed + 0.1f : 0, spinZ ? speed : 0));
	}
}
