/*
 * Turns the front tyres and steering wheel with iTween, following the player's sideways velocity
 * while MovementController reports grounded. Above 0.5 they swing to the left pose, below -0.5 to
 * the right pose, and in between they ease back to zero. In the air, every tween on these objects
 * is stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarBodyMovement : MonoBehaviour {

	public Rigidbody player;

	public float tiltAmount = 20.0f;
	public Transform steeringWheel;

	Vector3 right;
	Vector3 left;
	Vector3 stablePoint;

	Vector3 tyreRight;
	Vector3 tyreLeft;
	Vector3 tyreStablePoint;

	Vector3 steeringRight;
	Vector3 steeringLeft;

	public GameObject FLTyre;
	public GameObject FRTyre;

	// Use this for initialization
	void Start () {
		// Built from tiltAmount once in Start, so later changes to it are not picked up.
		right = new Vector3(-tiltAmount,-90,0);
		left = new Vector3(tiltAmount, -90,0);

		tyreRight = new Vector3(0,-tiltAmount,0);
		tyreLeft = new Vector3(0,tiltAmount,0);

		stablePoint = new Vector3(0, -90, 0);
		tyreStablePoint = new Vector3(0, 0, 0);

		steeringRight = new Vector3(0,0, -tiltAmount);
		steeringLeft = new Vector3(0, 0, tiltAmount);
	}
	
	// Update is called once per frame
	void Update () {
		if(MovementController.instance.isGrounded && player != null)
		{
			// Positive x velocity maps to goLeft, which rotates the tyres to +tiltAmount on Y.
			if(player.velocity.x > 0.5f)
			{
				goLeft();
			}
			else if(player.velocity.x < -.5f)
			{
				goRight();
			}
			else{
				 StartCoroutine(stabelize());
			}
	}
	else{
			// Stops the tweens on this object, the tyres and the wheel.
			iTween.Stop(this.gameObject);
			iTween.Stop(FLTyre);
			iTween.Stop(FRTyre);
			iTween.Stop(steeringWheel.gameObject);
		}
	}

	void goLeft(){
		iTween.RotateTo(FLTyre, tyreLeft, 0.5f);
		iTween.RotateTo(FRTyre, tyreLeft, 0.5f);
		iTween.RotateTo(steeringWheel.gameObject, steeringLeft, 0.5f);

	}
	void goRight(){
		iTween.RotateTo(FLTyre, tyreRight, 0.5f);
		iTween.RotateTo(FRTyre, tyreRight, 0.5f);
		iTween.RotateTo(steeringWheel.gameObject, steeringRight, 0.5f);
	}

	IEnumerator stabelize(){
		// Waits a frame, then checks grounded again before easing back over 1 s.
		yield return new WaitForSeconds(0);
		if(MovementController.instance.isGrounded){
			iTween.RotateTo(FLTyre, tyreStablePoint, 1.0f);
			iTween.RotateTo(FRTyre, tyreStablePoint, 1.0f);
			iTween.RotateTo(steeringWheel.gameObject, tyreStablePoint, 1.0f);
		}
	}
}
