/*
 * Spins cannonHandle about x at 90 × rotateSpeed degrees per second, positive for rotateLeft and
 * negative for rotateRight; with both set they cancel, and the angles are fixed in Start.
 */
using UnityEngine;

public class RotatingHammer : MonoBehaviour 
{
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
			cannonHandle.transform.Rotate(rotateAngleLeft * rotateSpeed * Time.deltaTime, 0, 0);
		}
		
		if(rotateRight)
		{
			cannonHandle.transform.Rotate(rotateAngleRight * rotateSpeed * Time.deltaTime, 0, 0);
		}
	}
}
