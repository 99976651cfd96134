/*
 * While grounded, leans the object about z against the player's sideways velocity with iTween, and
 * eases it back upright when that speed is within ±0.5. Off the ground, any running tween stops.
 */
using System.Collections;
using UnityEngine;

public class bodyController2 : MonoBehaviour {

	public Rigidbody player;
	Vector3 right;
	Vector3 left;
	Vector3 stablePoint;

	public float tiltAmount = 20f;


	// Use this for initialization
	void Start () {
		// tiltAmount is read only here, so changing it after Start has no effect.
		right = new Vector3(0, 0, tiltAmount);
		left = new Vector3(0, 0, -tiltAmount);
		stablePoint = new Vector3(0, 0, 0);
	}

	// Update is called once per frame
	void Update () {

		if (MovementController.instance.isGrounded && player != null) {			
			if (player.velocity.x > 0.5f) {
				goLeft();
			} 
			else if (player.velocity.x < -0.5f) {
				goRight();
			} 
			else {
				StartCoroutine(stabelize());			   
			}
		} 
		else {
			iTween.Stop(gameObject);
		}
	}

	void goLeft(){
		iTween.RotateTo(gameObject, left,0.5f);
	}

	void goRight(){
		iTween.RotateTo(gameObject, right, 0.5f);
	}

	IEnumerator stabelize(){
		
		// A zero-second wait defers to the next frame, so grounding is checked again before easing
		// back upright.
		yield return new WaitForSeconds(0f);
		 if(MovementController.instance.isGrounded){
			iTween.RotateTo(gameObject, stablePoint,1);
		}
	}
}
