/*
 * Trigger zone that passes the player's approach on to an opponent's movement script. On the first
 * player entry, a zone tagged OppFarCollider raises isFarColliderEnabled and clears
 * TriggerScript's resetTimeScaleFlag, and a zone tagged OppNearCollider raises
 * isNearColliderEnabled.
 */
using UnityEngine;

public class OppHorizontalMovement : MonoBehaviour
{
	public static OppHorizontalMovement instance;
	public OpponentMovement oppMovScript;

	[HideInInspector]
	public bool FarColliderFlag;
	bool NearColliderFlag;
	// Use this for initialization
	void Start(){
		
	
	}

	// Update is called once per frame
	void Update (){
		
		
	}
	void OnTriggerEnter(Collider hit){

		if (hit.gameObject.tag == "Player" && !FarColliderFlag && gameObject.tag == "OppFarCollider") {
			// OpponentMovement consumes this raised flag in its Update by starting a sideways
			// drift once, and then clears it.
			FarColliderFlag = true;
			oppMovScript.isFarColliderEnabled = true;
			TriggerScript.instance.resetTimeScaleFlag = false;
		}
		if (hit.gameObject.tag == "Player" && !NearColliderFlag && gameObject.tag == "OppNearCollider") {
			NearColliderFlag = true;
			oppMovScript.isNearColliderEnabled = true;
		}
	}


}
