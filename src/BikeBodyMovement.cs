/*
 * Leans the bike body and turns the front tyre and handle using iTween tweens. The lean follows
 * the sideways velocity of the player rigidbody, but only while MovementController.instance
 * reports the bike as grounded. When the bike is airborne, tweens on this object are stopped.
 */
using UnityEngine;
using System.Collections;

public class BikeBodyMovement : MonoBehaviour {

	public Rigidbody player;
	public GameObject frontTyre;
	public GameObject frontHandle;
	public float tiltAmount = 20f;
	private Vector3 right;
	private Vector3 left;
	private Vector3 stablePoint;
	private Vector3 handle; 
	private Vector3 frontWheel;
	private Vector3 handleStablePoint;
	
	/// <summary>
	/// These are Euler targets. The body keeps a yaw of -90 and rolls by ±tiltAmount around x,
	/// while the tyre and handle yaw by ±tiltAmount.
	/// </summary>
	void Start () {
		right = new Vector3(-tiltAmount, -90, 0);
		left = new Vector3(tiltAmount,-90,0);
		handle = new Vector3(0, tiltAmount, 0);
		frontWheel = new Vector3(0, tiltAmount, 0);
		stablePoint = new Vector3(0,-90,0);
		handleStablePoint = new Vector3(0, 0, 0);
	}

	void Update () {
		if(MovementController.instance.isGrounded && player!=null){
			// The ±0.5 band on velocity.x is a dead zone. Positive x velocity picks the left pose,
			// and inside the band a stabilize coroutine is started every frame.
			if(player.velocity.x >0.5f){
				goLeft();
			}else if(player.velocity.x <-0.5f){
				goRight();
			}else{
				StartCoroutine(stabelize());
			}
		}else{
			// This only stops tweens on this object; tweens already running on the tyre and handle
			// carry on.
			iTween.Stop(gameObject);
		}
	}
	
	void goLeft(){
		iTween.RotateTo(gameObject,left,0.5f);
		iTween.RotateTo(frontTyre,frontWheel,0.5f);
		iTween.RotateTo(frontHandle,handle,0.5f);
	}
	void goRight(){
		iTween.RotateTo(gameObject,right,0.5f);
		iTween.RotateTo(frontTyre,-frontWheel,0.5f);
		iTween.RotateTo(frontHandle,-handle,0.5f);
	}
	IEnumerator stabelize(){
		// The zero-second wait pushes the rest to a later frame, so grounding is checked again
		// before returning to level.
		yield return new WaitForSeconds(0.0f);
		if(MovementController.instance.isGrounded){
			iTween.RotateTo(gameObject,stablePoint,1f);
			iTween.RotateTo(frontTyre,handleStablePoint,1f);
			iTween.RotateTo(frontHandle,handleStablePoint,1f);
		}
	}
	
}
