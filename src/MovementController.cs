/*
 * Drives a physics bike rider down a level along the z axis. Start places the Rigidbody at the
 * start point. FixedUpdate scales gravity with height and pushes the rider forward while grounded,
 * and Update steers on x from the touchpad, keeps the rider in the lane and ends the level by
 * distance. Collision and trigger callbacks handle grounding, landing tilt, boosts, prop scatter,
 * pickups and falls, and hand results to GameManager, UIManager, ScoreManager and SoundManager.
 * triggerFlag is shared by the fall, camera and forward-drive code; CameraZoomLerp is the only
 * place that clears it.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Utility;

public class MovementController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so other scripts reach the rider through it; with several instances the last
	/// Awake wins.
	/// </summary>
	public static MovementController instance;
	public Transform startPoint;

    public Touchpad touchpad;

	public GameObject character;
	public GameObject dummy;
	public GameObject bike;

	private Vector3 hitForce;

	/// <summary>
	/// Thresholds such as topSpeed / 4 use integer division: 200 gives 50, /3 gives 66 and /2 gives
	/// 100, while topSpeed / 1.8f is a float, 111.1.
	/// </summary>
	public int topSpeed = 200;

	public float accelleration = 50f;
	public float brakePower = 50f;

	public GameObject scoreEffect;

	private float normalBrakePower;
	/// <summary>
	/// Set in Start to topSpeed / 4; while airborne above this forward speed, manageRigidBody
	/// applies an opposing impulse.
	/// </summary>
	private float brakeStartPoint;
	private Vector3 moveDirection = Vector3.zero;
	[HideInInspector]
	public Rigidbody playerRig;
	private float screenWidth;
	/// <summary>
	/// 0 while alive; killCharacter sets 1, which stops lane steering in Update and the gravity and
	/// grounded logic in manageRigidBody.
	/// </summary>
	private int gameOver;
	private Quaternion targetRotaion;
	/// <summary>
	/// A second pickup from a parent with the same name as the last one is ignored, so children of
	/// one collectable count once.
	/// </summary>
	private string lastCollectedName = "empty";
	private bool triggerFlag;
	private bool playerBoostJump;
	/// <summary>
	/// Altitude stage: -1 at start, 0 after any collision, then 1, 2 and 3 past y 80, 400 and 500,
	/// and 10 above 700. Tilt smoothing runs only below 1, and the landing check only when it is
	/// not 0.
	/// </summary>
	private int heightFlag;
	private float angle;
	private float degrees;
	[HideInInspector]
	public bool isGrounded;
	[HideInInspector]
	public bool isLevelComplete;
	[HideInInspector]
	public bool isDead;
	private bool reverseEnabled;
	private bool charHit;
	// Statistics 
	[HideInInspector]
	public float airTime;
	[HideInInspector]
	public float distanceCovered;

	[HideInInspector]
	public bool pointsGiven;
	bool bonusShown;
	int airTimePoints;
	public Animator bikeAnimator;

	GameObject cam;
	bool bloomLerpFlag;
	bool addForceFlag;
	Animation anim,anim2;
	bool worriedFlag;
	bool timerStart;
	float timer;
	bool jumpFlag;

	[HideInInspector]
	public bool flipFlag;
	bool followBossFlag;
	Transform lattuBoss;
	float initialX;
	int isTouched;
	int braking;
	int objectCount;
	bool recorded;
	public Transform tempRoad;

	public GameObject animObject,animObject2;
	public GameObject namePosPlane;
	public GameObject handAnimParticle;

	void Awake ()
	{
		instance = this;
		// Several lerps use Time.deltaTime * 60 as their factor, which is 1 per frame at this
		// rate.
		Application.targetFrameRate = 60;
		// Time.timeScale is global and keeps its value across scene loads, so the half-speed slow
		// motion set in killEffect is undone here.
		Time.timeScale = 1;
		// Since -1 is not 0, the first collision also runs the landing check in OnCollisionEnter,
		// which then resets this to 0.
		heightFlag = -1;
		gameOver = 0;

		// Set gravication Value.
		Physics.gravity = new Vector3( 0, -9.8f, 0 );

		bloomLerpFlag = false;
		addForceFlag = false;

		worriedFlag = false; 

	}

	void Start ()
	{
		// The camera's parent is the object that gets moved, shaken and followed, so the found
		// camera needs a parent.
		cam = Object.FindObjectOfType<Camera>().gameObject.transform.parent.gameObject;

		playerRig = transform.GetComponent<Rigidbody>();

		targetRotaion = Quaternion.identity;
		// With topSpeed 200 this is 50.
		brakeStartPoint = topSpeed / 4;
		normalBrakePower = brakePower;

		reverseEnabled = true;
		charHit = false;

		initialX = transform.position.x;

		// Statistics data
		pointsGiven = false;
		isLevelComplete = false;
		isDead = false;
		playerBoostJump = false;

		// On a restart the start point is moved to a fixed spot and the music restarts; both
		// branches put the rider on the start point.
		if (SelectedPlayerInitializer.restartFlag)
		{
			print("restartFlag " + SelectedPlayerInitializer.restartFlag);
			SelectedPlayerInitializer.restartFlag = false;
			startPoint.position = new Vector3(0f,5f,-250f);
			transform.position = startPoint.position;

			SoundManager.PlayMusic("BgMusic");
		}
		else
		{
			transform.position = startPoint.position;
		}

		if(SceneViewManager.instance.spinnerStartFlag)
		{
			SceneViewManager.instance.spinnerStartFlag = false;
		}
		// This forward velocity is replaced by zero at the end of Start, so the rider begins at
		// rest.
		playerRig.velocity = new Vector3(playerRig.velocity.x,playerRig.velocity.y,250);

		anim = animObject.GetComponent<Animation>();
		anim2 = animObject2.GetComponent<Animation>();
		handAnimParticle.SetActive(false);
		timerStart = true;
		transform.position = startPoint.position;
		jumpFlag = false;

		flipFlag = false;
		followBossFlag = false;

		// Only on level numbers that are multiples of six is the object tagged LattuBoss looked
		// up, for FollowDragon to point the camera at.
		if(LevelManager.instance.playingLevelNum % 6 == 0)
		{
			lattuBoss = GameObject.FindGameObjectWithTag("LattuBoss").transform;
		}
		playerRig.velocity = Vector3.zero;

	}

	void Update ()
	{
		// Set by a fallingDown trigger; adds a strong downward acceleration every frame from then
		// on.
		if(addForceFlag)
		{
			playerRig.AddForce(0,-500f,0,ForceMode.Acceleration);
		}

		// These static flags stay set elsewhere, but charHit is cleared by killCharacter once the
		// kill has run.
		if (WheelCollision.isWheelHit || LattuCollision.isLattuHit)
		{
			charHit = true;
		}

		if (charHit)
		{
			getHitForce();
			killCharacter();
		}

		if (GlobalValues.gameStarted)
		{
			// For example, with the start z at -250 and the rider at z 750, this is 1000.
			distanceCovered = transform.position.z - startPoint.position.z;
			if (!isLevelComplete && !isDead)
				LevelBarScript.instance.sliderUpdate((int)distanceCovered);

			// Disabling this component stops Update and FixedUpdate, so completion fires once. A run
			// already over (energy timeout, fall) rides on but is not completed.
			if (distanceCovered > GameManager.instance.levelDistance && !GameManager.instance.gameOverFlag)
			{
				GameManager.instance.LevelComplete();
				isLevelComplete = true;
				transform.GetComponent<MovementController>().enabled = false;
			}
		}

		if (gameOver == 0)
		{
			// The lane is x between -13.5 and 13.5. Outside it the rider is put back at ±13.499
			// and x velocity is pulled toward 0.5 pointing inward, with factor 0.5 at 60 fps;
			// steering resumes the next frame.
			if (transform.position.x < 13.5f && transform.position.x > -13.5f)
			{
				if (GlobalValues.gameStarted)
				{
					MovePlayerHorizontal();
				}
			}
			else if (transform.position.x < -13.5f)
			{
				transform.position = new Vector3(-13.499f, transform.position.y, transform.position.z);
				playerRig.velocity = Vector3.Lerp(playerRig.velocity, new Vector3(0.5f,playerRig.velocity.y,playerRig.velocity.z), 0.5f * Time.deltaTime * 60f);
			}
			else if (transform.position.x > 13.5f)
			{
				transform.position = new Vector3(13.499f, transform.position.y, transform.position.z);

				playerRig.velocity = Vector3.Lerp(playerRig.velocity, new Vector3(-0.5f,playerRig.velocity.y,playerRig.velocity.z), 0.5f * Time.deltaTime * 60f);
			}
		}

		// The activeSelf check keeps the hand animation from restarting every frame.
		// RewindHandAnimation turns the objects off after 2.35 s, so if the flag is still set it
		// plays again.
		if(RollOn.oppRollOnFlag)
		{
			if(!animObject.activeSelf && !animObject2.activeSelf)
			{
				animObject.SetActive(true);
				anim.Play("HandAnim");

				animObject2.SetActive(true);
				anim2.Play("HandAnim");

				if(GlobalValues.gameStarted)
					StartCoroutine(HandParticleCoroutine(0.4f));
				
				StartCoroutine(RewindHandAnimation(2.35f));
			}
		}
		else if(BossFight.bossDiedFlag)
		{
			if(!animObject.activeSelf && !animObject2.activeSelf)
			{
				animObject.SetActive(true);
				anim.Play("HandAnim");

				animObject2.SetActive(true);
				anim2.Play("HandAnim");

				if(GlobalValues.gameStarted)
					StartCoroutine(HandParticleCoroutine(0.4f));
				
				StartCoroutine(RewindHandAnimation(2.35f));
			}
		}
	}

	public void OnNamePlate()
	{
		namePosPlane.SetActive(true);
	}

	public void OffNamePlate()
	{
		namePosPlane.SetActive(false);
	}

	IEnumerator HandParticleCoroutine(float time)
	{
		yield return new WaitForSeconds(time);
		handAnimParticle.gameObject.SetActive(true);
	}

	IEnumerator HandParticleOffCoroutine(float time)
	{
		yield return new WaitForSeconds(time);
		handAnimParticle.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only turns off the hand objects if both are still active; the particle goes off 1.2 s later.
	/// </summary>
	IEnumerator RewindHandAnimation(float time)
	{
		yield return new WaitForSeconds(time);
		if(animObject.activeSelf && animObject2.activeSelf)
		{
			animObject.SetActive(false);
			animObject2.SetActive(false);

			if(GlobalValues.gameStarted)
				StartCoroutine(HandParticleOffCoroutine(1.2f));
		}
	}

	void FixedUpdate ()
	{
		manageRigidBody();
	}

	void MovePlayerHorizontal()
	{
		// The touchpad value is clamped to ±75 / timeScale, so in the 0.5 slow motion the limit is
		// ±150. The factor deltaTime * 60 is 1 at 60 fps, so x velocity takes the target in one
		// frame.
		playerRig.velocity = Vector3.Lerp(playerRig.velocity, new Vector3(Mathf.Clamp(touchpad.HorizontalValue, -75 * (1f/Time.timeScale), 75 * (1f/Time.timeScale)), playerRig.velocity.y, playerRig.velocity.z), Time.deltaTime * 60f);
	}

	void manageRigidBody ()
	{
		isTouched = 1;
		if (gameOver == 0)
		{
			if (transform.position.y > 0)
			{
				// Gravity grows with height. At y 100 it is -9.8 - 65 = -74.8. Physics.gravity is
				// global, and below y 0 the last value stays.
				Physics.gravity = new Vector3 (0, -9.8f - transform.position.y * .65f, 0);
				bloomLerpFlag = false;
				jumpFlag = false;
			}


			if (isGrounded)
			{
				airTime = 0f;
				UIManager.instance.showAirTime(false);
				if (playerRig.velocity.z < topSpeed)
				{
					if (playerRig != null && !triggerFlag)
					{
						// Runs every physics step while grounded and under top speed. Each
						// coroutine applies its force 0.1 s later, so several overlap.
						StartCoroutine(moveForward());
					}
				}
			}
			else
			{
				// The impulse is -10 times the whole velocity, y included. For example, (0, 5, 80)
				// gives (0, -50, -800).
				if (playerRig.velocity.z > brakeStartPoint)
				{
					if (playerRig.velocity.z > 10)
						playerRig.AddForce (playerRig.velocity * -10 * 1, ForceMode.Impulse);
				}

				// In FixedUpdate deltaTime is the fixed step. OnCollisionEnter reads this total on
				// landing, before the next grounded step resets it.
				airTime += Time.deltaTime;
				airTimePoints = 0;
				if (airTime > 0.5f)
				{
					UIManager.instance.showAirTime(true);
				}
			}
		}

		// The stage checks run in sequence, so one step can advance more than once: from 0 at y
		// 450 it goes to 1 and then to 2, but not to 3.
		if (heightFlag == 0)
		{
			if (transform.position.y > 80)
			{
				heightFlag = 1;
			}
		}
		if (heightFlag == 1)
		{
			if (transform.position.y > 400)
			{
				heightFlag = 2;
			}
		}
		if (heightFlag == 2)
		{
			if (transform.position.y > 500)
			{
				heightFlag = 3;
			}
		}
		// Applies from any stage below 10, including -1.
		if (heightFlag < 10)
		{
			if (transform.position.y > 700)
			{
				heightFlag = 10;
			}
		}

		// Eases the tilt toward the last ground normal only at stage -1 or 0; higher stages keep
		// the airborne rotation.
		if (heightFlag < 1)
		{
			transform.rotation = Quaternion.Lerp (transform.rotation, targetRotaion, Time.smoothDeltaTime * 10f);
		}

		angle = Mathf.Atan(playerRig.velocity.y / playerRig.velocity.x);
		degrees = angle * Mathf.Rad2Deg;
		if (degrees < 0)
		{
			degrees += 360;
		}

	}

	public void moveonTouch ()
	{
	}

	IEnumerator moveForward ()
	{
		float curSpeed = accelleration * 1f;
		yield return new WaitForSeconds(0.1f);
		if (playerRig != null)
		{
			// Speed is read after the 0.1 s wait. With topSpeed 200 and accelleration 50: below 50
			// the rider gets 200, 50 to 66 gets 150, 66 to 100 gets 100, and above 111.1 gets 50.
			// Exact boundaries and 100 to 111.1 get no force.
			if (playerRig.velocity.z < topSpeed / 4)
			{
				playerRig.AddForce (Vector3.forward * curSpeed * 4, ForceMode.Acceleration);
			}
			else
			{
				if (playerRig.velocity.z > topSpeed / 4)
				{
					if (playerRig.velocity.z < topSpeed / 3)
					{
						playerRig.AddForce (Vector3.forward * curSpeed * 3, ForceMode.Acceleration);
						yield break;
					}
				}

				if (playerRig.velocity.z > topSpeed / 3)
				{
					if (playerRig.velocity.z < topSpeed / 2)
					{
						playerRig.AddForce (Vector3.forward * curSpeed * 2, ForceMode.Acceleration);
						yield break;
					}
				}

				if (playerRig.velocity.z > topSpeed / 1.8f)
				{
					playerRig.AddForce (Vector3.forward * curSpeed, ForceMode.Acceleration);
				}
			}
		}
	}

	void OnCollisionEnter (Collision collision)
	{
		// A ground hit above 10 forward speed turns airTime into points, for example 0.73 s gives
		// 73. Slower contacts are grounded only through OnCollisionStay.
		if (collision.gameObject.tag == "ground")
		{
			if (playerRig.velocity.z > 10)
			{
				// Statistics
				pointsGiven = true;

				airTimePoints = (int)(airTime *100);

				if (airTimePoints > 0)
				{
					bonusShown = true;
					StartCoroutine(dropEffect());
				}
				isGrounded = true;
			}
		}

		if (collision.gameObject.tag == "boost")
		{
			// Forces forward speed to 250 and launches upward. BoostFlag sets playerBoostJump 0.5
			// s later, so the next ground contact in OnCollisionStay shakes the camera and plays
			// the landing sound.
			bloomLerpFlag = true;
			StartCoroutine(BoostFlag(0.5f));
			MatColorChangeScript.jumpFlag = true;

			playerRig.velocity = new Vector3(playerRig.velocity.x,playerRig.velocity.y,250);
			playerRig.AddForce(0,5000,250,ForceMode.Acceleration);
			flipFlag = true;
			// jumpFlag blocks a second count until manageRigidBody clears it on a step with y
			// above 0.
			if(!jumpFlag)
			{
				jumpFlag = true;
				GameStatistics.Jump_X_times++;
			}

			// When the sound-effect source is busy, the clip goes through PlayBgAudioOneShot
			// instead of PlaySfx.
			if(SoundManager.instance.soundFx.isPlaying)
			{
				SoundManager.PlayBgAudioOneShot("Jump");
			}
			else
			{
				SoundManager.PlaySfx("Jump");
			}
		}

		// The first contact normal becomes the target tilt used in manageRigidBody.
		ContactPoint contact = collision.contacts [0];
		Quaternion rotation = Quaternion.FromToRotation (Vector3.up, contact.normal);
		targetRotaion = rotation;

		// Check Angle of Landing.
		if (heightFlag != 0)
		{
			// Check if you landed too steep.
			float magnitude = Vector3.Magnitude(collision.impulse);
			// Allowed tilt shrinks with impact: above 300 it is 25°, above 800 it is 20°, above
			// 1000 it is 15°. An impulse of 900 at 22° falls inside the logged band, which only
			// prints.
			if (magnitude > 300)
			{
				float allowError = 25f;
				if (magnitude > 800)
				{
					allowError = 20f;
				}

				if (magnitude > 1000)
				{
					allowError = 15f;
				}
				if (rotation.eulerAngles.z > allowError && rotation.eulerAngles.z < 60)
				{
					print ("dying: " + (int)Vector3.Magnitude (collision.impulse) + " : " + (int)rotation.eulerAngles.z);
				}
			}
			// Back to 0 so the altitude stages start over for the next flight.
			heightFlag = 0;
		}
	}

	IEnumerator BoostFlag(float time)
	{
		yield return new WaitForSeconds(time);
		playerBoostJump = true;
	}

	IEnumerator dropEffect ()
	{
		// Crossfades the bike into the landing pose, then back to still after 1 s.
		bikeAnimator.CrossFade ("dropEffectBike", 1f);
		yield return new WaitForSeconds (1f);

		bikeAnimator.CrossFade ("stillBike", 1f);
		yield return new WaitForSeconds (0.2f);

		yield return new WaitForSeconds (0.7f);
	}

	void OnCollisionStay (Collision collision)
	{
		if (collision.gameObject.tag == "ground")
		{
			// Consumed on the first ground contact, so the shake and sound happen once per boost.
			if(playerBoostJump)
			{
				playerBoostJump = false;
				CamController.instance.shakeCamOnLand();
				if(SoundManager.instance.soundFx.isPlaying)
				{
					SoundManager.PlayBgAudioOneShot("landing");
				}
				else
				{
					SoundManager.PlaySfx("landing");
				}
			}
			isGrounded = true;
		}
		ContactPoint contact = collision.contacts [0];
		Quaternion rotation = Quaternion.FromToRotation (Vector3.up, contact.normal);
		targetRotaion = rotation;

	}

	void OnCollisionExit (Collision collision)
	{
		if (collision.gameObject.tag == "ground")
		{
			// If another ground piece is still touching, OnCollisionStay sets this again on the
			// next step.
			isGrounded = false;
		}
	}

	IEnumerator UpdateScoreCoroutine(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		UIManager.instance.UpdateScoreText();
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "prop")
		{
			// The loop stops at the first child that already has a Rigidbody or is a trigger.
			// Children after it stay static.
			objectCount = other.transform.childCount;
			for (int i = 0;i < other.transform.childCount; i++)
			{
				if (other.transform.GetChild(i).GetComponent<Rigidbody>() != null || other.transform.GetChild(i).tag == "propTrigger" || other.transform.GetChild(i).tag == "dropTrigger")
				{
					break;
				}
				// Each loose child gets a light, continuously checked body. removeObject strips it
				// after 1 s, and the parent with its children is destroyed at 1.5 s.
				other.transform.GetChild(i).gameObject.AddComponent<Rigidbody>();
				Rigidbody r = other.transform.GetChild(i).GetComponent<Rigidbody>();
				r.mass = 0.2f;
				r.collisionDetectionMode = CollisionDetectionMode.Continuous;
				StartCoroutine(removeObject(null, r));
			}
			Destroy(other.gameObject, 1.5f);


		}
		if (other.gameObject.tag == "prop2")
		{
			objectCount = other.transform.childCount;
			// Same scatter with heavier bodies, but only propTrigger stops it, so dropTrigger
			// children also get bodies here.
			for (int i = 0;i < other.transform.childCount; i++)
			{
				if (other.transform.GetChild(i).GetComponent<Rigidbody>() != null || other.transform.GetChild(i).tag == "propTrigger")
				{
					break;
				}
				other.transform.GetChild(i).gameObject.AddComponent<Rigidbody>();
				Rigidbody r = other.transform.GetChild(i).GetComponent<Rigidbody>();
				r.collisionDetectionMode = CollisionDetectionMode.Continuous;
				r.mass = 2f;
				StartCoroutine(removeObject(null, r));
			}
			Destroy(other.gameObject, 1.5f);


		}

		// Pushes the siblings before this trigger; they need Rigidbodies from an earlier prop or
		// prop2 entry. Random.Range(-2,2) on ints gives -2 to 1, so x is -10, -5, 0 or 5, with y 5
		// and z 80.
		if (other.gameObject.tag == "propTrigger")
		{
			Transform parent = other.transform.parent;
			for (int i = 0;i < parent.childCount; i++)
			{
				if (parent.GetChild(i).gameObject.tag == "propTrigger")
				{
					break;
				}
				parent.GetChild(i).GetComponent<Rigidbody>().AddForce(new Vector3(0.5f * Random.Range(-2,2),0.5f,8) * 10,ForceMode.Impulse);
			}
		}

		// Works on the collider's parent, so the ring collider must sit under a collectable-tagged
		// object.
		if (other.transform.parent != null && other.transform.parent.gameObject.tag == "collectable")
		{
			if (other.transform.parent.gameObject.name == lastCollectedName)
			{
				return;
			}
			else
			{
				lastCollectedName = other.transform.parent.gameObject.name;
			}
			GameObject scoreEffectObject = Instantiate (scoreEffect, other.transform.position, Quaternion.identity);
			Destroy(other.gameObject, 0.5f);
			Destroy (scoreEffectObject, 1f);
			GameManager.instance.collected();

			ScoreManager.instance.grantPoints(1f);
			// The score text refreshes 1.3 s after the points are granted.
			StartCoroutine(UpdateScoreCoroutine(1.3f));

			if(SoundManager.instance.soundFx.isPlaying)
			{
				SoundManager.PlayBgAudioOneShot("GreenRingPickup");
			}
			else
			{
				SoundManager.PlaySfx("GreenRingPickup");
			}

		}

		if (other.gameObject.tag == "fallingDead")
		{
			// An existing Rigidbody means this piece is already falling. A very heavy body is
			// added and removed after 3 s.
			if (other.transform.parent.gameObject.GetComponent<Rigidbody>() != null)
			{
				return;
			}
			Rigidbody r = other.transform.parent.gameObject.AddComponent<Rigidbody>();
			r.mass = 10000f;
			Destroy(r,3f);

		}

		// triggerFlag makes game over fire once; it also stops moveForward from being started.
		if (other.gameObject.tag == "fellDown" && !triggerFlag)
		{
			triggerFlag = true;
			GameManager.instance.GameOver();

		}

		if (other.gameObject.tag == "leftBoost")
		{
			// Sets a sideways speed of 20 and takes 1 off forward speed on entry; OnTriggerStay
			// repeats this while inside.
			playerRig.velocity = new Vector3(20,playerRig.velocity.y, playerRig.velocity.z - 1);

		}

		if (other.gameObject.tag == "rightBoost")
		{
			playerRig.velocity = new Vector3(-20,playerRig.velocity.y, playerRig.velocity.z - 1);

		}

		if (other.gameObject.tag == "boost")
		{
			StartCoroutine(BoostTrigger());
		}

		// Stops the rider and hands the camera to CameraZoomLerp. The trigger is deactivated so it
		// fires once, and its parent must exist for the tag check.
		if (other.gameObject.tag == "CamTransition" && !triggerFlag)
		{
			triggerFlag = true;
			playerRig.velocity = Vector3.zero;
			cam.GetComponent<CustomSmoothFollow>().enabled = false;
			StartCoroutine(CameraZoomLerp());

			other.gameObject.SetActive(false);
			if(other.gameObject.transform.parent.tag == "CustomizedRotatingCannons")
			{
				RotatingCannonsCoroutine.instance.camTransitionTrigger = true;
			}

		}

		if (other.gameObject.tag == "MatObjects")
		{
			
			// Renderer.material returns this renderer's own instance, so only this brick glows,
			// and it is reset 1.3 s later.
			var brickMat = other.gameObject.GetComponent<Renderer>().material;
			other.gameObject.GetComponent<Renderer>().material.SetColor("_MKGlowTexColor", ColorRefGroundBricks.instance.brickColor);
			StartCoroutine(ResetBrickMaterial(brickMat));
		}

	}

	// Holds top speed for 1.5 s, a frame at a time, then drops to topSpeed / 2.5.
	IEnumerator BoostTrigger()
	{
		float t = 0f;
		float boostDuration = 1.5f;
		while (t < boostDuration)
		{
			t += Time.deltaTime;

			playerRig.velocity = new Vector3(playerRig.velocity.x,playerRig.velocity.y, topSpeed);
			yield return null;
		}
		// With topSpeed 200 this is 80.
		playerRig.velocity = new Vector3(playerRig.velocity.x,playerRig.velocity.y, topSpeed/2.5f);
	}

	IEnumerator ResetBrickMaterial(Material brickMat)
	{
		yield return new WaitForSeconds(1.3f);
		brickMat.SetColor("_MKGlowTexColor", ColorRefGroundBricks.instance.brickResetColor);
	}

	/// <summary>
	/// Raises the camera to y 40 over 0.7 s in 0.025 s steps, snaps there, then chains into
	/// CameraZoomLerp.
	/// </summary>
	IEnumerator CameraUpLerp()
	{	
		float startTime = Time.time;
		float endTime = 0.7f;
		Vector3 toPos = new Vector3(cam.transform.position.x, 40 ,cam.transform.position.z);
		while(Time.time < startTime + endTime)
		{
			cam.transform.position = Vector3.Lerp(cam.transform.position, toPos, (Time.time - startTime) / endTime);
			yield return new WaitForSeconds(0.025f);
		}
		cam.transform.position = toPos;

		StartCoroutine(CameraZoomLerp());
	}

	IEnumerator CameraZoomLerp()
	{
		float startTime = Time.time;
		float endTime = 2f;
		float rotEndTime = 0.8f;
		Vector3 toPos = new Vector3(cam.transform.position.x, 30 ,cam.transform.position.z + 150);
		Quaternion toRotationPos = Quaternion.Euler(45f, cam.transform.eulerAngles.y, cam.transform.eulerAngles.z);
		// rotEndTime is shorter, so the loop ends at 0.8 s. Each pass spans two frames, and both
		// values are snapped to their targets afterward.
		while(Time.time < startTime + endTime && Time.time < startTime + rotEndTime)
		{
			cam.transform.position = Vector3.Lerp(cam.transform.position, toPos, (Time.time - startTime) / endTime);
			yield return null;
			cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, toRotationPos, (Time.time - startTime) / rotEndTime);
			yield return null;
		}
		cam.transform.position = toPos;
		cam.transform.rotation = toRotationPos;
		// After a 2 s hold, the boss damage bar is enabled, following resumes at a 15° pitch, and
		// triggerFlag is cleared.
		yield return new WaitForSeconds(2f);

		BossFight.damageBarFlag = true;
		cam.GetComponent<CustomSmoothFollow>().enabled = true;
		cam.transform.rotation = Quaternion.Euler(15f, cam.transform.eulerAngles.y, cam.transform.eulerAngles.z);
		triggerFlag = false;

	}

	IEnumerator FollowDragonCoroutine()
	{
		float startTime = Time.time;
		float endTime = 1.5f;
		Vector3 toPos = new Vector3(cam.transform.position.x, cam.transform.position.y ,cam.transform.position.z + 50);
		while(Time.time < startTime + endTime)
		{
			// Eases a fixed 1.5 * deltaTime of the remaining gap each frame, then snaps 50 ahead
			// after 1.5 s.
			cam.transform.position = Vector3.Lerp(cam.transform.position, toPos, 1.5f * Time.deltaTime);
			yield return null;
		}
		cam.transform.position = toPos;
	}


	void FollowDragon()
	{
		followBossFlag = true;
		// Points the follow camera at the boss, farther up than the player view that
		// FollowBackPlayerAgain restores.
		cam.GetComponent<CustomSmoothFollow>().bike = lattuBoss;
		cam.GetComponent<CustomSmoothFollow>().target = lattuBoss;
		cam.GetComponent<CustomSmoothFollow>().distance = 22;
		cam.GetComponent<CustomSmoothFollow>().height = 25;
		cam.GetComponent<CustomSmoothFollow>().enabled = true;
	}

	void FollowBackPlayerAgain()
	{
		followBossFlag = false;
		cam.GetComponent<CustomSmoothFollow>().enabled = false;
		cam.GetComponent<CustomSmoothFollow>().bike = gameObject.transform;
		// The follow target is found by the followTarget tag, so that object must exist when this
		// runs.
		cam.GetComponent<CustomSmoothFollow>().target = GameObject.FindGameObjectWithTag("followTarget").transform;
		cam.GetComponent<CustomSmoothFollow>().distance = 25;
		cam.GetComponent<CustomSmoothFollow>().height = 8f;
		cam.GetComponent<CustomSmoothFollow>().enabled = true;
	}

	void OnTriggerStay (Collider other)
	{

		if (other.gameObject.tag == "leftBoost")
		{
			playerRig.velocity = new Vector3(20,playerRig.velocity.y, playerRig.velocity.z - 1);

		}

		if (other.gameObject.tag == "rightBoost")
		{
			playerRig.velocity = new Vector3(-20,playerRig.velocity.y, playerRig.velocity.z - 1);

		}

		// Stops the rider, enables the extra downward force, and makes tempRoad's collider a
		// trigger so the rider drops through it.
		if (other.gameObject.tag == "fallingDown" && !triggerFlag)
		{
			triggerFlag = true;
			playerRig.velocity = Vector3.zero;
			addForceFlag = true;
			if(tempRoad.gameObject.tag == "ground")
			{
				tempRoad.gameObject.GetComponent<BoxCollider>().isTrigger = true;
			}
		}
	}

	IEnumerator removeObject (GameObject obj, Rigidbody rig)
	{
		yield return new WaitForSeconds (1f);
		// Each reference is checked because the rig or object may already be destroyed.
		if (rig != null)
		{
			Destroy(rig);
		}
		if (obj != null)
		{
			Destroy (obj, 0.5f);
		}
	}

	void getHitForce ()
	{
		// Only the velocity at the first hit is kept.
		if (recorded)
			return;
		hitForce = playerRig.velocity;
		recorded = true;
	}


	void killCharacter ()
	{
		character.SetActive(false);
		dummy.SetActive(true);
		killEffect();

		Handheld.Vibrate ();
		gameOver = 1;
		GameManager.instance.GameOver();
		isDead = true;
		// Also clears the static hit flags so a later run does not start as hit.
		CharacterCollision.isCharacterHit = false;
		charHit = false;
	}

	void killEffect ()
	{
		iTween.ShakePosition(cam, new Vector3(2f, 1f, 0), 0.6f);
		// Random.RandomRange(-1,1) on ints gives -1 or 0, so the bike impulse is (-15 or 0, 90,
		// 30) and the dummy's is (-10 or 0, 60, 40). The dummy must already have a Rigidbody.
		bike.AddComponent<Rigidbody> ();
		Time.timeScale = 0.5f;
		bike.GetComponent<Rigidbody>().AddForce(new Vector3((5) * Random.RandomRange(-1,1) , 30,10) * 3, ForceMode.Impulse);
		dummy.GetComponent<Rigidbody>().AddForce(new Vector3((5) * Random.RandomRange(-1,1) , 30,20) * 2, ForceMode.Impulse);

		if ( cam.GetComponent<CustomSmoothFollow>() != null)
		{
			cam.GetComponent<CustomSmoothFollow>().enabled = false;
		}
		// Disabling this component does not stop the current call; killCharacter still finishes
		// after this returns.
		transform.GetComponent<MovementController>().enabled = false;
		bike.GetComponent<MeshCollider>().enabled = true;
		if (bikeAnimator != null)
		{
			bikeAnimator.enabled = false;
		}
		transform.GetComponent<SphereCollider>().enabled = false;
		Destroy(GetComponent<Rigidbody>());
	}

	public void moveToGameplay(Vector3 toPoint)
	{
		// Moves to toPoint's x and z at the current height.
		transform.position = new Vector3(toPoint.x, transform.position.y, toPoint.z);
		transform.position = Vector3.Lerp(transform.position , new Vector3(transform.position.x, transform.position.y, transform.position.z), 0.7f);
	}

	public void moveToHome(Vector3 toPoint)
	{
		// Forward speed 250, placed at y 1. At 60 fps the lerp factor is 1, so x goes straight to
		// 0.
		playerRig.velocity = new Vector3(playerRig.velocity.x,playerRig.velocity.y,250f);
		transform.position = new Vector3( toPoint.x, 1f, toPoint.z);
		transform.position = Vector3.Lerp(transform.position , new Vector3(0, transform.position.y, transform.position.z), Time.deltaTime * 60f);
	}
}
