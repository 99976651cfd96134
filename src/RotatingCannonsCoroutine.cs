/*
 * Swings the object's yaw in an endless cycle of four legs of endTime seconds each: from
 * StartRotation to −90, back, to 90, back. Each coroutine snaps to its target at the end and then
 * starts the next, so one leg runs at a time. StartRotation is 180 for RightRotation and 360 for
 * LeftRotation, which wins when both are set, and 0 when neither is.
 */
using UnityEngine;
using System.Collections;

public class RotatingCannonsCoroutine : MonoBehaviour 
{
	public static RotatingCannonsCoroutine instance;
	public bool RightRotation;
	public bool LeftRotation;
	public float endTime = 1f;
	private float clockwiseAngle;
	private float AntiClockwiseAngle;
	private float StartRotation;
	[HideInInspector] public bool camTransitionTrigger;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start () 
	{
		if(RightRotation)
		{
			StartRotation = 180f;
		}
		if(LeftRotation)
		{
			StartRotation = 360f;
		}
		clockwiseAngle = 90f;
		AntiClockwiseAngle = -90f;
		StartCoroutine(FirstTransition());
	}
	
	void Update () 
	{
	}
	
	IEnumerator FirstTransition()
	{
		float startTime = Time.time;
		while(Time.time < startTime + endTime)
		{
			// Quaternion.Lerp takes the shorter arc, and 360 equals 0 as an orientation, so each
			// leg turns 90 degrees: 180 to −90 (270) and 360 to −90 both span 90.
			transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, StartRotation, 0),Quaternion.Euler(0, AntiClockwiseAngle, 0),(Time.time - startTime)/endTime);
			yield return null;
		}
		transform.rotation = Quaternion.Euler(0, AntiClockwiseAngle, 0);
		StartCoroutine(SecondTransition());
	}
		
	IEnumerator SecondTransition()
	{
		float startTime = Time.time;
		while(Time.time < startTime + endTime)
		{
			transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, AntiClockwiseAngle, 0),Quaternion.Euler(0, StartRotation, 0),(Time.time - startTime)/endTime);
			yield return null;
		}
		
		transform.rotation = Quaternion.Euler(0, StartRotation, 0);
		StartCoroutine(ThirdTransition());
	}
		
	IEnumerator ThirdTransition()
	{
		float startTime = Time.time;
		while(Time.time < startTime + endTime)
		{
			transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, StartRotation, 0),Quaternion.Euler(0, clockwiseAngle, 0),(Time.time - startTime)/endTime);
			yield return null;
		}
		transform.rotation = Quaternion.Euler(0, clockwiseAngle, 0);
		StartCoroutine(FourthTransition());
	}
		
	IEnumerator FourthTransition()
	{
		float startTime = Time.time;
		while(Time.time < startTime + endTime)
		{
			transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, clockwiseAngle, 0),Quaternion.Euler(0, StartRotation, 0),(Time.time - startTime)/endTime);
			yield return null;
		}
		transform.rotation = Quaternion.Euler(0, StartRotation, 0);
		StartCoroutine(FirstTransition());
	}
}
