/*
 * Drives a boss that moves forward and can swerve to one side. While isStartMovement is true,
 * Update pushes the object along z each frame. When isTurnColliderEnabled is raised, the flag is
 * cleared, and if exactly one of GoLeft and GoRight is set, a swerve coroutine slides the object
 * by moveX and moveZ while tilting bossChild. ResetOppRotation then levels the tilt, and
 * OffVehicle stops forward motion 0.2 s later. While BossFight still has hits left, x is held
 * within plus or minus restrictedX.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossMoveLeftRight : MonoBehaviour
{
    public static BossMoveLeftRight instance = null;

    public Transform bossChild;
    public bool GoLeft;
    public bool GoRight;
    [Header("PositionTransition :  - for Left + for Right")]
    public float oppMoveToPos = 2f;
    [Header("Rotation :  - for Left + for Right")]
    public float oppMoveToRot = -25f;
    public float speedMultiplier = 0.5f;

    public float EndTimeXPos = 2f;

    [HideInInspector]
    public float currSpeed;
    [HideInInspector]
    public bool isStartMovement;
    [HideInInspector]
    public bool isTurnColliderEnabled;

    [HideInInspector]
    public float moveX;
    [HideInInspector]
    public float moveZ;

    private Vector3 oppSize;
    private float speed;
    private float minVelocity;
    private float responseVelocityMax;
    private float actualCurrSpeed;
    private bool isGrounded;
    private Vector3 prevPosition;
    private bool rollFlag;
    private Vector3 oppOriginalSize;
    private Vector3 oppMaxPowerUpSize;

    private float oppSizeMax = 260;
    private float oppSizeAdditive = 20;

    private float MaxResMul;
    private float[] setOfMuls;
    private int index;

    private float restrictedX = 8.5f;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        currSpeed = 0.0f;
        speed = 0.0f;
        isStartMovement = false;

        rollFlag = false;

        minVelocity = 0.1f;
        responseVelocityMax = 0.5625f;

        // With the defaults this is 0.5625 * 0.5 = 0.28125.
        speed = responseVelocityMax * speedMultiplier;

        // With the default of -25, GoLeft flips the value to 25, so the left swerve's
        // -oppMoveToRot tilts to -25 degrees on z; GoRight leaves the value as set.
        if(GoLeft)
        {
            oppMoveToRot = -oppMoveToRot;
        }
        if (GoRight)
        {
            oppMoveToRot = oppMoveToRot;
        }
    }

    void Update()
    {
        if (isStartMovement)
        {
            actualCurrSpeed = minVelocity + speed;

            // With the default multipliers, (0.1 + 0.28125) * 100 / 1.66 is about 22.97 units per
            // second, or about 0.38 per frame at 60 fps.
            currSpeed = actualCurrSpeed * Time.deltaTime * 100.0f / 1.66f;
            moveOpponents();
        }

        if(isTurnColliderEnabled)
        {
            isTurnColliderEnabled = false;
            // If both directions or neither are set, no swerve starts, but the flag is still
            // consumed.
            if (GoLeft && !GoRight)
            {
                StartCoroutine(OppMoveLeftHorizontalEffect());
            }
            if (GoRight && !GoLeft)
            {
                StartCoroutine(OppMoveRightHorizontalEffect());
            }
        }

        if (gameObject.transform.position.x > restrictedX || gameObject.transform.position.x < -restrictedX)
        {
            if (BossFight.instance.count_Die > 0)
            {
                gameObject.transform.position = new Vector3(Mathf.Clamp(gameObject.transform.position.x, -restrictedX, restrictedX),
                gameObject.transform.position.y, gameObject.transform.position.z);
            }
        }
    }

    void moveOpponents()
    {
        gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + currSpeed);
    }

    IEnumerator OppMoveLeftHorizontalEffect()
    {

        float startTime = Time.time;

        while (Time.time < startTime + EndTimeXPos)
        {
            // The target is rebuilt from the current position each frame, so it always stays moveX
            // ahead. t rises from 0 to 1 over EndTimeXPos, so 1 s into a 2 s window the object
            // moves halfway to a point moveX away.
            var toPos = new Vector3(transform.position.x - moveX, transform.position.y, transform.position.z + moveZ);

            this.gameObject.transform.position = Vector3.Lerp(this.gameObject.transform.position, toPos, (Time.time - startTime) / EndTimeXPos);
            bossChild.localRotation = Quaternion.Lerp(Quaternion.Euler(0, 0, 0), Quaternion.Euler(0f, 0f, -oppMoveToRot), (Time.time - startTime) / EndTimeXPos);
            yield return null;
        }
        // After the loop, Time.time is at least startTime + EndTimeXPos, which is greater than
        // half of itself for any positive value, so the reset runs.
        if (Time.time > (startTime + EndTimeXPos) / 2)
        {
            StartCoroutine(ResetOppRotation());
        }
    }

    IEnumerator OppMoveRightHorizontalEffect()
    {

        float startTime = Time.time;

        while (Time.time < startTime + EndTimeXPos)
        {
            var toPos = new Vector3(transform.position.x + moveX, transform.position.y, transform.position.z + moveZ);
            // Dividing by half the window makes t reach 1 at the midpoint. Lerp clamps t, so from
            // then on the object takes the full step each frame and the tilt holds its end angle.
            this.gameObject.transform.position = Vector3.Lerp(this.gameObject.transform.position, toPos, (Time.time - startTime) / (EndTimeXPos / 2f));
            bossChild.localRotation = Quaternion.Lerp(Quaternion.Euler(0, 0, 0), Quaternion.Euler(0f, 0f, oppMoveToRot), (Time.time - startTime) / (EndTimeXPos / 2f));
            yield return null;
        }
        if (Time.time > (startTime + EndTimeXPos) / 2)
        {
            StartCoroutine(ResetOppRotation());
        }
    }

    IEnumerator ResetOppRotation()
    {
        float startTime = Time.time;
        Quaternion swerveRot = bossChild.localRotation;

        while (Time.time < startTime + EndTimeXPos / 4f)
        {
            // Unwinds the tilt the swerve left (either side) over a quarter of EndTimeXPos, then
            // snaps to zero so no leftover angle remains.
            bossChild.localRotation = Quaternion.Lerp(swerveRot, Quaternion.Euler(0,0,0), (Time.time - startTime) / (EndTimeXPos / 4f));
            yield return null;
        }
        bossChild.localRotation = Quaternion.Euler(0, 0, 0);

        StartCoroutine(OffVehicle(0.2f));
    }

    IEnumerator OffVehicle(float timeToOff)
    {
        yield return new WaitForSeconds(timeToOff);
        isStartMovement = false;
    }
}
