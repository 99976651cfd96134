/*
 * Swings a hammer without end through chained coroutines. Each step lerps the rotation over a
 * fixed time, snaps to the end angle, may wait, and then starts the next step, so one step is
 * running at a time and the cycle repeats for as long as the object runs coroutines. rotateLeft
 * swings about Z between -40 and 40 degrees, and rotateRight does the same inside a frame turned
 * 180 degrees about Y. pingPong, used only when neither direction is set, swings -40 to 40, back
 * to -40, then to -125 and back to -40, pausing timeSpeed after each outward swing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewHammerEffect : MonoBehaviour {
    [Header ("One Direction Per GameObject.")]
    public bool rotateLeft;
    public bool rotateRight;
    [Header("Check PingPong sets Repeated motion")]
    public bool pingPong;
    float rotateAngleLeft;
    float rotateAngleRight;
    /// <summary>
    /// End angle of the second swing in ping-pong mode; Start sets it to -125.
    /// </summary>
    float pingRotateAngleRight;
    /// <summary>
    /// In ping-pong mode this is both the pause after each outward swing and the length of each
    /// return swing.
    /// </summary>
    public float timeSpeed = 0.3f;
	
	// Use this for initialization
	void Start () {
		// Sets the starting pose before any coroutine starts, so the first lerp begins from -40.
		if(rotateLeft)
        {
            rotateAngleLeft = 40;
            transform.rotation = Quaternion.Euler(0, 0, -40);
        }
        if (rotateRight)
        {
            rotateAngleRight = 40;
            transform.rotation = Quaternion.Euler(0, 180, -40);
        }

        if(rotateLeft)
        {
            StartCoroutine(HammerDownLeft());
        }
        if(rotateRight)
        {
            StartCoroutine(HammerDownRight());
        }
        // Ping-pong runs only when no direction flag is set, so it never shares the transform with
        // the one-direction loops.
        if (pingPong && !rotateLeft && !rotateRight )
        {
            rotateAngleLeft = 40;
            transform.rotation = Quaternion.Euler(0, 0, -40);
            pingRotateAngleRight = -125;
            StartCoroutine(PingHammerDownLeft());
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    IEnumerator HammerDownLeft()
    {
        float startTime = Time.time;
        float endTime = 0.5f;
        while (Time.time < startTime + endTime)
        {
            // Lerps from the current rotation rather than a fixed start, while t grows from 0 to 1
            // over 0.5 s, so the swing eases in faster than a linear one.
            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.Euler(0, 0, rotateAngleLeft), ((Time.time - startTime) / endTime));
            yield return null;
        }
        // The loop exits before t reaches exactly 1, so the end angle is snapped to here.
        this.transform.rotation = Quaternion.Euler(0, 0, rotateAngleLeft);
        yield return new WaitForSeconds(1.2f);
        // Holds the down pose for 1.2 s, then swings back over 1 s.
        StartCoroutine(ReverseHammerDownLeft(1));
    }
    IEnumerator ReverseHammerDownLeft(float ReverseEndTime)
    {
        float startTime = Time.time;
        while (Time.time < startTime + ReverseEndTime)
        {
            // Both ends are fixed here, so the return swing is linear in time.
            this.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, rotateAngleLeft), Quaternion.Euler(0, 0, -40), ((Time.time - startTime) / ReverseEndTime));
            yield return null;
        }
        this.transform.rotation = Quaternion.Euler(0, 0, -40);
        // A 0.3 s rest at -40, then the downward swing starts again, closing the loop.
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(HammerDownLeft());
    }

    IEnumerator HammerDownRight()
    {
        float startTime = Time.time;
        float endTime = 0.35f;
        while (Time.time < startTime + endTime)
        {
            // Y values of -180 and 180 give the same facing, so this is the left swing mirrored: Z
            // goes from -40 to 40 in 0.35 s.
            this.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, -180, -40), Quaternion.Euler(0, 180, rotateAngleRight), ((Time.time - startTime) / endTime));
            yield return null;
        }
        this.transform.rotation = Quaternion.Euler(0, 180, rotateAngleRight);
        yield return new WaitForSeconds(1.2f);
        StartCoroutine(ReverseHammerDownRight(1));
    }
    IEnumerator ReverseHammerDownRight(float ReverseEndTime)
    {      
        float startTime = Time.time;
        while (Time.time < startTime + ReverseEndTime)
        {
            // Mirrors the left return swing, taking ReverseEndTime seconds.
            this.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 180, rotateAngleRight), Quaternion.Euler(0, -180, -40), ((Time.time - startTime) / ReverseEndTime));
            yield return null;
        }
        this.transform.rotation = Quaternion.Euler(0, -180, -40);
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(HammerDownRight());
    }

    IEnumerator PingHammerDownLeft()
    {

        float startTime = Time.time;
        float endTime = 0.5f;
        while (Time.time < startTime + endTime)
        {
            // Same eased swing to 40 as in one-direction mode, lasting 0.5 s.
            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.Euler(0, 0, rotateAngleLeft), ((Time.time - startTime) / endTime));
            yield return null;
        }
        this.transform.rotation = Quaternion.Euler(0, 0, rotateAngleLeft);
        yield return new WaitForSeconds(timeSpeed);
        StartCoroutine(PingReverseHammerDownLeft(timeSpeed));
    }
    IEnumerator PingReverseHammerDownLeft(float ReverseEndTime)
    {        
        float startTime = Time.time;
        while (Time.time < startTime + ReverseEndTime)
        {
            this.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, rotateAngleLeft), Quaternion.Euler(0, 0, -40), ((Time.time - startTime) / ReverseEndTime));
            yield return null;
        }
        this.transform.rotation = Quaternion.Euler(0, 0, -40);
        // Goes straight into the second swing with no pause.
        StartCoroutine(PingHammerDownRight());
    }

    IEnumerator PingHammerDownRight()
    {
        float startTime = Time.time;
        float endTime = 0.35f;
        while (Time.time < startTime + endTime)
        {
            // Swings from -40 to -125 about Z, an 85 degree turn, in 0.35 s.
            this.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, -40), Quaternion.Euler(0, 0, pingRotateAngleRight), ((Time.time - startTime) / endTime));
            yield return null;
        }
        this.transform.rotation = Quaternion.Euler(0, 0, pingRotateAngleRight);
        yield return new WaitForSeconds(timeSpeed);
        StartCoroutine(PingReverseHammerDownRight(timeSpeed));
    }
    IEnumerator PingReverseHammerDownRight(float ReverseEndTime)
    {
        float startTime = Time.time;
        while (Time.time < startTime + ReverseEndTime)
        {
            this.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, pingRotateAngleRight), Quaternion.Euler(0, 0, -40), ((Time.time - startTime) / ReverseEndTime));
            yield return null;
        }
        this.transform.rotation = Quaternion.Euler(0, 0, -40);
        // Returns to the first swing, so the four ping-pong steps repeat.
        StartCoroutine(PingHammerDownLeft());
    }
    
}
