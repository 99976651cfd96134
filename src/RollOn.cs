/*
 * Knocks an opponent aside when the player touches it. A trigger hit from a Player-tagged collider
 * on this Opponent-tagged child records the hit and fills a rank slot from the parent's
 * OpponentMovement counter. It also plays a hit sound, shakes the camera and disables that
 * movement script. Update then pushes the parent forward, tilted, and sideways away from the
 * player until its x leaves ±100, when the parent is deactivated. A coroutine clears the static
 * oppRollOnFlag 0.7 seconds later and sets TriggerScript's resetTimeScaleFlag.
 */
using UnityEngine;
using System.Collections;

public class RollOn : MonoBehaviour {

	public static RollOn instance;
	public Transform sparkParticle;
	public static bool groundTriggerFlag;
	public static bool oppRollOnFlag;
	public float moveSpeed = 5f;
	private float particlePosAdjuster = 0.45f;
	private Vector3 prevPosition;
	[HideInInspector] public bool rollFlag;
	private Vector3 collisionPosition;
	private Vector3 sideDirectionRight;
	private Vector3 sideDirectionLeft;
	private Vector3 forwardDirection;
	private bool dirLeftFlag;
	private bool dirRightFlag;
	[HideInInspector] public bool UINameFlag;
	OpponentMovement oppMov;

	void Awake () {
		instance = this;
		oppRollOnFlag = false;
		UINameFlag = false;
	}

	// Use this for initialization
	void Start () {
		rollFlag = false;
		sideDirectionRight = Vector3.right;
		sideDirectionLeft = Vector3.left;
		forwardDirection = new Vector3(0,0,3);
		sparkParticle.gameObject.SetActive(false);
		// Both Update and the trigger go through transform.parent, so this component must sit on a
		// child of an object carrying OpponentMovement.
		oppMov = transform.parent.GetComponent<OpponentMovement>();
	}
	
	// Update is called once per frame
	void Update () {
		// Each second the parent moves 50 units sideways and 240 forward (z 3 × 80), about 0.83
		// and 4 units a frame at 60 fps. Movement pauses while missedFlag is set.
		if(rollFlag && !MissedOppDashEffect.instance.missedFlag)
		{
			if(dirRightFlag)
			{
				transform.parent.position += sideDirectionRight * (Time.deltaTime * 50f) + forwardDirection * (Time.deltaTime * 80f);
				transform.parent.rotation = Quaternion.Euler(0, 0, 30f); 
			}
			else if(dirLeftFlag)
			{
				transform.parent.position += sideDirectionLeft * (Time.deltaTime * 50f) + forwardDirection * (Time.deltaTime * 80f);
				transform.parent.rotation = Quaternion.Euler(0, 0, -30f); 
			}
		}
		if(gameObject.transform.parent.position.x > 100f || gameObject.transform.parent.position.x < -100f)
		{
			oppMov.enabled = false;
			gameObject.transform.parent.gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter(Collider hit)
	{
		if(hit.gameObject.tag == "Player" && gameObject.tag == "Opponent" && !MissedOppDashEffect.instance.missedFlag)
		{
			rollFlag = true;
			oppRollOnFlag = true;
			GameStatistics.Hit_Opponents_X_Times++;
			// The counter is read, then bumped, so the slot written is its old value: with
			// oppAssignedSno 2, oppGameObjectNo becomes 2, the counter becomes 3 and index 2 gets
			// the name.
			CheckPositionManager.oppGameObjectNo = oppMov.oppAssignedSno;
			oppMov.oppAssignedSno++;
			if(!MissedOppDashEffect.missGameOverFlag)
			{
				RankPalletsManager.instance.namesAsPerPositions[oppMov.oppAssignedSno - 1] = oppMov.oppAssignedName;
				RankPalletsManager.instance.expressionsAsPerPositions[oppMov.oppAssignedSno - 1] = oppMov.oppAssignedExpression;
			}
			UINameFlag = true;

			// Random.Range with ints excludes the upper bound, so hitClipNumber is 1 or 2.
			int hitClipNumber = Random.Range(1,3); 
			if(SoundManager.instance.soundFx.isPlaying)
			{
				SoundManager.PlayBgAudioOneShot("HitOpp" + hitClipNumber);
			} 
			else 
			{
				SoundManager.PlaySfx("HitOpp" + hitClipNumber);
			}
			if(oppRollOnFlag)
			{
				StartCoroutine(ResetRollOnCollisionFlag(0.7f));
			}

			oppMov.enabled = false;

			// If the player is to the right, the opponent rolls left with a shake of 2, and the
			// reverse gives -2. With equal x neither flag is set, so rollFlag is true but Update
			// moves nothing.
			if(hit.gameObject.transform.position.x > gameObject.transform.parent.position.x)
			{
				dirLeftFlag = true;
				if(!MissedOppDashEffect.missGameOverFlag)
				{
					CamController.instance.shakeCamOnHitOpp(2f);
				}
			}
			if(hit.gameObject.transform.position.x < gameObject.transform.parent.position.x)
			{
				dirRightFlag = true;
				if(!MissedOppDashEffect.missGameOverFlag)
				{
					CamController.instance.shakeCamOnHitOpp(-2f);
				}
			}

			print("RollOn");
		}
	}
	
	IEnumerator DisableSparkParticle(float time)
	{
		yield return new WaitForSeconds(time);
		sparkParticle.gameObject.SetActive(false);
	}

	IEnumerator ResetRollOnCollisionFlag(float time)
	{
		yield return new WaitForSeconds(time);
		oppRollOnFlag = false;
		TriggerScript.instance.resetTimeScaleFlag = true;
	}
}
