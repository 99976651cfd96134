/*
 * Drives the player's face objects from flags polled each frame: a random collision expression
 * when an opponent rolls on, a missed expression on a miss game-over, and a dead expression when
 * the player dies. The active collision expression is also mirrored horizontally toward the
 * player's side of the track. Other scripts read the static instance and playerFacialSprite, which
 * holds the sprite that matches the last collision expression.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerFacialExpressions : MonoBehaviour {

	public static PlayerFacialExpressions instance;

	public Transform Player;
	public GameObject[] collisionLook_expressionObj;
	public GameObject[] missedLook_expressionObj;
	public Sprite[] playerFacialUIs;

	[Space]
	public GameObject playerDeadFacialExp;

	public static Sprite playerFacialSprite;
	private int lastRandNo;
	private List<int> visitedRandNos;

	[Space]
	public TextMesh playerPosText, playerNameText;

	private bool facialFlag, missedFacialFlag, deadFacialFlag;
	private Vector3 targetScale;

	// Use this for initialization
	void Start () {
		instance = this;
		facialFlag = false;
		missedFacialFlag = false;
		deadFacialFlag = false;
		//reset all collision facial exp
		for(int i = 0; i < missedLook_expressionObj.Length; i++){
			missedLook_expressionObj[i].gameObject.SetActive (false);
		}
		// Only the first collision expression starts visible; the mirroring in Update acts on
		// whichever collision expression is active.
		collisionLook_expressionObj [0].gameObject.SetActive (true);
		for(int i = 1; i < collisionLook_expressionObj.Length; i++){
			collisionLook_expressionObj[i].gameObject.SetActive (false);
		}
		playerDeadFacialExp.gameObject.SetActive (false);
		visitedRandNos = new List<int> (collisionLook_expressionObj.Length);
	}

	// Update is called once per frame
	void Update () {
		// facialFlag limits new collision looks to one per second while oppRollOnFlag stays set;
		// once a missed look has shown, missedFacialFlag blocks them until Start runs again.
		if (RollOn.oppRollOnFlag && !facialFlag && !missedFacialFlag) {
			facialFlag = true;
			ShowCollisionLook ();
			StartCoroutine (ResetFacialFlag(1f));
		}
		if (MissedOppDashEffect.missGameOverFlag && !missedFacialFlag){
			missedFacialFlag = true;
			ShowMissedLook ();
		}
		if (MovementController.instance.isDead && !deadFacialFlag){			
			deadFacialFlag = true;
			ShowDeadLook ();
		} 

		for (int i = 0; i < collisionLook_expressionObj.Length; i++) {
			if (collisionLook_expressionObj [i].gameObject.activeSelf) {
				// Left of x = -1.5 the expression's X scale eases toward -1 to face the other way,
				// elsewhere toward 1; with t = 9.5 * Time.deltaTime each frame covers about 16% of
				// the gap at 60 fps.
				if (Player.transform.position.x < -1.5f) {
					targetScale = collisionLook_expressionObj [i].gameObject.transform.localScale;
					targetScale = new Vector3 (-1f, collisionLook_expressionObj [i].gameObject.transform.localScale.y, collisionLook_expressionObj [i].gameObject.transform.localScale.z);
					collisionLook_expressionObj [i].gameObject.transform.localScale = Vector3.Lerp (collisionLook_expressionObj [i].gameObject.transform.localScale, targetScale, 9.5f * Time.deltaTime);
				} else if (Player.transform.position.x > 1.5f) {
					targetScale = collisionLook_expressionObj [i].gameObject.transform.localScale;
					targetScale = new Vector3 (1f, collisionLook_expressionObj [i].gameObject.transform.localScale.y, collisionLook_expressionObj [i].gameObject.transform.localScale.z);
					collisionLook_expressionObj [i].gameObject.transform.localScale = Vector3.Lerp (collisionLook_expressionObj [i].gameObject.transform.localScale, targetScale, 9.5f * Time.deltaTime);
				} else {
					targetScale = collisionLook_expressionObj [i].gameObject.transform.localScale;
					targetScale = new Vector3 (1f, collisionLook_expressionObj [i].gameObject.transform.localScale.y, collisionLook_expressionObj [i].gameObject.transform.localScale.z);
					collisionLook_expressionObj [i].gameObject.transform.localScale = Vector3.Lerp (collisionLook_expressionObj [i].gameObject.transform.localScale, targetScale, 9.5f * Time.deltaTime);
				}
			}
		}
	}

	public void ShowCollisionLook(){
		// An index already used is redrawn once, and the second draw is taken without checking, so
		// repeats are still possible.
		int rand = Random.Range (0, collisionLook_expressionObj.Length);
		if (visitedRandNos.Contains (rand)) {
			rand = Random.Range (0, collisionLook_expressionObj.Length);
		}else {
			visitedRandNos.Add (rand);
		}
		for(int i = 0; i < collisionLook_expressionObj.Length; i++){
			if (collisionLook_expressionObj [i].activeSelf) {
				collisionLook_expressionObj [i].gameObject.SetActive (false);
			}
		}
		//random expression
		lastRandNo = rand;
		// playerFacialUIs needs at least as many entries as collisionLook_expressionObj, since one
		// index picks from both.
		playerFacialSprite = playerFacialUIs [rand];
		collisionLook_expressionObj [rand].gameObject.SetActive (true);
	}

	public void ShowMissedLook(){
		// Unlike the collision look, this leaves playerFacialSprite unchanged.
		int rand = Random.Range (0, missedLook_expressionObj.Length);
		for(int i = 0; i < collisionLook_expressionObj.Length; i++){
			collisionLook_expressionObj[i].gameObject.SetActive (false);
		}
		//random expression
		lastRandNo = rand;
		missedLook_expressionObj [rand].gameObject.SetActive (true);
	}

	public void ShowDeadLook(){
		// Hides every collision and missed expression first, so the dead face is the only one
		// shown.
		for(int i = 0; i < collisionLook_expressionObj.Length; i++){
			collisionLook_expressionObj[i].gameObject.SetActive (false);
		}
		for(int i = 0; i < missedLook_expressionObj.Length; i++){
			missedLook_expressionObj[i].gameObject.SetActive (false);
		}
		playerDeadFacialExp.gameObject.SetActive (true);
	}
	private IEnumerator ResetFacialFlag(float time){
		yield return new WaitForSeconds (time);
		facialFlag = false;
	}
}
