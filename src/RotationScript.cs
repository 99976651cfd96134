/*
 * Spins the object about y at 90 × rotateSpeed degrees per second (270 by default), with the sign
 * set by the direction flag; with both or neither flag set it stays still.
 */
using UnityEngine;

public class RotationScript : MonoBehaviour 
{
	public bool clockWiseDirection;				
	public bool antiClockWiseDirection;
	private float clockWiseRotation;
	private float antiClockWiseRotation;
	public float rotateSpeed = 3f;

	void Start () 
	{
		if(clockWiseDirection)
		{
			clockWiseRotation = 90f;
		}
		if(antiClockWiseDirection)
		{
			antiClockWiseRotation = -90f;
		}
	}
	
	void Update () 
	{
		if(clockWiseDirection && !antiClockWiseDirection)
		{
			transform.Rotate(0, clockWiseRotation * Time.deltaTime * rotateSpeed, 0);
		}
		if(antiClockWiseDirection && !clockWiseDirection)
		{
			transform.Rotate(0, antiClockWiseRotation * Time.deltaTime * rotateSpeed, 0);
		}
	}
}
