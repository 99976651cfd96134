using UnityEngine;
using System.Collections;

public class TimeScaleTriggerScript : MonoBehaviour {
	public static TimeScaleTriggerScript instance;
	public OpponentMovement oppMovScript;
	// This timescale js is used at far and near collider

	public Transform HitBadge;
	// When a player hit a FarCollider, set to True
	[HideInInspector]
	public bool FarColliderFlag;

	// When a player hit a NearCollider, set to True
	private bool NearColliderFlag;

	// Set to Timescale
	private bool timeScaleFlag;

	// When a player collide with NearCollider, set this flag to True
	private bool collideFlag;

	// If a player misses the clash , make this flag to True
	private bool missedFlag;

	private Vector3 toScaleHitBadge;

	// Near collider will change to this timescale
	public static float timeScaleSpeed;

	void Awake() {
		instance = this;

		// Lower the timescale
		timeScaleSpeed = 2.0f;
		timeScaleFlag = false;
	}

	// Use this for initialization
	void Start () {
		collideFlag = false;
		missedFlag = false;

		// Set hitbadges to false
		HitBadge.gameObject.SetActive (false);
		toScaleHitBadge = new Vector3 (0.25f, 0.8f, 1.8f);
		// Reverting the timescale to normal when this class is called
		Time.timeScale = 1.0f;
	}

	// Update is called once per frame
	void Update () {
		// Pause Game
		if (GlobalValues.isPaused) {
			// The slowdown branches below check isPaused, so they do not undo this.
			Time.timeScale = 0.0f;
		}
		// Check for levelNum , if it is 1
		if (LevelManager.instance.playingLevelNum == 1) {
			// First timescale at distance
			if (FarColliderFlag == true && MovementController.instance.isGrounded == true && timeScaleSpeed != 1.0f) {
				print ("B_timeScaleSpeed : " + timeScaleSpeed);
				if (GlobalValues.isPaused == false) {
					// With timeScaleSpeed 2 the fraction is 1, giving 0.45. The decrement after it
					// turns the branch off from the next frame, and timeScaleFlag keeps it from
					// decrementing again.
					Time.timeScale = Mathf.Lerp (1, 0.45f, timeScaleSpeed - 1);
					if (timeScaleSpeed != 1.0f && timeScaleFlag == false) {
						timeScaleFlag = true;
						timeScaleSpeed--;
						print ("A_timeScaleSpeed : " + timeScaleSpeed);
					}
				}
			}

			// WHen the Player hits the rollon , rollon back to Normal timescale
			if (RollOn.oppRollOnFlag == true && collideFlag == false) {
				collideFlag = true;
				// Normal speed is restored here only when the saved "FirstOppMissed" value is 1,
				// and that value is then cleared.
				if (PlayerPrefs.GetInt ("FirstOppMissed") == 1) {
					Time.timeScale = 1.0f;
					PlayerPrefs.SetInt ("FirstOppMissed", 0);
				}
				if (HitBadge.gameObject != null) {
					HitBadge.gameObject.SetActive (false);
				} else {
					Debug.LogError ("HitBadge GameObject is missing");
				}
				// collideFlag blocks repeats while oppRollOnFlag stays true. It clears after 0.8 s
				// of scaled time, so the block can run again.
				StartCoroutine (ResetColliderFlag (0.8f));
			}
			// Once it is missed, set the NormalTimescale
			if (MissedOppDashEffect.missGameOverFlag == true && missedFlag == false) {
				missedFlag = true;
				print ("TimeScale Missed");
				if (HitBadge.gameObject != null) {
					HitBadge.gameObject.SetActive (false);
				} else {
					Debug.LogError ("HitBadge GameObject is missing");
				}
			}
		}

		// If the first opponent was missed, use the timescale at later levels too
		if (MissedOppDashEffect.firstOppMissFlag == 1 && LevelManager.instance.playingLevelNum>=2) {
			if (FarColliderFlag == true && MovementController.instance.isGrounded == true && GlobalValues.isPaused == false) {
					// A fraction of 3 is clamped to 1, so this sets 0.45 on every frame the
					// condition holds.
					Time.timeScale = Mathf.Lerp (1, 0.45f,3.0f);
			}

			// WHen the Player hits the rollon , rollon back to Normal timescale
			if (RollOn.oppRollOnFlag == true && collideFlag == false) {
				collideFlag = true;
				Time.timeScale = 1.0f;
				PlayerPrefs.SetInt ("FirstOppMissed", 0);
				if (HitBadge.gameObject != null) {
					HitBadge.gameObject.SetActive (false);
				} else {
					Debug.LogError ("HitBadge GameObject is missing");
				}
				StartCoroutine (ResetColliderFlag (0.8f));
			}
			// Once it is missed, set the NormalTimescale
			if (MissedOppDashEffect.missGameOverFlag == true && missedFlag == false) {
				missedFlag = true;
				print ("TimeScale Missed");
				if (HitBadge.gameObject != null) {
					HitBadge.gameObject.SetActive (false);
				} else {
					Debug.LogError ("HitBadge GameObject is missing");
				}
			}
		}


		// To solve the time scale issue when it is missed
		if (missedFlag == true && Time.timeScale < 1.0f && Time.timeScale != 1.0f && GlobalValues.isPaused == false) {
			// After a miss, any leftover slow motion goes back to normal unless paused.
			Time.timeScale = 1.0f;
		}
		// ClashZone Entry animations
		if (HitBadge.gameObject.activeSelf == true) {
			// Eases the badge toward toScaleHitBadge, growing its Y scale from 0.3 to 0.8.
			HitBadge.localScale = Vector3.Lerp (HitBadge.localScale, toScaleHitBadge, 3 * Time.deltaTime);
		}
	}

	// Check if the player enters FarCollider
	void OnTriggerEnter(Collider hit) {
		// Fires once, and only on a trigger tagged "OppFarCollider".
		if (hit.gameObject.tag == "Player" && FarColliderFlag == false && gameObject.tag == "OppFarCollider") {
			FarColliderFlag = true;
			oppMovScript.isFarColliderEnabled = true; 
			if (LevelManager.instance.playingLevelNum <= 2) {
				StartCoroutine (HitBadgeEntryEffect ());
			}
			if (MissedOppDashEffect.firstOppMissFlag == 1) {
				print ("firstOppMissFlag " + MissedOppDashEffect.firstOppMissFlag);
				StartCoroutine (HitBadgeEntryEffect ());	
			}
		}
	}

	IEnumerator ResetColliderFlag(float time) {
		yield return new WaitForSeconds (time);
		collideFlag = false;
	}

	IEnumerator ResetMissedFlag(float time) {
		yield return new WaitForSeconds (time);
		missedFlag = false;
	}

	// Hit badge entry animation
	IEnumerator HitBadgeEntryEffect() {
		// Waits one frame before resetting and showing the badge.
		yield return null;
		if (HitBadge.gameObject != null) {
			// Starts squashed in Y so the lerp in Update grows it.
			HitBadge.localScale = new Vector3 (0.25f, 0.3f, 1.8f);
			HitBadge.gameObject.SetActive (true);
		} else {
			Debug.LogError ("HitBadge GameObject is missing");
		}
		toScaleHitBadge = new Vector3 (0.25f, 0.8f, 1.8f);
	}
}
