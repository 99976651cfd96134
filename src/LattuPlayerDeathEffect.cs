/*
 * Plays the player's wobble before a death pose. It uses the same four-step spin-and-tilt loop as
 * the opponent flicker, but the tilt starts at 12 degrees and widens by one degree per side each
 * pass. At 25 degrees the loop stops and the object snaps to a fixed rotation. A second chain of
 * four 0.1-second steps then tilts the parent transform and shifts it out and back, leaving it at
 * a final lean. Start is the only entry point.
 */
using UnityEngine;
using System.Collections;

public class LattuPlayerDeathEffect : MonoBehaviour {

    float RightRotateAngle;
    float LeftRotateAngle;
    float StartRotation;
    int cycleCount;
    bool tiltLimitReached;

    float endTime = 0.1f;
    float rotationMultiplier = 90;

    void Start()
    {
        LeftRotateAngle = -12;
        RightRotateAngle = 12;
        StartCoroutine(PlayerFlickeringCoroutine());
    }

    void Update()
    {

    }

    /// <summary>
    /// This acts on the parent, not on this object. Later steps start from the exact angles set at
    /// the end here.
    /// </summary>
    IEnumerator PlayerDeathEffectCoroutine()
    {
        float startTime = Time.time;
        while (Time.time < startTime + endTime)
        {
            transform.parent.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0 ,0), Quaternion.Euler(30, 0, 30), (Time.time - startTime) / endTime);
            yield return null;
        }
        transform.parent.rotation = Quaternion.Euler(30, 0, 30);
        StartCoroutine(PDSecondTransition());
    }

    IEnumerator PDSecondTransition()
    {
        float startTime = Time.time;
        while (Time.time < startTime + endTime)
        {
            // The offset is added once per frame. At 60 frames a second this step runs about 6
            // frames, moving the parent about 1.8 on x and 3 on z.
            transform.parent.position += new Vector3(0.3f,0,0.5f);
            transform.parent.rotation = Quaternion.Lerp(Quaternion.Euler(30, 0, 30), Quaternion.Euler(30, 0, 0), (Time.time - startTime) / endTime);
            yield return null;
        }
        transform.parent.rotation = Quaternion.Euler(30, 0, 0);
        StartCoroutine(PDThirdTransition());
    }

    IEnumerator PDThirdTransition()
    {
        float startTime = Time.time;
        while (Time.time < startTime + endTime)
        {
            // This takes back the same per-frame offset. The parent returns to where it started
            // only if both steps run the same number of frames.
            transform.parent.position += new Vector3(-0.3f, 0, -0.5f);
            transform.parent.rotation = Quaternion.Lerp(Quaternion.Euler(30, 0, 0), Quaternion.Euler(30, 0, -30), (Time.time - startTime) / endTime);
            yield return null;
        }
        transform.parent.rotation = Quaternion.Euler(30, 0, -30);
        StartCoroutine(PDFourthTransition());
    }

    IEnumerator PDFourthTransition()
    {
        float startTime = Time.time;
        while (Time.time < startTime + endTime)
        {
            transform.parent.rotation = Quaternion.Lerp(Quaternion.Euler(30, 0, -30), Quaternion.Euler(25, 0, -15), (Time.time - startTime) / endTime);
            yield return null;
        }
        // Nothing starts after this step, so the parent keeps this pose.
        transform.parent.rotation = Quaternion.Euler(25, 0, -15);
        
    }

    IEnumerator PlayerFlickeringCoroutine()
    {
        // Widening begins on the second pass, giving tilts of 12, 13, and so on up to 24. The
        // fourteenth pass reaches 25 and goes straight to the death effect.
        if (cycleCount > 0)
        {
            LeftRotateAngle--;
            RightRotateAngle++;
        }
        if (LeftRotateAngle <= -25 || RightRotateAngle >= 25)
        {
            LeftRotateAngle = -25;
            RightRotateAngle = 25;
            // The death coroutine started here is the one that keeps running; this one ends here
            // so its flicker does not undo the death pose. The rotation is set both before and
            // after it starts.
            gameObject.transform.rotation = Quaternion.Euler(-30, 70, 0);
            StopAllCoroutines();
            tiltLimitReached = true;
            StartCoroutine(PlayerDeathEffectCoroutine());
            gameObject.transform.rotation = Quaternion.Euler(-30, 70, 0);
            yield break;
        }
        float startTime = Time.time;


        while (Time.time < startTime + endTime)
        {
            // The yaw targets of -2025, -4050, -6075 and -8100 degrees wrap to 135, 270, 45 and 0.
            transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, StartRotation), Quaternion.Euler(0, -22.5f * rotationMultiplier, LeftRotateAngle), (Time.time - startTime) / endTime);
            yield return null;
        }
        transform.rotation = Quaternion.Euler(0, -22.5f * rotationMultiplier, LeftRotateAngle);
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

        // Loops back to the first step, which widens the tilt and checks the limit.
        StartCoroutine(PlayerFlickeringCoroutine());
    }
}
