/*
 * Moves an opponent forward along Z at a speed fixed in Start, but only while isStartMovement is
 * set from outside. When isFarColliderEnabled is raised, Update clears it and starts a
 * drift-and-tilt coroutine to the left or right, chosen by GoLeft and GoRight, which then hands
 * off to a coroutine that returns the fourth child's tilt to zero. Every frame the X position is
 * clamped to ±8.5 unless RollOn's rollFlag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class OpponentMovement : MonoBehaviour
{
	public static OpponentMovement instance;
	public bool GoLeft;
	public bool GoRight;

	public float speedMultiplier = 0.5f;
	[HideInInspector]
	public float currSpeed;
	[HideInInspector]
	public bool isStartMovement;
	[HideInInspector]
	public bool isFarColliderEnabled;
	[HideInInspector]
	public bool isNearColliderEnabled;
    public int oppAssignedSno;
    public string oppAssignedName;
    public Sprite oppAssignedExpression;

    [Header ("PositionTransition :  - for Left + for Right")]
	public float oppMoveToPos = 2f;
	[Header ("Rotation :  - for Left + for Right")]
	public float oppMoveToRot = -25f;
    public float EndTimeXPos = 1f;
    float oppSizeMax = 260f;
    float oppSizeAdditive = 20f;
    /// <summary>
    /// Half-width of the allowed X range used by the clamp in Update.
    /// </summary>
    float restrictedX = 8.5f;
    Vector3 oppSize;
    
         

    float speed;
	float minVelocity;
	float responseVelocityMax;
	float actualCurrSpeed;
    bool isGrounded;
	Vector3 prevPosition;

    bool rollFlag;

    Vector3 oppOriginalSize;
    Vector3 oppMaxPowerUpSize;
    float MaxResMul;
    float[] setOfMuls;   
    int index;
    [HideInInspector]
    public float oppIndex;
    bool missedFlag;
    

    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        
        currSpeed = 0f;
        speed = 0;
        isStartMovement = false;
        rollFlag = false;
        minVelocity = 0.1f;
        responseVelocityMax = 0.5625f;

            // With the default speedMultiplier of 0.5, speed is 0.5625 * 0.5 = 0.28125.
            speed = responseVelocityMax * speedMultiplier;

		// Going left flips the tilt sign; for example, -25 becomes 25.
		if (GoLeft) {
			oppMoveToRot = -oppMoveToRot;
		}
		if (GoRight) {
			oppMoveToRot = oppMoveToRot;
		}
    }
    
    // Update is called once per frame
    void Update()
    {      

		if (isStartMovement) {
			actualCurrSpeed = minVelocity + speed ;
			// Per-frame step, scaled by deltaTime. Default example: 0.1 + 0.28125 = 0.38125, and
			// at 1/60 s this gives 0.38125 * 100 / 60 / 1.66 ≈ 0.383 units per frame, about 23
			// units per second.
			currSpeed = (actualCurrSpeed * Time.deltaTime * 100f) / 1.66f;

			moveOpponents ();
		}

		if (isFarColliderEnabled)
        {
            // Cleared before the coroutine starts, so each raise of the flag produces exactly one
            // drift.
            isFarColliderEnabled = false;
			// When both direction flags or neither are set, no drift starts.
			if (GoLeft && !GoRight) {
				StartCoroutine (OppMoveLeftHorizontalEffect ());
			}
			if (GoRight && !GoLeft) {
				StartCoroutine (OppMoveRightHorizontalEffect ());
			}
        }

        if (gameObject.transform.position.x > restrictedX || gameObject.transform.position.x < -restrictedX)
        {
            // While rolling, the opponent may pass beyond ±restrictedX; otherwise only X is
            // clamped, and Y and Z are kept.
            if (!RollOn.instance.rollFlag)
            {
                Vector3 clampedPos = gameObject.transform.position;
                clampedPos.x = Mathf.Clamp(clampedPos.x, -restrictedX, restrictedX);
                gameObject.transform.position = new Vector3(clampedPos.x, gameObject.transform.position.y, gameObject.transform.position.z);
            }
        }
    }
   
    void moveOpponents()
    {
        gameObject.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + (currSpeed));
    }


    IEnumerator OppMoveLeftHorizontalEffect()
    {
        float startTime = Time.time;
        

        while (Time.time < startTime + EndTimeXPos)
        {

			// The target is rebuilt each frame from the current position and currSpeed. currSpeed
			// is 0 until forward movement starts and keeps its last value after movement stops.
			// Each frame moves the fraction t of a step of currSpeed/1.2 left and currSpeed/10
			// forward, with t growing from 0 to 1 over EndTimeXPos.
			Vector3 toPos = new Vector3 (transform.position.x - currSpeed / 1.2f, transform.position.y, transform.position.z + currSpeed / 10);

			gameObject.transform.position = Vector3.Lerp (gameObject.transform.position, toPos, (Time.time - startTime)/EndTimeXPos);
			// Tilts the fourth child about Z from 0 toward oppMoveToRot in step with the drift.
			gameObject.transform.GetChild (3).localRotation = Quaternion.Lerp (Quaternion.Euler (0, 0, 0), Quaternion.Euler (0, 0, oppMoveToRot), (Time.time - startTime)/EndTimeXPos);

            yield return null;
        }




		// The loop exits with Time.time at least startTime + EndTimeXPos, which exceeds half of
		// that sum whenever the sum is positive, so the tilt reset follows the drift.
		if (Time.time > (startTime + EndTimeXPos)/2) {
			StartCoroutine(ResetOppRotation(  ));
		}
    }

	IEnumerator OppMoveRightHorizontalEffect()
	{
		float startTime = Time.time;


		while (Time.time < startTime + EndTimeXPos) {

			Vector3 toPos = new Vector3 (transform.position.x + currSpeed / 1.2f, transform.position.y, transform.position.z + currSpeed / 10);
			// Dividing by EndTimeXPos/2 makes t reach 1 at the halfway point. Lerp clamps t above
			// 1, so for the second half each frame takes the full step and the tilt holds at
			// oppMoveToRot; for example, with EndTimeXPos 1 the full tilt arrives at 0.5 s.
			gameObject.transform.position = Vector3.Lerp (gameObject.transform.position, toPos, (Time.time - startTime)/(EndTimeXPos/2));
			gameObject.transform.GetChild (3).localRotation = Quaternion.Lerp (Quaternion.Euler (0, 0, 0), Quaternion.Euler (0, 0, oppMoveToRot), (Time.time - startTime)/(EndTimeXPos/2));

			yield return null;
		}

		if (Time.time > (startTime + EndTimeXPos)/2) {
			StartCoroutine(ResetOppRotation( ));
		}
	}

	IEnumerator ResetOppRotation( )
	{
		float startTime = Time.time;

		// The reset takes a quarter of EndTimeXPos, for example 0.25 s, and then snaps to an exact
		// zero.
		while (Time.time < startTime + EndTimeXPos/4) {

			gameObject.transform.GetChild (3).localRotation = Quaternion.Lerp (Quaternion.Euler (0, 0, oppMoveToRot), Quaternion.Euler (0, 0, 0), (Time.time - startTime)/(EndTimeXPos/4));

			yield return null;
		}
		gameObject.transform.GetChild (3).localRotation = Quaternion.Euler (0, 0, 0);
	}
}
