/*
 * Spins rotatingCube about x at 90 degrees per second and cannonHandle about y at 90 × rotateSpeed
 * (180 by default), positive for rotateLeft and negative for rotateRight. With both set the turns
 * cancel, and since the angles are fixed in Start, a flag enabled later turns nothing.
 */
using UnityEngine;

public class RotatingCannons : MonoBehaviour 
{
	public Transform rotatingCube;
	public Transform cannonHandle;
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
			rotatingCube.transform.Rotate(rotateAngleLeft * Time.deltaTime, 0, 0);
			cannonHandle.transform.Rotate(0, rotateAngleLeft * rotateSpeed * Time.deltaTime, 0);
		}
		
		if(rotateRight)
		{
			rotatingCube.transform.Rotate(rotateAngleRight * Time.deltaTime, 0, 0);
			cannonHandle.transform.Rotate(0, rotateAngleRight * rotateSpeed * Time.deltaTime, 0);
		}
	}
}
