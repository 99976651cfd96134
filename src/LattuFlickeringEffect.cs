/*
 * Spins the object in an endless chain of four coroutines. Each one eases the rotation over 0.1
 * seconds, tilting on z to the left angle, back to level, to the right angle, then level again.
 * The tilt starts at 7, 15 or 10 degrees depending on isOpponent and isBoss. Each pass after the
 * first narrows it by one degree per side. Once a side passes zero, the component stops its
 * coroutines and disables itself.
 */
using UnityEngine;
using System.Collections;

public class LattuFlickeringEffect : MonoBehaviour
{
    float RightRotateAngle;
    float LeftRotateAngle;
    float StartRotation;
    int cycleCount;
    bool tiltLimitReached;
    public bool isOpponent = true;

    float endTime = 0.1f;
    /// <summary>
    /// With a multiplier of 90, the yaw targets -2025, -4050, -6075 and -8100 degrees wrap to 135,
    /// 270, 45 and 0.
    /// </summary>
    float rotationMultiplier = 90;
    public bool isBoss;

    void Start ()
    {
        StartRotation = 0;
        if (isOpponent)
        {
            LeftRotateAngle = -7;
            RightRotateAngle = 7;

        }
        else if (isBoss)
        {
            LeftRotateAngle = -15;
            RightRotateAngle = 15;
        }
        else
        {
            LeftRotateAngle = -10;
            RightRotateAngle = 10;
        }

        StartCoroutine(FirstTransition());
    }

	void Update ()
    {

    }

    IEnumerator FirstTransition()
    {
        // For an opponent, -7 rises to 0 over seven passes. The eighth pass makes it 1, which
        // trips the check below and ends the effect.
        if (cycleCount > 0)
        {
            LeftRotateAngle++;
            RightRotateAngle--;
        }
        if (LeftRotateAngle > 0 || RightRotateAngle < 0)
        {
            LeftRotateAngle = 0;
            RightRotateAngle = 0;
            StopAllCoroutines();
            tiltLimitReached = true;
            transform.gameObject.transform.GetComponent<LattuFlickeringEffect>().enabled = false;
        }
        float startTime = Time.time;


        while (Time.time < startTime + endTime)
        {
            transform.rotation = Quaternion.Lerp (Quaternion.Euler (0, 0, StartRotation), Quaternion.Euler (0, -22.5f * rotationMultiplier, LeftRotateAngle), (Time.time - startTime) / endTime);
            yield return null;
        }
        transform.rotation = Quaternion.Euler(0, -22.5f * rotationMultiplier, LeftRotateAngle);
        // Each step starts its successor as it finishes, so only one step is driving the rotation
        // at a time.
        StartCoroutine(SecondTransition());

    }

    IEnumerator SecondTransition()
    {
        float startTime = Time.time;
        while (Time.time < startTime + endTime)
        {
            transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, -22.5f * rotationMultiplier, LeftRotateAngle), Quaternion.Euler(0, -45 * rotationMultiplier, StartRotation), (Time.time - startTime) / endTime);
            yield return null;
        }
        transform.rotation = Quaternion.Euler(0, -45 * rotationMultiplier, StartRotation);
        StartCoroutine(ThirdTransition());
    }

    IEnumerator ThirdTransition()
    {
        float startTime = Time.time;
        while (Time.time < startTime + endTime)
        {
            transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, -45 * rotationMultiplier, StartRotation), Quaternion.Euler(0, -67.5f * rotationMultiplier, RightRotateAngle), (Time.time - startTime) / endTime);
            yield return null;
        }
        transform.rotation = Quaternion.Euler(0, -67.5f * rotationMultiplier, RightRotateAngle);
        StartCoroutine(FourthTransition());
    }

    IEnumerator FourthTransition()
    {
        float startTime = Time.time;
        while (Time.time < startTime + endTime)
        {
            transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, -67.5f * rotationMultiplier, RightRotateAngle), Quaternion.Euler(0, -90 * rotationMultiplier, StartRotation), (Time.time - startTime) / endTime);
            yield return null;
        }
        transform.rotation = Quaternion.Euler(0, -90 * rotationMultiplier, StartRotation);

        if (!tiltLimitReached)
        {
            cycleCount++;
        }

        StartCoroutine(FirstTransition());
    }

  

}
