/*
 * Sweeps a rigidbody back and forth along x on its own, starting three seconds after Start.
 * Velocity eases toward -20 or +20, and the helpHand transform slides toward the matching x end of
 * -200 or 200. Update only moves once the startMoving coroutine has set move. From then on,
 * leftAllowed and rightAllowed pick which sweep runs.
 */
using UnityEngine;
using System.Collections;

public class AutomatedBikeMovementScript : MonoBehaviour {
	
	public static AutomatedBikeMovementScript instance;
	private Rigidbody playerRig;
	private int frameCount = 1;
	private bool leftAllowed;
	private bool rightAllowed;
	private float negX_Velocity = -20.0f;
	private float posX_Velocity = 20.0f;
	private float negX_end = -200.0f;
	private float posX_end = 200.0f;
	public Transform helpHand;
	private bool move;
	
	void Awake(){
		instance = this;
	}

	void Start () {
		playerRig = GetComponent<Rigidbody>();
		leftAllowed = true;
		rightAllowed = true;
		move=false;
		StartCoroutine(startMoving());
	}

	void Update () {
		if(move){
		AutomateMovement(frameCount);
		frameCount++;
		}

	}
	
	IEnumerator startMoving(){

		yield return new WaitForSeconds(3);
		move=true;
	}
	/// <summary>
	/// The left sweep runs while x &gt; -12 and leftAllowed is true. Once x passes -12, leftAllowed
	/// is cleared and the right sweep runs until x reaches 12. After that, allowLeft turns the left
	/// sweep back on 0.1 seconds later.
	/// </summary>
	void AutomateMovement(int frameCount){
		if(transform.position.x > -12 && leftAllowed ){
			moveLeft();
		}else{
			leftAllowed = false;
			if(transform.position.x < 12 && rightAllowed ){
				moveRight();
			}else{
				StartCoroutine(allowLeft(0.1f));
			}
		}


	}
	IEnumerator allowLeft(float delay){
		yield return new WaitForSeconds(delay);
		leftAllowed = true;
	}
	
	IEnumerator allowRight(float delay){
		yield return new WaitForSeconds(delay);
		rightAllowed = true;
	}
	void moveLeft(){
		// Lerp with Time.deltaTime as the factor closes a small fraction of the gap each frame. At
		// 60 fps, t is about 0.0167, so an x velocity of 0 becomes about -0.33 in the first frame.
		// The y and z velocity are passed through unchanged.
		playerRig.velocity = Vector3.Lerp(playerRig.velocity,new Vector3(negX_Velocity,playerRig.velocity.y,playerRig.velocity.z),Time.deltaTime);
		helpHand.localPosition = Vector3.Lerp(helpHand.localPosition,new Vector3(negX_end,helpHand.localPosition.y,helpHand.localPosition.z),Time.deltaTime);
	}
	void moveRight(){
		playerRig.velocity = Vector3.Lerp(playerRig.velocity,new Vector3(posX_Velocity,playerRig.velocity.y,playerRig.velocity.z),Time.deltaTime);
		helpHand.localPosition = Vector3.Lerp(helpHand.localPosition,new Vector3(posX_end,helpHand.localPosition.y,helpHand.localPosition.z),Time.deltaTime);
	}
}
