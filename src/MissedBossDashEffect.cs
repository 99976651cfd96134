/*
 * Plays the game-over sequence when the player gets past the boss this component sits on. Update
 * watches the z gap and, once, freezes the player, hangs the camera rig on a new pivot and starts
 * CamAnimation. CamAnimation swings the pivot round and then runs bossDashEffectCoroutine. That
 * coroutine lunges the boss at the player, restores the player's velocity, raises playerForceFlag
 * and calls GameManager.GameOver, while ReverseCamAnimation repositions the pivot. From then on,
 * Update pushes the player with an impulse every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public class MissedBossDashEffect : MonoBehaviour {
	public static MissedBossDashEffect instance;

	[HideInInspector]
	public Transform Player;
    Transform cam;

    Vector3 savedPlayerVelocity;

	[HideInInspector]
	public bool missedFlag;


	GameObject CamParent;


	bool bossDashFlag;
	bool rollOffFlag;
	[HideInInspector]
	public bool playerAddRgFlag;

	bool playerNearFlag;
	bool playerForceFlag;

	float sideImpulse;

	Quaternion camSwingRotation;
	Material assignedMat;
	/// <summary>
	/// Static, so a single miss blocks the check for every instance. Awake resets it.
	/// </summary>
	public static bool missGameOverFlag;
	void Awake(){
		instance = this;
		missGameOverFlag = false;
	}
	// Use this for initialization
	void Start () {
		Player = FindObjectOfType<LattuCollision>().gameObject.transform;
		// cam is the camera's parent, so the whole rig is moved and rotated.
		cam = FindObjectOfType<Camera>().gameObject.transform.parent;

		missedFlag = false;
		bossDashFlag = false;
		rollOffFlag = false;
		playerAddRgFlag = false;

		playerNearFlag = false;
	}
	// Update is called once per frame
	void Update () {
		// Fires once the boss is more than 2.5 units behind the player, and only while grounded
		// and in play: not after a death, nor after the win (the fallen boss stays on the road).
		if (transform.position.z - Player.gameObject.transform.position.z < -2.5f && !missedFlag && !playerForceFlag && !missGameOverFlag &&
		 GlobalValues.gameStarted && !GameManager.instance.gameOverFlag && !MovementController.instance.isLevelComplete && MovementController.instance.isGrounded) {
			missedFlag = true;
			missGameOverFlag = true;
			// Any slowed time scale is put back to 1 for the sequence.
			if(Time.timeScale < 1.0f){
				Time.timeScale = 1;
			}
			print ("Missed");
			// Stops the boss's own movement so that only this script moves it from here on.
			GetComponent<BossMovement>().enabled = false;

			transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z - 10);
			// The pivot is made at the origin, so after SetParent the rig keeps its world pose,
			// and moving the pivot carries it along. With the player at z = Pz, the rig ends at z
			// = Pz − 25 − 45 = Pz − 70.
			CamParent = new GameObject("CameraParent");
            cam.transform.SetParent(CamParent.gameObject.transform);
			cam.transform.position = new Vector3(cam.transform.position.x,cam.transform.position.y,-45);

			// For a player 10 or more units up, the pivot drops to ground level and the rig sits
			// at height 8.
			if(Player.gameObject.transform.position.y >= 10){
				cam.transform.position = new Vector3(cam.transform.position.x,8,-45);
				CamParent.gameObject.transform.position = new Vector3(Player.gameObject.transform.position.x,0,Player.gameObject.transform.position.z);
			}else{
				CamParent.gameObject.transform.position = Player.gameObject.transform.position;
			}
			CamParent.gameObject.transform.position = new Vector3(CamParent.gameObject.transform.position.x,CamParent.gameObject.transform.position.y,CamParent.gameObject.transform.position.z - 25);

			Player.gameObject.transform.GetComponent<MovementController>().enabled = false;
			cam.gameObject.transform.GetComponent<CustomSmoothFollow>().enabled = false;
            cam.gameObject.transform.GetComponent<CamController>().enabled = false;

            savedPlayerVelocity = Player.gameObject.GetComponent<Rigidbody>().velocity;
            Player.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
			// Swings 175 degrees, one way or the other depending on which side of x = 0 the player
			// is.
			if(Player.transform.position.x > 0){
				camSwingRotation = Quaternion.Euler(0, -175, 0);
			}else{
				camSwingRotation = Quaternion.Euler(0, 175, 0);
			}
			StartCoroutine(CamAnimation(camSwingRotation));
			playerAddRgFlag = true;
			// The integer overload excludes the upper bound, so the clip number is 1 to 4.
			int missClipNumber = Random.Range(1 , 5);
			if(SoundManager.instance.soundFx.isPlaying){
				SoundManager.PlayBgAudioOneShot("MissOpp" + missClipNumber);
			}else{
				SoundManager.PlaySfx("MissOpp" + missClipNumber);
			}
		}
		
		// Applied every frame once set, pushing 100 sideways away from x = 0 and 500 forward. At x
		// exactly 0, the previous sideImpulse is kept.
		if(playerForceFlag){
			if(Player.transform.position.x < 0){
				sideImpulse = -100;
			}
			if(Player.transform.position.x > 0){
				sideImpulse = 100;
			}
			Player.gameObject.GetComponent<Rigidbody>().AddForce (sideImpulse,0,500, ForceMode.Impulse);
		}
		// Once the dash has begun and the boss has reached the player, the push starts here too.
		if(transform.position.z > Player.transform.position.z - 0.5f && playerNearFlag){
			playerForceFlag = true;
		}
	}

	IEnumerator CamAnimation(Quaternion toRotation){
		float startTime = Time.time;
		float endTime = 1.3f;
        while(Time.time < startTime + endTime) {
            // Uses a fixed fraction of 3 × deltaTime per frame, so the swing eases out and may
            // stop short within 1.3 s.
            CamParent.transform.rotation =  Quaternion.Lerp(CamParent.transform.rotation, toRotation, (3.0f) * Time.deltaTime);
            yield return null;
        }
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(bossDashEffectCoroutine());

	}

	IEnumerator bossDashEffectCoroutine(){
		StopCoroutine(CamAnimation(camSwingRotation));
		float startTime = Time.time;
		float endTime = 0.4f;
		// The target is captured once, at the start of the dash.
		Vector3 toPosition = Player.transform.position;
		if(Player.transform.position.x < 0){
			transform.rotation = Quaternion.Euler(30 , 0 , 20);
		}
		if(Player.transform.position.x > 0){
			transform.rotation = Quaternion.Euler(30 , 0 , -20);
		}
		while(Time.time < startTime + endTime) {
			playerNearFlag = true;
            transform.position = Vector3.Lerp(gameObject.transform.position, toPosition, (8.0f) * Time.deltaTime);
			// Ends the dash as soon as the boss is within 0.5 units behind the player.
			if(transform.position.z > Player.transform.position.z - 0.5f){
				break;
			}
			yield return null;
		}
		StopCoroutine(bossDashEffectCoroutine());
		StartCoroutine(ReverseCamAnimation());
		Player.gameObject.GetComponent<Rigidbody>().velocity = savedPlayerVelocity;
		playerForceFlag = true;
		transform.rotation = Quaternion.Euler(0 , 0 , 0);
		// Freeing all axes lets the impulses from Update tumble the player.
		Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		GameManager.instance.GameOver();
	}

	IEnumerator ReverseCamAnimation(){
		float startTime = Time.time;
		float endTime = .5f;
        // Places the pivot 10 up and 17 ahead of the boss before easing it to a 20-degree pitch.
        CamParent.transform.position = new Vector3(CamParent.transform.position.x , 10 , gameObject.transform.position.z + 17);
		Quaternion toRotation = Quaternion.Euler(20 , 0 , 0);
        while(Time.time < startTime + endTime) {
            CamParent.transform.rotation =  Quaternion.Lerp(CamParent.transform.rotation, toRotation, (8.0f) * Time.deltaTime);
            yield return null;
        }
		yield return new WaitForSeconds(0.1f);

	}

    
}
