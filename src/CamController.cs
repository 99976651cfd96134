/*
 * Drives the camera's opening move and offers shake and effect helpers. In straight mode the
 * custom follow script runs from the start. In rotating mode the camera starts at a set pose under
 * SmoothFollow, which Update eases toward a close distance and height. After 6 seconds the custom
 * follow takes over, and 4 seconds later zoomOut lets Update ease it out to a wider view. The
 * public shake methods wrap iTween shakes for hits, landings and opponent hits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Utility;

public class CamController : MonoBehaviour {

    /// <summary>
    /// Set in Awake so other scripts can call the shake and finish helpers.
    /// </summary>
    public static CamController instance;
    GameObject cam;
    public enum TransitionType
    {
        straight =  0,
        rotating =  1
    }

    public TransitionType camTransition;

    [Tooltip("For Rotating Transition")]
    public Vector3 initialCamPos;
    public Vector3 initialCamRot;
    public GameObject buyEffectPrefab;
    bool zoomOut;

    void Awake(){
        instance = this;
    }
    // Use this for initialization
    void Start () {

        cam = gameObject;
        if (camTransition == TransitionType.straight)
        {
			cam.GetComponent<CustomSmoothFollow>().enabled = true;
            // SmoothFollow is optional in straight mode, but rotating mode fetches both follow
            // components without a check, so it needs both.
            if (cam.GetComponent<SmoothFollow>() != null)
                cam.GetComponent<SmoothFollow>().enabled = false;
            StartCoroutine(straightZoomOut());

        }

        if (camTransition == TransitionType.rotating)
        {
            cam.transform.position = initialCamPos;
            cam.transform.localEulerAngles = initialCamRot;
			cam.GetComponent<CustomSmoothFollow>().enabled = false;
            cam.GetComponent<SmoothFollow>().enabled = true;
            StartCoroutine(changeCamFollow());
        }
    }
    IEnumerator zoomInDistance()
    {
        // Steps the distance down by 0.1 per wait until it drops below 14, so it ends just under
        // that value.
        while (cam.GetComponent<CustomSmoothFollow>().distance >= 14)
        {

            yield return new WaitForSeconds(.01f);
            cam.GetComponent<CustomSmoothFollow>().distance -= 0.1f;
        }
    }

    IEnumerator zoomInHieght()
    {
        while (cam.GetComponent<CustomSmoothFollow>().height >= 0.25f)
        {
            yield return new WaitForSeconds(.01f);
            cam.GetComponent<CustomSmoothFollow>().height -= 0.1f;
        }
    }

    IEnumerator changeCamFollow()
    {
        yield return new WaitForSeconds(6);
        cam.GetComponent<SmoothFollow>().enabled = false;
        cam.GetComponent<CustomSmoothFollow>().enabled = true;
        yield return new WaitForSeconds(4);
        zoomOut = true;
    }

    IEnumerator straightZoomOut()
    {
        yield return new WaitForSeconds(4);
        zoomOut = true;
    }


    // Update is called once per frame
    void Update () {

        if (camTransition == TransitionType.straight )
        {
            if(zoomOut)
            {
            }
        }


        if (camTransition == TransitionType.rotating)
        {
            // Lerping by a fixed fraction each frame ties the speed to frame rate. A distance of
            // 10 becomes 10 + (3 − 10) × 0.01 = 9.93 after one frame.
            cam.GetComponent<SmoothFollow>().distance = Mathf.Lerp(cam.GetComponent<SmoothFollow>().distance, 3, 0.01f);
			cam.GetComponent<SmoothFollow>().height = Mathf.Lerp(cam.GetComponent<SmoothFollow>().height, 1.8f, 0.05f);

            if (zoomOut)
            {
                // Runs only after changeCamFollow sets zoomOut, easing out toward distance 19 and
                // height 1.
                cam.GetComponent<CustomSmoothFollow>().distance = Mathf.Lerp(cam.GetComponent<CustomSmoothFollow>().distance, 19, 0.01f);
                cam.GetComponent<CustomSmoothFollow>().height = Mathf.Lerp(cam.GetComponent<CustomSmoothFollow>().height, 1.0f, .01f);
                
            }
        }
    }

	public void finishEffect(){
		// Parented to the camera, placed 10 units above it locally, then destroyed after 1.5 s.
		GameObject clone = Instantiate(buyEffectPrefab , transform);
		clone.gameObject.transform.localPosition = new Vector3(0,10,0);
		Destroy(clone, 1.5f);
	}

	public void shakeCamOnHitTrigger(){
		// isLocal shakes the local position, so the camera's parent keeps carrying it as usual.
		iTween.ShakePosition(gameObject, iTween.Hash ("amount", new Vector3(2.0f, 1.25f, 1.0f), "time", .5f , "isLocal" , true , "easeType" , iTween.EaseType.linear));
	}
	public void shakeCamOnLand(){
		iTween.ShakePosition(gameObject, iTween.Hash ("amount", new Vector3(0.0f, 0.4f, 0.0f), "time", .25f , "isLocal" , true ,"easeType" , iTween.EaseType.linear));
	}
	public void shakeCamOnHitOpp(float rotZ){
		// rotZ sets the roll amplitude in degrees around the Z axis.
		iTween.ShakeRotation(gameObject, iTween.Hash ("amount", new Vector3(0f , 0f , rotZ), "time", .5f , "isLocal" , true , "easeType" , iTween.EaseType.linear));
	}
}
