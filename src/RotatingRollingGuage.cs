/*
 * Spins this object about x at 90 × rotateSpeed degrees per second (180 by default), forward for
 * rotateLeft and backward for rotateRight; angles are fixed in Start.
 */
using UnityEngine;

public class RotatingRollingGuage : MonoBehaviour 
{
	public bool rotateLeft;
	public bool rotateRight;
	private float rotateAngleLeft;
	private float rotateAngleRight;
	public float rotateSpeed = 2f;
	
	void Start () 
	{
		if(rotateLeft)
		{
			rotateAngleLeft = 90f;
		}
		if(rotateRight)
		{
			rotateAngleRight = -90f;
		}
	}
	
	void Update () 
	{
		if(rotateLeft)
		{
			transform.Rotate(rotateAngleLeft * rotateSpeed * Time.deltaTime, 0, 0);
		}
		
		if(rotateRight)
		{
			transform.Rotate(rotateAngleRight * rotateSpeed * Time.deltaTime, 0, 0);
		}
	}
}
