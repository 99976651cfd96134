/*
 * Turns a cannon back and forth about Y without end. Each half lerps toward its target by
 * rotateSpeed * deltaTime of the remaining angle for 1.1 s, then snaps to the target and rests 0.2
 * s before the other half starts. The direction flags set the far angle to -180 or 180; if neither
 * is set, the far angle is 0 and the cannon stays still. If both are set, the anticlockwise value
 * wins because it is assigned last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewRotatingCannons : MonoBehaviour {
    public bool clockWiseDirection;
    public bool antiClockWiseDirection;
    float clockRotation;
    public float rotateSpeed = 3f;
	// Use this for initialization
	void Start () {
		if(clockWiseDirection)
        {
            clockRotation = -180;

        }

        if (antiClockWiseDirection)
        {
            clockRotation = 180;

        }
        StartCoroutine(Rotate180());
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    IEnumerator Rotate180()
    {
        float startTime = Time.time;
        float endTime = 1.1f;
        Quaternion toRotation = Quaternion.Euler(0, clockRotation, 0);

        while ((Time.time) < startTime + endTime)
        {
            // Each frame covers a fixed fraction of the remaining turn; for example, rotateSpeed 3
            // at 60 fps covers 5% per frame, so the motion eases out.
            transform.rotation = Quaternion.Lerp(transform.rotation, toRotation, rotateSpeed * Time.deltaTime);
            yield return null;
        }
        // Euler angles of -180 and 180 about Y are the same orientation, so this snaps to the far
        // pose reached by the lerp.
        transform.rotation = Quaternion.Euler(0, -clockRotation, 0);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(ResetRotation());
    }
    IEnumerator ResetRotation()
    {
        float startTime = Time.time;
        float endTime = 1.1f;
        Quaternion toRotation = Quaternion.Euler(0, 0, 0);

        while ((Time.time) < startTime + endTime)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, toRotation, rotateSpeed * Time.deltaTime);
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);
        // The snap to 0 comes after the rest, so during the 0.2 s wait the cannon holds wherever
        // the lerp stopped.
        transform.rotation = Quaternion.Euler(0, 0, 0);
        StartCoroutine(Rotate180());
    }
}
