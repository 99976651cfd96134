/*
 * Spins the transform around one of its local axes at a steady rate until
 * GameManager.instance.gameOverFlag becomes true. The inspector flags choose the axis and the
 * direction. Start turns the direction into a signed angle, and Update applies that angle scaled
 * by frame time.
 */
using UnityEngine;

public class AxisRotationScript : MonoBehaviour {

	[Space]
	[Header("Select Your Direction.")]
	public bool clockWiseDirection;
	public bool antiClockWiseDirection;
	[Space]
	[Header("Select Which Axis You Want to Rotate.")]
	public bool rotateInX;
	public bool rotateInY;
	public bool rotateInZ;
	private float clockWiseRotation;
	private float antiClockWiseRotation;
	public float rotateSpeed = 3.0f;
	public float rotateAngle = 90f;

	/// <summary>
	/// The signed angle is stored once here, so changing rotateAngle or the direction flags at
	/// runtime has no effect on the angle used.
	/// </summary>
	void Start () {
		if(clockWiseDirection){
			clockWiseRotation = rotateAngle;
		}
		if(antiClockWiseDirection){
			antiClockWiseRotation = -rotateAngle;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Each branch fires only when exactly one axis flag and exactly one direction flag are
		// set. Any other combination, such as both directions or two axes, rotates nothing. The
		// degrees per frame are angle × deltaTime × rotateSpeed; with the defaults that is 90 × 3
		// = 270 degrees per second.
		if(rotateInX && !rotateInY && !rotateInZ && clockWiseDirection && ! antiClockWiseDirection && !GameManager.instance.gameOverFlag ){
			transform.Rotate((clockWiseRotation * Time.deltaTime * rotateSpeed), 0, 0);
		}
		if(rotateInX && !rotateInY && !rotateInZ && antiClockWiseDirection && ! clockWiseDirection && !GameManager.instance.gameOverFlag){
			transform.Rotate((antiClockWiseRotation * Time.deltaTime * rotateSpeed), 0, 0);
		}
		if(!rotateInX && rotateInY && !rotateInZ && clockWiseDirection && ! antiClockWiseDirection && !GameManager.instance.gameOverFlag){
			transform.Rotate(0, (clockWiseRotation * Time.deltaTime * rotateSpeed), 0);
		}
		if(!rotateInX && rotateInY && !rotateInZ && antiClockWiseDirection && ! clockWiseDirection && !GameManager.instance.gameOverFlag ){
			transform.Rotate(0, (antiClockWiseRotation * Time.deltaTime * rotateSpeed), 0);
		}
		if(!rotateInX && !rotateInY && rotateInZ && clockWiseDirection && ! antiClockWiseDirection && !GameManager.instance.gameOverFlag){
			transform.Rotate(0, 0, (clockWiseRotation * Time.deltaTime*rotateSpeed));
		}
		if(!rotateInX && !rotateInY && rotateInZ && antiClockWiseDirection && ! clockWiseDirection && !GameManager.instance.gameOverFlag){
			transform.Rotate(0, 0, (antiClockWiseRotation * Time.deltaTime*rotateSpeed));
		}
	}
}
