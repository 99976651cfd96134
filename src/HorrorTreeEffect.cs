/*
 * On start, slides the object to height yRange over endTime seconds, keeping its x and z.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HorrorTreeEffect : MonoBehaviour {

    public float yRange = -999f;

    float startTime;
    public float endTime = 1f;

    // Use this for initialization
    void Start ()
    {
        StartCoroutine(HorrorTree());
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    IEnumerator HorrorTree()
    {
        startTime = Time.time;
        Vector3 toPos = new Vector3(gameObject.transform.position.x, yRange, gameObject.transform.position.z);

        while (Time.time < startTime + endTime)
        {
            // Lerps from the current position with a growing fraction, so the motion speeds up
            // toward the end; the assignment after the loop then places it exactly at toPos.
            gameObject.transform.position = Vector3.Lerp(
                gameObject.transform.position,
                toPos,
                (Time.time - startTime) / endTime);
            yield return null;
        }
        gameObject.transform.position = toPos;
    }
}
