/*
 * Serves as a trigger volume that, when an object tagged Player enters, sets droppingCube moving
 * in a way chosen by this object's own tag. For Hurdles it starts an iTween move and blocks
 * repeats until resetFlag clears triggered 3 seconds later. The cannon and hammer tags enable a
 * component on droppingCube. The cylinder and gauge tags run coroutines that lerp its x. With
 * cylinderMotion set, two coroutines hand off to each other so the object swings between
 * xRangeLeft and xRangeRight without end.
 */
using UnityEngine;

using System.Collections;



public class MoveCubeTrigger : MonoBehaviour {



	
    public Transform droppingCube;

	public float heightToDropFrom = 5.0f;
	
	/// <summary>
	/// A value of -999 for these three fields keeps droppingCube's current world coordinate on that
	/// axis.
	/// </summary>
	public float xRange = -999.0f;

	public float yRange = -999.0f;

	public float zRange = -999.0f;

	public float fallingTime = 1.0f;
	
	Vector3 oldPosition;

	bool didMoved = false;

	public bool newArrangement;

	public iTween.EaseType effectType;

	public bool usePingPong;

	public bool cylinderMotion;

	[Header("For Motion Cylinders")]
	public float cylinderEndTime = 0.5f;

	public float motionSpeed = 2f;
	
	public float xRangeLeft = 8.5f;

	public float xRangeRight = -8.5f;

	[Header("For Motion Cannons")]
	public bool cannonMotion;

    bool triggered = false;
	RotatingCannonsCoroutine droppingCubeRCC;

	// Use this for initialization
	void Start () {

		// Saved in local space; resetOnCrash puts the cube back here.
		oldPosition = droppingCube.localPosition;

		triggered = false;

		droppingCubeRCC = droppingCube.GetComponent<RotatingCannonsCoroutine>();

	}

	void OnTriggerEnter(Collider other)
	{

		if (other.tag == "Player" && this.gameObject.tag == "Hurdles") {



			if (triggered)
				return;



			triggered = true;

			float targetX = droppingCube.position.x;
			
			float targetY = droppingCube.position.y;

			float targetZ = droppingCube.position.z;
			
			// For example, xRange -999 and yRange 2 give a target of the cube's current x, 2 and
			// its current z.
			if (xRange != -999.0f) {
				
				targetX = xRange;
				
			}

			if (yRange != -999.0f) {
				
				targetY = yRange;
				
			}
				
			if (zRange != -999.0f) {
				
				targetZ = zRange;
				
			}
				
			// This path moves only local y to yRange, keeping local x and z; with usePingPong the
			// move loops back and forth.
			if (newArrangement) {


				if (usePingPong) {

					iTween.MoveTo(droppingCube.gameObject, iTween.Hash("position", new Vector3(droppingCube.localPosition.x, yRange, droppingCube.localPosition.z),
					                                                   "easeType", effectType, "time", fallingTime, "isLocal", true, "loopType", iTween.LoopType.pingPong));
				} 
					else {

					
					iTween.MoveTo(droppingCube.gameObject, iTween.Hash("position", new Vector3(droppingCube.localPosition.x, yRange, droppingCube.localPosition.z),
					                                                   "easeType", effectType, "time", fallingTime, "isLocal", true));
				
				}

			} else {
				
				// Moves to the world-space target built above.
				iTween.MoveTo (droppingCube.gameObject, iTween.Hash("x", targetX, "y", targetY, "z", targetZ, "time", fallingTime));
				
			}

			didMoved = true;
			StartCoroutine (resetFlag());  
			
		}

		// The two cannon tags also need cannonMotion false and true respectively.
		if (other.tag == "Player" && this.gameObject.tag == "RotatingCannons" && cannonMotion == false) {
			droppingCube.GetComponent<RotatingCannons>().enabled = true;

				}

		if (other.tag == "Player" && this.gameObject.tag == "CustomizedRotatingCannons" && cannonMotion == true) {

			droppingCube.GetComponent<RotatingCannonsCoroutine>().enabled = true;
			
		}

		if (other.tag == "Player" && this.gameObject.tag == "MovingCylinders" && cylinderMotion == false) {

			StartCoroutine (MovingCylinderCoroutine ());
			
		}

		if (other.tag == "Player" && this.gameObject.tag == "MovingCylinders" && cylinderMotion == true)
		{
			// A new entry restarts the left/right chain in place of the running one.
			StopAllCoroutines ();
			StartCoroutine (MovingLeftCylinderCoroutine ());
		}

		if (other.tag == "Player" && this.gameObject.tag == "RollingGuage")
		{
			StartCoroutine (MovingRollingGuageCoroutine ());

		}

		if(other.tag == "Player" && this.gameObject.tag == "180RC")
		{
			droppingCube.GetComponent<HammerCannons>().enabled = true;
		}
		
		if(other.tag == "Player" && this.gameObject.tag == "HammerCannons")
		{
			droppingCube.GetComponent<HammerEffect>().enabled = true;
		}
    }

	IEnumerator MovingRollingGuageCoroutine()
	{
	
		
		float startTime = Time.time;

		
		// The lerp factor is elapsed time divided by cylinderEndTime, so it rises from 0 to 1.
		// With cylinderEndTime 0.5, after 0.25 s each step covers half the remaining gap; the
		// final assignment snaps to the target.
		Vector3 moveTo = new Vector3(xRange, droppingCube.position.y, droppingCube.position.z);
		
		while (Time.time < startTime + cylinderEndTime)
		{

			droppingCube.position = Vector3.Lerp(droppingCube.position, moveTo, (Time.time - startTime) / cylinderEndTime);
	
			yield return null;
		}

		droppingCube.position = moveTo;
		
	}

	/// <summary>
	/// Moves exactly as MovingRollingGuageCoroutine does.
	/// </summary>
	IEnumerator MovingCylinderCoroutine()
	{
		
		
		float startTime = Time.time;
		
		
		Vector3 moveTo = new Vector3(xRange, droppingCube.position.y, droppingCube.position.z);
		
		while (Time.time < startTime + cylinderEndTime)
		{
			
			droppingCube.position = Vector3.Lerp(droppingCube.position, moveTo, (Time.time - startTime) / cylinderEndTime);
			
			yield return null;
		}
		
		droppingCube.position = moveTo;
		
	}
	
	IEnumerator MovingLeftCylinderCoroutine()
	{
		
		
		float startTime = Time.time;
		
		
		Vector3 moveTo = new Vector3(xRangeLeft, droppingCube.position.y, droppingCube.position.z);
		
		while (Time.time < startTime + cylinderEndTime)
		{
			
			// Each 0.01 s step covers deltaTime·motionSpeed of the remaining gap. For example,
			// 0.016 × 2 = 3.2 %, so the snap after cylinderEndTime can jump.
			droppingCube.position = Vector3.Lerp(droppingCube.position, moveTo, Time.deltaTime * motionSpeed);
			

			yield return new WaitForSeconds(0.01f);
		}

		droppingCube.position = moveTo;



		// Left and right coroutines start each other forever; only a new entry restarts them.
		StartCoroutine (MovingRightCylinderCoroutine ());
		
	}
	
	/// <summary>
	/// Mirrors the left coroutine toward xRangeRight, then starts it again.
	/// </summary>
	IEnumerator MovingRightCylinderCoroutine()
	{

		float startTime = Time.time;
		
		
		Vector3 moveTo = new Vector3(xRangeRight, droppingCube.position.y, droppingCube.position.z);
		
		while (Time.time < startTime + cylinderEndTime)
		{

			droppingCube.position = Vector3.Lerp(droppingCube.position, moveTo, Time.deltaTime * motionSpeed);

			yield return new WaitForSeconds(0.01f);
		}
		
		droppingCube.position = moveTo;
		
		StartCoroutine (MovingLeftCylinderCoroutine ());
		
	}

	void resetOnCrash()
	{
		droppingCube.localPosition = oldPosition;
		didMoved = false;
	}

	IEnumerator resetFlag()
	{
		// Hurdles stays blocked for 3 s after a move starts.
		yield return new WaitForSeconds(3.0f);


		triggered = false;
	}
}
