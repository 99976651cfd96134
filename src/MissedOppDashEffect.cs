/*
 * When this opponent falls more than 2.5 units behind the grounded player during a live game,
 * Update runs a one-shot "missed" sequence. It freezes player control and the follow cameras,
 * hangs the camera under a new pivot placed behind the player and starts CamAnimation. That
 * coroutine chains into oppDashEffectCoroutine, which rams the opponent into the player and then
 * starts ReverseCamAnimation, restores the player's velocity, sets playerForceFlag and ends the
 * game. The static missGameOverFlag, cleared in Awake, stops any other instance from starting the
 * sequence once one has.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Utility;


public class MissedOppDashEffect : MonoBehaviour {

/// <summary>
/// Assigned in Awake, so with several opponents it refers to whichever ran Awake last.
/// </summary>
public static MissedOppDashEffect instance;

[HideInInspector]
public Transform Player;
Transform cam;
/// <summary>
/// Captured when the miss starts and put back once the dash ends, so the player resumes with the
/// motion it had before being frozen.
/// </summary>
Vector3 savedPlayerVelocity;

[HideInInspector]
public bool missedFlag;

GameObject CamParent;

bool oppDashFlag;
bool rollOffFlag;

[HideInInspector]
public bool playerAddRgFlag;
bool playerNearFlag;
bool playerForceFlag;

float sideImpulse;

/// <summary>
/// Picked from the player's x band in Update and handed to CamAnimation.
/// </summary>
Quaternion camSwingRotation;

Material assignedMat;


public static bool missGameOverFlag;
/// <summary>
/// Read from PlayerPrefs in Start; the miss sequence writes 1 to that key.
/// </summary>
public static int firstOppMissFlag;

bool isPlayerHit;

	void Awake () {
		instance = this;
		missGameOverFlag = false;

	}

	// Use this for initialization
	void Start () {
		// Both lookups must find an object, otherwise dereferencing the null result throws.
		Player = FindObjectOfType<LattuCollision> ().gameObject.transform;
		cam = FindObjectOfType<CustomSmoothFollow>().gameObject.transform;
		missedFlag = false;
		oppDashFlag = false;
		rollOffFlag = false;
		playerAddRgFlag = false;
		playerNearFlag = false;
		isPlayerHit = false;
		firstOppMissFlag = PlayerPrefs.GetInt("FirstOppMissed");

		foreach(Transform child in this.gameObject.transform.GetComponentsInChildren<Transform>())
		{
			if(child.gameObject.tag == "OppFacialExpr")
			{
				assignedMat = child.gameObject.GetComponent<Renderer>().material;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		// A negative z difference means the opponent is behind; with the opponent at z 10 and the
		// player at z 13 the difference is -3, below -2.5, so the sequence starts.
		if(this.gameObject.transform.position.z - Player.gameObject.transform.position.z < -2.5f && !missedFlag && !playerForceFlag && !missGameOverFlag && GlobalValues.gameStarted && !GameManager.instance.gameOverFlag && MovementController.instance.isGrounded)
		{
			print("entering If");
			
			missedFlag = true;
			missGameOverFlag = true;


			// Restores normal time so the coroutines driven by Time.time and deltaTime run at full
			// speed.
			if(Time.timeScale < 1)
			{
				Time.timeScale = 1.0f;
			}


			// The key is written only when this opponent shares its name with the first entry of
			// the opponents list and the key is not already 1.
			if (CheckPositionManager.instance.opponents [0].gameObject.name == this.gameObject.name && firstOppMissFlag != 1) 
			{
				PlayerPrefs.SetInt("FirstOppMissed", 1);
				print (" 1st Opp Missed ");
			}
			else
				print ("Missed");
			GetComponent<OpponentMovement> ().enabled = false;
			// Pulling the opponent 10 units back gives it room for the dash toward the player.
			transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - 10);

			CamParent = new GameObject("CameraParent");

			// The new pivot starts at the origin, so the camera position set next becomes its
			// offset, and later moves and rotations of the pivot carry the camera along.
			cam.SetParent(CamParent.transform);
			cam.position = new Vector3(cam.position.x, cam.position.y, -45);

			//Regulating animation based on player's height
			if(Player.gameObject.transform.position.y >= 10.0f)
			{
				cam.transform.position = new Vector3(cam.transform.position.x, 8.0f, -45.0f);
				CamParent.transform.position = new Vector3 (Player.position.x, 0.0f, Player.position.z);
			}
			else
				CamParent.transform.position = Player.position;

			CamParent.transform.position = new Vector3(CamParent.transform.position.x, CamParent.transform.position.y, CamParent.transform.position.z - 25);
			// These scripts are turned off so they do not drive the player or camera while the
			// coroutines animate them.
			Player.gameObject.transform.GetComponent<MovementController> ().enabled = false;
			cam.GetComponent<CustomSmoothFollow>().enabled = false;
			cam.GetComponent<CamController>().enabled = false;

			savedPlayerVelocity = Player.GetComponent<Rigidbody> ().velocity;
			Player.GetComponent<Rigidbody> ().velocity = Vector3.zero;

			// Depends on child order: child 5 must exist and hold a BoxCollider.
			this.gameObject.transform.GetChild(5).GetComponent<BoxCollider>().isTrigger = false;

			this.gameObject.transform.GetChild(5).transform.position += new Vector3(0.0f, 0.0f, 150.0f);

			foreach(Transform child in Player.GetComponentsInChildren<Transform>())
			{
				if(child.gameObject.name == "Timer" && child.gameObject.activeSelf == true)
				{
					child.gameObject.SetActive(false);
				}
			}

			foreach(Transform child in this.gameObject.transform.GetComponentsInChildren<Transform>())
			{
				if(child.gameObject.tag == "OppFacialExpr")
				{
					child.gameObject.GetComponent<MeshRenderer>().material = assignedMat;
				}
			}

			// x above 1.5 gives -175, below -1.5 gives 175, and anything strictly between them
			// except 0 gives -179. For example, x = 0.8 gives -179. At exactly 0 or ±1.5 no branch
			// runs and the previous value is kept.
			if (Player.transform.position.x > 1.5f) {
				camSwingRotation = Quaternion.Euler (0, -175f, 0);
			}
			
			if (Player.transform.position.x < -1.5f) {
				camSwingRotation = Quaternion.Euler (0, 175, 0);
			}
			
			if (Player.transform.position.x > 0) {
				if (Player.transform.position.x < 1.5f) {
					camSwingRotation = Quaternion.Euler (0, -179, 0);
				}
			}
			
			if (Player.transform.position.x < 0) {

				if (Player.transform.position.x > -1.5f) {
					camSwingRotation = Quaternion.Euler (0, -179, 0);
				}
			}

			StartCoroutine (CamAnimation (camSwingRotation));
			playerAddRgFlag = true;

			//randomized dialogues for opp missed
			int randomChooser = Random.Range (1, 5);
			if (SoundManager.instance.soundFx.isPlaying)
				SoundManager.PlayBgAudioOneShot ("MissOpp" + randomChooser);
			else
				SoundManager.PlaySfx ("MissOpp" + randomChooser);

		}

		// The impulse is added every frame while this flag is set. At x = 0 sideImpulse keeps its
		// previous value, which starts at 0.
		if(playerForceFlag)
		{
			// isPlayerHit limits the vibration to the first frame of the push.
			if(!isPlayerHit)
			{
				isPlayerHit = true;
				Handheld.Vibrate();
			}
			if (Player.transform.position.x < 0) {
				sideImpulse = -100.0f;
			}
			
			if (Player.transform.position.x > 0) {
				sideImpulse = 100.0f;
			}
			// The forward push of 500 is an impulse, so it grows with frame count, not elapsed
			// time.
			Player.gameObject.GetComponent<Rigidbody>().AddForce(sideImpulse, 0.0f, 500.0f, ForceMode.Impulse);

		}

		// playerNearFlag is only set inside the dash loop, so this check can start the push only
		// once the dash has begun.
		if(transform.position.z > Player.transform.position.z - 0.5f && playerNearFlag)
		{
			playerForceFlag = true;

		}
	}

	IEnumerator CamAnimation(Quaternion toRotation)
	{

		float startTime = Time.time;

		// The lerp factor of 3·deltaTime eases toward the target without promising to reach it in
		// 1.3 s; after a 0.1 s pause the dash begins.
		float endTime = 1.3f;

		while (Time.time < startTime + endTime)
		{

			CamParent.transform.rotation =
				Quaternion.Lerp(CamParent.transform.rotation, toRotation, 3.0f * Time.deltaTime);


			yield return null;
		}

		yield return new WaitForSeconds(0.1f);

		StartCoroutine (oppDashEffectCoroutine ());
	}

	IEnumerator oppDashEffectCoroutine()
	{

		StopCoroutine(CamAnimation (camSwingRotation));

		float startTime = Time.time;	
		
		float endTime = 0.4f;
		
		// Captured once, so the opponent heads for where the player stood when the dash began.
		Vector3 toPosition = Player.transform.position;

		this.gameObject.transform.GetChild(3).GetComponent<RollOn>().enabled = false;

		// Rolls the opponent 20 degrees toward the player's side; at x = 0 its rotation is left
		// unchanged.
		if(Player.transform.position.x < 0.0f)
		{
			this.transform.rotation = Quaternion.Euler(new Vector3(30, 0, 20));
		}
		if(Player.transform.position.x > 0.0f)
		{
			this.transform.rotation = Quaternion.Euler(new Vector3(30, 0, -20));
		}

		// For up to 0.4 s the opponent moves 8·deltaTime of the remaining gap each frame, stopping
		// early once it is within 0.5 units of the player's z.
		while (Time.time < startTime + endTime)
		{
			playerNearFlag = true;
			this.transform.position = Vector3.Lerp(this.gameObject.transform.position, toPosition, 8.0f * Time.deltaTime);
			
			if(this.transform.position.z > Player.transform.position.z - 0.5f)
				break;

			yield return null;
		}

		StopCoroutine(oppDashEffectCoroutine());
		
		StartCoroutine(ReverseCamAnimation());
		
		Player.gameObject.GetComponent<Rigidbody> ().velocity = savedPlayerVelocity;
		
		playerForceFlag = true;

		this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

		Player.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;

		this.gameObject.transform.GetChild(3).transform.localRotation = Quaternion.Euler(new Vector3(0, this.transform.localRotation.y, 0));
		
		// Runs whether the loop ended by timeout or by reaching the player.
		GameManager.instance.GameOver();
	}


	IEnumerator ReverseCamAnimation()
	{
		
		float startTime = Time.time;
		
		float endTime = 0.5f;

		// For 0 < |x| < 5 and for |x| > 5.2 the pivot moves to height 10, 17 units ahead of the
		// opponent; above 5.2 its x is mirrored. At x = 0 and for 5 ≤ |x| ≤ 5.2 it stays put.
		if(Player.transform.position.x > 0.0f)
		{
			if(Player.transform.position.x < 5.0f)
			{
				CamParent.transform.position = new Vector3(CamParent.transform.position.x, 10.0f, this.gameObject.transform.position.z + 17);
			}
		}
		
		if(Player.transform.position.x < 0.0f)
		{
			if(Player.transform.position.x > -5.0f)
			{
				CamParent.transform.position = new Vector3(CamParent.transform.position.x, 10.0f, this.gameObject.transform.position.z + 17);
			}
		}
		
		if(Player.transform.position.x > 5.2f)
		{
			CamParent.transform.position = new Vector3(-CamParent.transform.position.x, 10.0f, this.gameObject.transform.position.z + 17);
		}
		
		if(Player.transform.position.x < -5.2f)
		{
			CamParent.transform.position = new Vector3(CamParent.transform.position.x, 10.0f, this.gameObject.transform.position.z + 17);
		}

		// Pitches the pivot toward 20 degrees over 0.5 s at 8·deltaTime per frame.
		Quaternion toRotation = Quaternion.Euler(new Vector3(20, 0, 0));
		
		while (Time.time < startTime + endTime)
		{
			
			CamParent.transform.rotation =
				Quaternion.Lerp(CamParent.transform.rotation, toRotation, 8.0f * Time.deltaTime);
			
			
			yield return null;
		}
		
		yield return new WaitForSeconds(0.1f);
	}



}
