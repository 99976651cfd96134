/*
 * Swings a hammer handle between rest and a fixed angle using chained coroutines. Start sets an
 * angle for each flag and starts the matching swing. The left and right chains loop without end:
 * down over endTime, hold 1.2 s, back over ReverseEndTime, rest 0.5 s, then repeat. The forward
 * chain goes down and back once. Each step sets the handle's world rotation directly, replacing
 * any other rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HammerEffect : MonoBehaviour {

    public Transform handle;

    public bool rotateLeft;
    public bool rotateRight;
    public bool rotateForward;

    float rotateAngleLeft;
    float rotateAngleRight;
    float rotateAngleForward;

    /// <summary>
    /// Length of the down swing in seconds; with the defaults one left or right cycle lasts 1 + 1.2
    /// + 0.5 + 0.5 = 3.2 s.
    /// </summary>
    public float endTime = 1f;
    public float ReverseEndTime = 0.5f;

    // Use this for initialization
    void Start ()
    {
        if(rotateLeft)
        {
            rotateAngleLeft = 88f;
        }
        if (rotateRight)
        {
            rotateAngleRight = -88f;
        }
        if (rotateForward)
        {
            rotateAngleForward = -82f;
        }

        // If several flags are set, several chains run at once and all write the same handle
        // rotation, so the last one to run in a frame decides it.
        if (rotateLeft)
        {
            StartCoroutine(HammerDownLeft());
        }
        if (rotateRight)
        {
            StartCoroutine(HammerDownRight());
        }
        if (rotateForward)
        {
            StartCoroutine(HammerDownRightForward());
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Each Space press restarts the swing as a left loop, in place of the running one.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Every link in a chain is started on this component, so StopAllCoroutines halts
            // whichever chain is running.
            StopAllCoroutines();
            StartCoroutine(HammerDownLeft());
        }
    }


    IEnumerator HammerDownLeft()
    {
        float startTime = Time.time;
        
        while (Time.time < startTime + endTime)
        {
            // The fraction runs from 0 toward 1 over endTime, so the swing is linear in time;
            // halfway through a 1 s left swing the handle is at 44 degrees.
            handle.transform.rotation = Quaternion.Lerp(
                Quaternion.Euler(0f, 0f, 0f),
                Quaternion.Euler(0f, 0f, rotateAngleLeft),
                (Time.time - startTime) / endTime);
            yield return null;
        }

        // The loop can exit a frame before the fraction reaches 1, so the end angle is set exactly
        // before the hold.
        handle.transform.rotation = Quaternion.Euler(0f, 0f, rotateAngleLeft);

        yield return new WaitForSeconds(1.2f);
        
        // The chain continues because each coroutine starts the next one just before it returns.
        StartCoroutine(ReverseHammerDownLeft());
    }

    IEnumerator ReverseHammerDownLeft()
    {
        float startTime = Time.time;

        while (Time.time < startTime + ReverseEndTime)
        {
            handle.transform.rotation = Quaternion.Lerp(
                Quaternion.Euler(0f, 0f, rotateAngleLeft),
                Quaternion.Euler(0f, 0f, 0f),
                (Time.time - startTime) / ReverseEndTime);
            yield return null;
        }

        handle.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(HammerDownLeft());
    }

    IEnumerator HammerDownRight()
    {
        float startTime = Time.time;

        while (Time.time < startTime + endTime)
        {
            handle.transform.rotation = Quaternion.Lerp(
                Quaternion.Euler(0f, 0f, 0f),
                Quaternion.Euler(0f, 0f, rotateAngleRight),
                (Time.time - startTime) / endTime);
            yield return null;
        }
        handle.transform.rotation = Quaternion.Euler(0f, 0f, rotateAngleRight);

        yield return new WaitForSeconds(1.2f);

        StartCoroutine(ReverseHammerDownRight());
    }

    IEnumerator ReverseHammerDownRight()
    {
        float startTime = Time.time;

        while (Time.time < startTime + ReverseEndTime)
        {
            handle.transform.rotation = Quaternion.Lerp(
                Quaternion.Euler(0f, 0f, rotateAngleRight),
                Quaternion.Euler(0f, 0f,0f),
                (Time.time - startTime) / ReverseEndTime);
            yield return null;
        }

        handle.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(HammerDownRight());
    }

    IEnumerator HammerDownRightForward()
    {
        float startTime = Time.time;

        while (Time.time < startTime + endTime)
        {
            handle.transform.rotation = Quaternion.Lerp(
                Quaternion.Euler(0f, 0f, 0f),
                Quaternion.Euler(rotateAngleForward, 0f, 0f),
                (Time.time - startTime) / endTime);
            yield return null;
        }
        handle.transform.rotation = Quaternion.Euler(rotateAngleForward, 0f, 0f);

        yield return new WaitForSeconds(1.2f);

        StartCoroutine(ReverseHammerDownRightForward());
    }

    IEnumerator ReverseHammerDownRightForward()
    {
        float startTime = Time.time;

        while (Time.time < startTime + ReverseEndTime)
        {
            handle.transform.rotation = Quaternion.Lerp(
                Quaternion.Euler(rotateAngleForward, 0f, 0f),
                Quaternion.Euler(0f, 0f, 0f),
                (Time.time - startTime) / ReverseEndTime);
            yield return null;
        }

        handle.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
    }
}
