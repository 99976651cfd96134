/*
 * Tracks ground contact through collisions with objects tagged "ground". Its coroutine adds
 * forward acceleration, using a larger multiplier the further forward speed is below topSpeed.
 */
using UnityEngine;
using System.Collections;

public class BikeMovement : MonoBehaviour {

	public float accelleration ;
	public int topSpeed;
	private float brakeStartPoint;
	private bool isGrounded;
	private Rigidbody playerRig;
	
	void Start () {
		brakeStartPoint = 100;
		playerRig = transform.GetComponent<Rigidbody>();
	}
	
	void Update () {
	}
	IEnumerator moveForward(){
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		float speed = accelleration * 1.0f;
		yield return new WaitForSeconds(0.1f);
		// topSpeed is an int, so the first divisions are integer divisions. With topSpeed 50 the
		// bounds are 12, 16, 25 and 27.78. Speeds below 12 get 4× force, 12–16 get 3×, 16–25 get
		// 2×, and speeds above 27.78 get 1×. Speeds of exactly 12 or 16, or between 25 and 27.78,
		// get no force.
		if(playerRig.velocity.z < topSpeed/4){
			playerRig.AddForce(Vector3.forward* speed * 4 ,ForceMode.Acceleration);
		}else if(playerRig.velocity.z > topSpeed/4 && playerRig.velocity.z < topSpeed/3){
			playerRig.AddForce(Vector3.forward* speed * 3 ,ForceMode.Acceleration);
		}
		else if(playerRig.velocity.z > topSpeed/3 && playerRig.velocity.z < topSpeed/2){
			playerRig.AddForce(Vector3.forward*speed*2,ForceMode.Acceleration);
		}
		else if(playerRig.velocity.z > topSpeed/1.8f){
			playerRig.AddForce(Vector3.forward*speed,ForceMode.Acceleration);
		}
	}
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "ground"){
			isGrounded = true;
		}
	}
	void OnCollisionExit(Collision collision) {
		if(collision.gameObject.tag == "ground"){
			isGrounded = false;
		}
	}
}
