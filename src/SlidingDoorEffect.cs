/*
 * Loops the object's x scale between scaleX and its starting x scale, each leg lasting endTime
 * seconds, using two coroutines that start each other in turn.
 */
using UnityEngine;
using System.Collections;

public class SlidingDoorEffect : MonoBehaviour 
{
	public float scaleX;
	public float endTime = 1f;
	private float originalScaleX;

	void Start () 
	{
		originalScaleX = gameObject.transform.localScale.x;
		StartCoroutine(ScaleBig());
	}

	void Update () 
	{}

	IEnumerator ScaleBig()
	{
		float startTime = Time.time;
		Vector3 toScale = new Vector3(scaleX, gameObject.transform.localScale.y, gameObject.gameObject.transform.localScale.z);
		while(Time.time < startTime + endTime)
		{
			// Each frame lerps from the current scale rather than the leg's start, with a growing
			// fraction, so it closes in faster than linearly and then snaps to the target.
			gameObject.gameObject.transform.localScale = Vector3.Lerp(gameObject.gameObject.transform.localScale, toScale, (Time.time - startTime)/endTime);
			yield return null;
		}
		gameObject.gameObject.transform.localScale = toScale;
		StartCoroutine(ScaleSmall());
	}

	IEnumerator ScaleSmall()
	{
		float startTime = Time.time;
		Vector3 toScale = new Vector3(originalScaleX, gameObject.transform.localScale.y, gameObject.gameObject.transform.localScale.z);
		while(Time.time < startTime + endTime)
		{
			gameObject.gameObject.transform.localScale = Vector3.Lerp(gameObject.gameObject.transform.localScale, toScale, (Time.time - startTime)/endTime);
			yield return null;
		}
		gameObject.gameObject.transform.localScale = toScale;
		StartCoroutine(ScaleBig());
	}
}
