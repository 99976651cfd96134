/*
 * Tilts the front tyre and handle with iTween while grounded. Sideways velocity above 0.5 tilts
 * them by +tiltAmount on Y, and velocity below -0.5 tilts them by -tiltAmount. In between, the
 * tyre, handle and this body ease back to rest. When airborne, this object's tweens stop.
 */
using UnityEngine;
using System.Collections;

public class TriBikeBodyMovement : MonoBehaviour {

	public Rigidbody player;

	public GameObject frontTyre;
	public GameObject frontHandle;

	private Vector3 handle;
	private Vector3 frontWheel;

	private Vector3 stablePoint;
	private Vector3 handleStablePoint;
	public float tiltAmount = 20.0f;

	// Use this for initialization
	void Start () {
		handle = new Vector3 (0,tiltAmount,0);
		frontWheel = new Vector3 (0,tiltAmount,0);
		stablePoint = new Vector3 (0f, -90f, 0f); 

		handleStablePoint = new Vector3 (0f, 0f, 0f); 
	}
	
	// Update is called once per frame
	void Update () {
		if ((MovementController.instance.isGrounded == true)&& player!=null) {
			if (player.velocity.x > 0.5f) {
				goLeft ();
			} else if (player.velocity.x < -0.5f) {
				goRight ();
			} else {
				// For an X velocity between -0.5 and 0.5, such as 0.2, a new stabelize coroutine
				// starts every frame.
				StartCoroutine (stabelize ());
			}
		} else {
			iTween.Stop (gameObject);
		}
	}

	void goLeft ()
	{
		// tilt left
		iTween.RotateTo (frontTyre, frontWheel, 0.5f);

		iTween.RotateTo (frontHandle, handle, 0.5f);
	}

	void goRight()
	{
		// tilt right
		iTween.RotateTo (frontTyre, -frontWheel, 0.5f);

		iTween.RotateTo (frontHandle, -handle, 0.5f);
	}

	IEnumerator stabelize()
	{
		// Yields before checking the ground again, since the bike may have left the ground in the
		// meantime.
		yield return new WaitForSeconds (0f);
		if (MovementController.instance.isGrounded == true) {
			iTween.RotateTo (gameObject, stablePoint, 1.0f);
			iTween.RotateTo (frontTyre, handleStablePoint, 1.0f);
			iTween.RotateTo (frontHandle, handleStablePoint, 1.0f);
		}
	}
}
