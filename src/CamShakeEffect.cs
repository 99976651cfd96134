/*
 * Shakes a camera once, when the player enters a trigger tagged CameraShake. Two coroutines hand
 * off to each other, swinging the camera's local x offset and pitch to a left bound and then a
 * right bound in 0.2 s legs. Each full pass after the first narrows both bounds by 0.05 until they
 * cross zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CamShakeEffect : MonoBehaviour 
{
    public GameObject cam;
	public float time = 0.4f;
	bool shakeFlag = false;
	bool LerpFlag = true;
	bool shakeAnimAchieved;

	int shakePassCount = 0;
	float LeftRotateAngle;
	float RightRotateAngle;
    void Start () 
    {

		shakeFlag = false;
		LerpFlag = true;
		shakeAnimAchieved = false;
		// time serves as the starting swing amplitude, in units for position and degrees for
		// pitch.
		LeftRotateAngle = - time;
		RightRotateAngle = time;
    }
    void Update () 
    {
        
    }

    private void OnTriggerEnter(Collider hit)
    {
        // shakeFlag makes the trigger start the shake only once per object.
        if (hit.gameObject.tag == "Player" && (shakeFlag == false))
		{
			if(gameObject.tag == "CameraShake"){
				shakeFlag = true;
				StartCoroutine(ShakeCameraCoroutine());
			}
		}
    }

    private void CameraShakeEffect()
    {
		iTween.ShakePosition(cam, iTween.Hash("amount", new Vector3(1f, 0.1f, 0f), "time", 0.6f));
		cam.transform.localPosition = Vector3.zero;
    }

	private IEnumerator ShakeCameraCoroutine(){

		if(shakePassCount > 0){
			LeftRotateAngle += .05f;
			RightRotateAngle -= .05f;
		}
		// Once the bounds pass zero they are pinned at zero, and shakeAnimAchieved stops the pass
		// counter from growing.
		if(LeftRotateAngle > 0 || RightRotateAngle < 0){
			LeftRotateAngle = 0;
			RightRotateAngle = 0;
			StopAllCoroutines();
			shakeAnimAchieved = true;
		}

		float startTime = Time.time;
		float endTime = 0.2f;
		Vector3 toPos = new Vector3(LeftRotateAngle,0,0);
		while(Time.time < startTime + endTime) {
            // Uses a fixed fraction of 2 × deltaTime per frame, so the offset only partly
            // approaches the target within 0.2 s.
            cam.transform.localPosition = Vector3.Lerp(cam.transform.localPosition, toPos, (2.0f) * Time.deltaTime);
			// The starting pitch comes from this trigger object's own rotation, not the camera's.
			cam.transform.localRotation =  Quaternion.Lerp(Quaternion.Euler(transform.localEulerAngles.x, 0, 0), Quaternion.Euler(LeftRotateAngle, 0, 0), (Time.time - startTime) / endTime);
			yield return null;	
		}
	 	StartCoroutine(ShakeCameraRightCoroutine());
	}
	private IEnumerator ShakeCameraRightCoroutine(){
		float startTime = Time.time;
		float endTime = 0.2f;
		Vector3 toPos = new Vector3(RightRotateAngle,0,0);
		while(Time.time < startTime + endTime) {
            cam.transform.localPosition = Vector3.Lerp(cam.transform.localPosition, toPos, (2.0f) * Time.deltaTime);
			cam.transform.localRotation =  Quaternion.Lerp(Quaternion.Euler(transform.localEulerAngles.x, 0, 0), Quaternion.Euler(RightRotateAngle, 0, 0), (Time.time - startTime) / endTime);
			yield return null;
		}   
		StartCoroutine(ShakeCameraCoroutine());
		if(shakeAnimAchieved == false)
		shakePassCount++;
	}
}
