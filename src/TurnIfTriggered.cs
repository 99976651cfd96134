/*
 * Starts the boss's turn when the player enters this trigger, if the trigger is tagged
 * BossTurnCollider. It saves BossMovement's speed multiplier, swaps in turnSpeed and raises the
 * flags BossTurnMovement polls. turnMovementFlag limits this to one firing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnIfTriggered : MonoBehaviour {

    /// <summary>
    /// Each Awake overwrites this, and BossTurnMovement reads the flag only through the object held
    /// here.
    /// </summary>
    public static TurnIfTriggered instance;

	bool turnMovementFlag;

	public float turnSpeed = 0.5f;

	[HideInInspector]
	public bool isTurnColliderFlag;

	[HideInInspector]
	public float oldSpeedMultiplier;
	void Awake(){
        instance = this;
    }

	// Use this for initialization
	void Start () {
		turnMovementFlag = false;
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider hit){
		if(hit.gameObject.tag == "Player" && turnMovementFlag == false){
			if(gameObject.tag == "BossTurnCollider"){	
				turnMovementFlag = true;	
				// Saved before the swap; BossTurnMovement's ResetBossRotation puts it back.
				oldSpeedMultiplier = BossMovement.instance.speedMultiplier;
				BossMovement.instance.speedMultiplier = turnSpeed;
				BossMovement.instance.isStartMovement = true;
				isTurnColliderFlag = true;
				BossTurnMovement.instance.OffTimeFlag = true;
				print("turnMovementFlag");
			}
		}	
	}
}
