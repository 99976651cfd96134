/*
 * Rolls the player's model and triggers flips. While MovementController is enabled and grounded,
 * lattuObj spins about its y axis at a rate proportional to the player rigidbody's forward
 * velocity. When MovementController raises flipFlag, this script clears the flag. It then has
 * iTween rotate this object one full turn about x over 1.55 seconds.
 */
using UnityEngine;
using System.Collections;

public class LattuPlayerRot : MonoBehaviour {

    public Transform lattuObj;
    Quaternion toRotation;
    GameObject cam;
    bool flipCompleteFlag;

	// Use this for initialization
	void Start ()
    {
        cam = FindObjectOfType<Camera>().gameObject;
        toRotation = Quaternion.Euler(185, 0, 0);
        flipCompleteFlag = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (MovementController.instance.GetComponent<MovementController>().enabled && MovementController.instance.isGrounded)
        {
            // The spin is -90 degrees a second per unit of z velocity, so a forward speed of 4
            // gives one full turn per second.
            lattuObj.transform.Rotate(0, -90 * Time.deltaTime * MovementController.instance.playerRig.velocity.z, 0);
        }
        if (MovementController.instance.flipFlag)
        {
            // Clearing the flag before starting the tween means each raise of the flag starts
            // exactly one flip.
            MovementController.instance.flipFlag = false;

            iTween.RotateBy(gameObject, iTween.Hash("x", 1.0f, "easeType", iTween.EaseType.linear, "time", 1.55f, "delay", .02f));
        }
    }

    IEnumerator FlipPlayerOnceCoroutine()
    {
        print("Flip");
        flipCompleteFlag = false;
        float startTime = Time.time;
        float endTime = 0.45f;

        transform.rotation = Quaternion.Euler(0, 0, 0);
        Quaternion toRotation = Quaternion.Euler(-180, 0, 0);
        while (Time.time < startTime + endTime)
        {
            
            transform.rotation = Quaternion.Lerp(transform.rotation, toRotation, 3.5f * Time.deltaTime);
            yield return null;
        }
        transform.rotation = Quaternion.Euler(-180, 0, 0);
        
        StartCoroutine(SecondTransition());
    }

    IEnumerator SecondTransition()
    {
        float startTime = Time.time;
        float endTime = 1.0f;
        Quaternion toRotation = Quaternion.Euler(-360, 0, 0);
        while (Time.time < startTime + endTime)
        {
            
            transform.rotation = Quaternion.Lerp(transform.rotation, toRotation, 3f * Time.deltaTime);
            yield return null;
        }

        yield return new WaitForSeconds(.50f);

        transform.rotation = Quaternion.Euler(0, 0, 0);

        yield return new WaitForSeconds(.50f);

        flipCompleteFlag = true;
 
    }


}
