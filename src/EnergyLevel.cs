/*
 * Drives the bike's floating energy bar. scaleTimerX starts at 1, drains while the bike is
 * grounded in a running race, and is divided by energyReduction on a roll-on, at most once a
 * second. Below 0.1 it sets energyTimeOut, turns on the death effect and calls GameOver. The bar's
 * x scale follows scaleTimerX each frame, and GameManager.energyReset refills it. Awake hides the
 * bar when the parent's AutomatedBikeMovementScript is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class EnergyLevel : MonoBehaviour
{
	public static EnergyLevel instance;
	public Transform mainCamera;
	public Transform scalePointTimer;
	public Transform LattuDeathEffectObj;
	float scaleTimerX;


	[Header ("Energy Timer (More Value more Smoothness)")]
	public float energyTimer = 10f;
	[Header ("Energy Reduction when Collided with Opponent.")]
	public float energyReduction = 2f;

	/// <summary>
	/// Static and reset in Start. It makes the game-over branch run only once.
	/// </summary>
	public static bool energyTimeOut;
	bool energyReductionFlag;

	void Awake ()
	{
		if (gameObject.transform.parent.GetComponent<AutomatedBikeMovementScript> ().enabled) {
			gameObject.SetActive (false);
		} else {
			gameObject.SetActive (true);
		}
	}

	void Start ()
	{
		scaleTimerX = 1f;
		scalePointTimer.transform.localScale = Vector3.one;
		energyTimeOut = false;
		energyReductionFlag = false;
		print(Time.deltaTime);

	}

	void Update ()
	{
		if (GlobalValues.gameStarted) {
			if (MovementController.instance.isGrounded && !GameManager.instance.gameOverFlag && !MissedOppDashEffect.instance.missedFlag) {
				// A full bar drains in energyTimer seconds. With 10, it goes from 1.0 to 0.1 after
				// 9 seconds on the ground.
				scaleTimerX -= (Time.deltaTime) / energyTimer;
			}
		}

		if (GlobalValues.gameStarted) {
			if (RollOn.oppRollOnFlag && !energyReductionFlag) {
				energyReductionFlag = true;
				StartCoroutine (ResetEnergyReductionFlag (1f));
				// The default of 2 halves the energy left, for example 0.6 becomes 0.3.
				scaleTimerX /= energyReduction;
			}
		}

		if (scaleTimerX < 0.1f && !energyTimeOut) {
			energyTimeOut = true;
			scalePointTimer.transform.localScale = new Vector3 (0.1f, 1f, 1f);
			LattuDeathEffectObj.transform.GetComponent<LattuPlayerDeathEffect> ().enabled = true;
			GameManager.instance.GameOver ();

		} else {
			if (GameManager.instance.energyReset) {
				GameManager.instance.energyReset = false;
				scaleTimerX = 1f;
				Vector3 normalEnergy = Vector3.one;
				// Moves the bar halfway to full this frame, and the next frame's else branch sets
				// it to the refilled value.
				scalePointTimer.transform.localScale = Vector3.Lerp (scalePointTimer.transform.localScale, normalEnergy, 0.5f);
			} else {
				scalePointTimer.transform.localScale = new Vector3 (scaleTimerX, 1, 1);
			}
		}		
		// Turns the bar to face the camera every frame.
		gameObject.transform.LookAt (mainCamera);
	}

	IEnumerator ResetEnergyReductionFlag (float time)
	{
		yield return new WaitForSeconds (time);
		energyReductionFlag = false;
	}
}
