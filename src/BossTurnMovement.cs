/*
 * Tilts and slides the boss sideways for a turn once a turn trigger reports the player.
 * TurnIfTriggered raises isTurnColliderFlag and OffTimeFlag and swaps BossMovement's speed
 * multiplier. Update consumes both flags. It starts a delayed left or right slide coroutine, plus
 * a timer that clears BossMovement.isStartMovement after 1.5 seconds. When the slide ends,
 * ResetBossRotation eases the child's roll back to zero and restores the saved speed multiplier.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossTurnMovement : MonoBehaviour {

    /// <summary>
    /// Set in Awake; TurnIfTriggered reaches this component through it.
    /// </summary>
    public static BossTurnMovement instance;

    [HideInInspector]
    public float moveSpeed = 1.2f;

	public Transform bossGameObject;
	public Transform bossChildObj;

	 [Header("PositionTransition :  - for Left + for Right")]
	public float bossMoveToPos = 2.0f;

	[Space]
	[Header("Rotation")]
	public float bossMoveToRot = -25.0f;

	/// <summary>
	/// Exactly one of GoLeft and GoRight must be set, because Update starts a slide only when one
	/// is true and the other false.
	/// </summary>
	public bool GoLeft;
	public bool GoRight;

	[HideInInspector]
	public bool OffTimeFlag;

	public float EndTimeXPos = 1.0f;
	float restrictedX = 8.5f;

	[HideInInspector]
	public bool isStartMovement;
	[HideInInspector]
	public float currSpeed;

	float minVelocity;
	float responseVelocityMax;
	[HideInInspector]
	public float speed;
	float actualCurrSpeed;

	bool turnMovementFlag;
	void Awake(){
		instance = this;
	}
	void Start () {
		currSpeed = 0;
		speed = 0;
		isStartMovement = false;

		minVelocity = 0.1f;
		responseVelocityMax = 0.5625f;
		// With moveSpeed 1.2, speed is 0.5625 × 1.2 = 0.675. It is computed once here, so later
		// changes to moveSpeed have no effect.
		speed = responseVelocityMax * moveSpeed;

		// Flipping the sign makes a left turn roll the other way, so the default -25 becomes +25.
		if(GoLeft){
			bossMoveToRot = - bossMoveToRot;
		}
		if(GoRight){
			bossMoveToRot = bossMoveToRot;
		}

		turnMovementFlag = false;
		OffTimeFlag = false;
	}

	void Update () {
		
		actualCurrSpeed = minVelocity + speed;
		// Per-frame step scaled by frame time. At 60 fps it is (0.1 + 0.675) × (1/60) × 100 / 1.66
		// ≈ 0.78.
		currSpeed = actualCurrSpeed * Time.deltaTime * 100.0f / 1.66f;
		
		if(OffTimeFlag){
			OffTimeFlag = false;
			StartCoroutine(OffBossMovement(1.5f));
		}
		if(TurnIfTriggered.instance.isTurnColliderFlag)
		{
			// Cleared at once so a single trigger starts just one slide.
			TurnIfTriggered.instance.isTurnColliderFlag = false;
			if( GoLeft == true && GoRight == false)
			StartCoroutine(BossMoveLeftHorizontalEffect(0.15f));

			if( GoRight == true && GoLeft == false)
			StartCoroutine(BossMoveRightHorizontalEffect(0.15f));
		}

	}



	IEnumerator BossMoveLeftHorizontalEffect(float delayTime){

		// startTime is read before the delay, so the 0.15 s wait eats into EndTimeXPos. With 1.0
		// the slide runs about 0.85 s and its blend factor starts near 0.15.
		float startTime = Time.time;
		yield return new WaitForSeconds(delayTime);

		while(Time.time < startTime + EndTimeXPos) {
			// The target is recomputed from the current position each frame: x moves by
			// currSpeed/1.2 and z moves forward by currSpeed/10.
			Vector3 toPos = new Vector3(bossGameObject.transform.position.x - (currSpeed/1.2f), bossGameObject.transform.position.y, bossGameObject.transform.position.z + (currSpeed / 10.0f));
			bossGameObject.gameObject.transform.position = Vector3.Lerp(bossGameObject.transform.position, toPos,(Time.time - startTime) / (EndTimeXPos));

			bossChildObj.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(0, 0, 0), Quaternion.Euler(0,0,bossMoveToRot), (Time.time - startTime) / EndTimeXPos);
			yield return null;
		}

		if(Time.time > (startTime + EndTimeXPos) / 2){
			StartCoroutine(ResetBossRotation());
		}
	}

	IEnumerator BossMoveRightHorizontalEffect(float delayTime){

		float startTime = Time.time;
		yield return new WaitForSeconds(delayTime);

		while(Time.time < startTime + EndTimeXPos) {
			Vector3 toPos = new Vector3(bossGameObject.transform.position.x + (currSpeed/1.2f), bossGameObject.transform.position.y, bossGameObject.transform.position.z + (currSpeed / 10.0f));
			// Dividing by EndTimeXPos/2 makes the blend reach 1 halfway through. Lerp clamps it,
			// so the full tilt then holds until the loop ends.
			bossGameObject.gameObject.transform.position = Vector3.Lerp(bossGameObject.transform.position , toPos, (Time.time - startTime) / (EndTimeXPos / 2));

			bossChildObj.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(0, 0, 0), Quaternion.Euler(0,0,bossMoveToRot), (Time.time - startTime) / (EndTimeXPos / 2));
			yield return null;
		}

		if(Time.time > (startTime + EndTimeXPos) / 2){
			StartCoroutine(ResetBossRotation());
		}
	}

	IEnumerator ResetBossRotation(){

		float startTime = Time.time;
		while(Time.time < startTime + (EndTimeXPos / 4)) {
			bossChildObj.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(0, 0, bossMoveToRot), Quaternion.Euler(0,0,0), (Time.time - startTime) / (EndTimeXPos / 4));	
			yield return null;
		}
		// Snaps exactly to zero, since the loop can stop before the blend reaches 1.
		bossChildObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
		// Hands speed back to the value TurnIfTriggered saved before the turn.
		BossMovement.instance.speedMultiplier = TurnIfTriggered.instance.oldSpeedMultiplier;
	} 

	IEnumerator OffBossMovement(float timeToOff){
		yield return new WaitForSeconds(timeToOff);
		BossMovement.instance.isStartMovement = false;
	}
}
