using UnityEngine;

public class TriggerScript : MonoBehaviour {
	public static TriggerScript instance;
	// This variable is used to stop player at multiple locations

	// Once user hit this zone, Make it true
	private bool hitFlag;

	// For storing player's original speed
	private int OrgTopSpeed;

	// Time scale Changes
	[HideInInspector]
	public bool resetTimeScaleFlag;

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		hitFlag = false;
	}

	// Update is called once per frame

	void Update () {
		// Checks whether tutorial is over or not
		if (LevelManager.instance.playingLevelNum == 1) {
			// Use timescale key at it's first level and at angry dash scene
			if (hitFlag == true && MissedOppDashEffect.missGameOverFlag == false) {
				// Clearing FarColliderFlag stops TimeScaleTriggerScript from setting 0.45 on later
				// frames, so this 0.05 holds.
				TimeScaleTriggerScript.instance.FarColliderFlag = false;
				if (GlobalValues.isPaused == false) {
					// Near freeze at 5% speed while hitFlag is set and the game is not over.
					Time.timeScale = 0.05f;
				}
			}
			// Once it hits rollon, set timescale to normal
			if (RollOn.oppRollOnFlag == true) {
				hitFlag = false;
				// A fraction of 1 returns the end value, so this is exactly 1.0.
				Time.timeScale = Mathf.Lerp (0.05f, 1.0f, 1);
			}
			//PC Controls
			if (resetTimeScaleFlag == true && GlobalValues.isPaused == false) {
				Time.timeScale = 1.0f;
			}
		}

		// To use timescral at level2 and 3 , if first level is missed
		if (MissedOppDashEffect.firstOppMissFlag == 1) {
			// Use timescale key at it's first level and at angry dash scene
			if (hitFlag == true && MissedOppDashEffect.missGameOverFlag == false) {
				TimeScaleTriggerScript.instance.FarColliderFlag = false;
				if (GlobalValues.isPaused == false) {
					Time.timeScale = 0.05f;
				}
			}
			// Once it hits rollon, set timescale to normal
			if (RollOn.oppRollOnFlag == true) {
				hitFlag = false;
				Time.timeScale = Mathf.Lerp (0.05f, 1.0f, 1);
			}
			//PC Controls
			if (resetTimeScaleFlag == true && GlobalValues.isPaused == false) {
				Time.timeScale = 1.0f;
			}
		}
	}

	// Show the opponent's worried expression when the player enters
	void OnTriggerEnter(Collider hit) {
		if (hit.gameObject.tag == "Player" && hitFlag == false) {
			hitFlag = true;
			if(TimeScaleTriggerScript.timeScaleSpeed != 1.0f && LevelManager.instance.playingLevelNum == 1) {
				print("hitFlag " + hitFlag);
			}
			// Searches the siblings through the parent, so this trigger needs a parent. Every
			// child tagged "OppFacialExpr" needs a MeshRenderer.
			foreach(Transform t in gameObject.transform.parent.GetComponentsInChildren<Transform>())
			{
				if(t.gameObject.tag=="OppFacialExpr") {
					t.gameObject.GetComponent<MeshRenderer> ().material=OppFacialExprScript.instance.worriedExprMat;
				}
			}
		}
	}
}
