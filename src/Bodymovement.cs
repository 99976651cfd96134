/*
 * Leans the transform toward a left or right roll from the player's sideways velocity while
 * grounded. It slerps the rotation directly each frame instead of tweening.
 */
using UnityEngine;
using System.Collections;

public class Bodymovement : MonoBehaviour {

	public Rigidbody player;
	private Vector3 right;
	private Vector3 left;
	private Quaternion _right;
	private Quaternion _left;
	private Vector3 stablePoint ;
	private Quaternion _stablePoint;
	private bool goingLeft;
	private bool goingRight;
	public float tiltAmount = 20f;
	
	void Start()
	{
		// The lean poses keep a yaw of -90 and roll by ±tiltAmount around x. They are converted to
		// quaternions once here.
		right = new Vector3(-tiltAmount, -90, 0);
		left = new Vector3(tiltAmount,-90,0);
		_right = Quaternion.Euler(right);
		_left = Quaternion.Euler(left);
		stablePoint = new Vector3(0,-90, 0);
		_stablePoint = Quaternion.Euler(stablePoint);
		goingLeft = false;
		goingRight = false;
	}

	
	void Update () {
		if(MovementController.instance.isGrounded && player!=null){
			if(player.velocity.x >0.5f){
				goingRight = false;
				// Slerp with a factor of 5 × deltaTime covers about 8% of the remaining angle per
				// frame at 60 fps.
				transform.rotation = Quaternion.Slerp(transform.rotation,_left,5*Time.deltaTime);
			}else if(player.velocity.x <-0.5f){
				goingLeft = false;
				transform.rotation = Quaternion.Slerp(transform.rotation,_right,5*Time.deltaTime);
			}else{
			// A coroutine is started on every frame spent in the dead zone. Each one waits 0.1
			// seconds and then applies a single slerp step toward level if the bike is still
			// grounded.
			StartCoroutine(stabelize());
			}
		}else{
			goingLeft = false;
			goingRight = false;
		}
	}
	
	IEnumerator stabelize(){
		yield return new WaitForSeconds(0.1f);
		if(MovementController.instance.isGrounded){
			transform.rotation = Quaternion.Slerp(transform.rotation,_stablePoint,5*Time.deltaTime);
		}
	}
}
