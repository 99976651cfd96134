/*
 * While isTriggered is set from outside, eases the parent object each frame toward a height of
 * roadPosy + 3, keeping its X and Z, and clears isTriggered 2.3 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OppMoveDownLerp : MonoBehaviour {
    public static OppMoveDownLerp instance;

    [HideInInspector]
    public float roadPosy;
    [HideInInspector]
    public bool isTriggered;


    Vector3 toPos;


	void Awake () {
        instance = this;
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        if (isTriggered)
        {
            ChangePosition();
        }
    }

    void ChangePosition()
    {
       
            toPos = new Vector3(gameObject.transform.parent.position.x, roadPosy + 3f, gameObject.transform.parent.position.z);

        // With t equal to deltaTime, each frame covers that fraction of the remaining gap; at 60
        // fps this is about 1.7% per frame.
        gameObject.transform.parent.position = Vector3.Lerp(gameObject.transform.parent.position, toPos, Time.deltaTime);

        // A new timer starts on every frame the trigger is set. The first one to finish clears
        // isTriggered, and the later ones still pending will also clear it when their timers end.
        StartCoroutine(OffTrigger(2.3f));
    }
    IEnumerator OffTrigger(float time)
    {
        yield return new WaitForSeconds(time);
        isTriggered = false;
    }
}
