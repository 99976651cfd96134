/*
 * Trails the "followTarget" transform with the camera. LateUpdate puts it distance units behind
 * the target along a damped yaw, damps its height toward target height plus height, and uses XPos
 * as its x. Update works out XPos from the "Player" bike and the side-view state. It also eases
 * the child camera's field of view, toward 80 normally or toward newFov once changeFOV runs.
 * useUnscaledTime switches the damping to unscaled time, so the camera keeps moving while
 * Time.timeScale is lowered.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class CustomSmoothFollow : MonoBehaviour
	{
		public Transform bike;
		/// <summary>
		/// Recomputed in Update in most branches, so values set in the inspector do not last, and
		/// LateUpdate uses it directly as the camera's x.
		/// </summary>
		[Range(-5, 5)]
		public float XPos;
		// The target we are following
		[SerializeField]
		public Transform target;
		// The distance in the x-z plane to the target
		[SerializeField]
		public float distance = 10.0f;
		// the height we want the camera to be above the target
		[SerializeField]
		public float height = 5.0f;

		[SerializeField]
		private float rotationDamping;
		[SerializeField]
		private float heightDamping;
		[SerializeField]
		private float xDamping;
		[SerializeField]
		private float xDampOverhead = 1.5f;
		[HideInInspector]
		public bool useUnscaledTime;
		[HideInInspector]
		public bool useUnscaledLookAt;

		/// <summary>
		/// Set to 0 in Start, so bikePos is simply the bike's local x.
		/// </summary>
		private float initialBikeX;
		private float xShift;

		/// <summary>
		/// Starts at 55 and widens by 4.5 per unit of sideways offset while that offset is below 7.
		/// For example, xShift 2 gives 64. In side view it is replaced by newFov.
		/// </summary>
		private float view = 55;
		public bool useLookAt = true;
		public bool sideViewOn;
		public bool zoomIn;
		private bool changeXpos;

		private float newFov;
		private Quaternion newLookRotation;
		private Camera cam;


		private float xOffset;

		private Vector3 camFrom;
		private Vector3 camTo;
		private Vector3 targetFrom;
		private Vector3 targetTo;
		private Transform savedTarget;
		private float curDistance;


		// Use this for initialization
		void Start ()
		{
			target = GameObject.FindGameObjectWithTag ("followTarget").transform;
			bike = GameObject.FindGameObjectWithTag ("Player").transform;
			cam = GetComponentInChildren<Camera> ();
			initialBikeX = 0f;
			zoomIn = false;
			useUnscaledTime = false;
			useUnscaledLookAt = false;
			changeXpos = false;
			useLookAt = true;
			newLookRotation = new Quaternion ();
			transform.rotation = Quaternion.Euler (15f, 0, 0);
		}

		/// <summary>
		/// Turns on side view. Nothing in this class turns sideViewOn off again, so the view stays
		/// until that is done elsewhere.
		/// </summary>
		public void changeFOV (float fieldOfView, bool changeX, bool useLookat)
		{
			sideViewOn = true;
			useLookAt = useLookat;
			changeXpos = changeX;
			newFov = fieldOfView;
		}

		// Update is called once per frame
		void Update ()
		{
			float bikePos = bike.localPosition.x - initialBikeX;
			// xShift keeps its last value when the bike returns exactly to 0.
			if (bike.localPosition.x != initialBikeX) {
				
				if (bikePos > 0) {
					xShift = bikePos;
				} else if (bikePos < 0) {
					xShift = -1 * bikePos;
				}
			}
			// From 7 upward, view keeps the last value it was given.
			if (xShift < 7) {
				view = 55 + 4.5f * xShift;
			}
			if (zoomIn) {
				distance = Mathf.Lerp (distance, 5f, 1.4f * Time.deltaTime);
			}
			if (!useUnscaledTime) {
				if (!sideViewOn) {
					cam.fieldOfView = Mathf.Lerp (cam.fieldOfView, 80.0f, 5f * Time.deltaTime);
					// XPos becomes 0.8 times the bike's x, so a bike at 5 puts the camera at 4.
					xOffset = bike.position.x * 0.2f;
					XPos = bike.position.x - xOffset;
				} else {
					view = newFov;
					cam.fieldOfView = Mathf.Lerp (cam.fieldOfView, view, 2f * Time.deltaTime);
					if (changeXpos) {
						XPos = Mathf.Lerp (XPos, bike.position.x, 3f * Time.deltaTime);
					}
				}
			} else {
				if (!sideViewOn) {
					cam.fieldOfView = Mathf.Lerp (cam.fieldOfView, view, 5f * Time.deltaTime);
					XPos = Mathf.Lerp (XPos, 0f, 1.4f * Time.unscaledDeltaTime);
				} else {
					view = newFov;
					cam.fieldOfView = Mathf.Lerp (cam.fieldOfView, view, 2f * Time.unscaledDeltaTime);
					if (changeXpos) {
						XPos = Mathf.Lerp (XPos, bike.position.x, 1.4f * Time.unscaledDeltaTime);
					}
				}

			}
		}

		/// <summary>
		/// The old target is kept in savedTarget.
		/// </summary>
		void switchTarget (Transform switchTo)
		{
			Transform previousTarget = target;
			target = switchTo;
			savedTarget = previousTarget;
		}

		void LateUpdate ()
		{

			// Early out if we don't have a target
			if (!target)
				return;

			// Calculate the current rotation angles
			float wantedRotationAngle = target.eulerAngles.y;
			float wantedHeight = target.position.y + height;
			float wantedXPosition = target.position.x;
			// A target at 2 is aimed at 3.5 and one at -2 at -3.5, while 0 is left as it is.
			if (target.position.x > 0f) {
				wantedXPosition = target.position.x + xDampOverhead;
			} else if (target.position.x < 0f) {
				wantedXPosition = target.position.x - xDampOverhead;
			}

			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;
			float currentXPosition = transform.position.x;

			if (!useUnscaledTime) {
				currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			} else {
				currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.unscaledDeltaTime);
			}
			if (!useUnscaledTime) {
				currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			} else {
				currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.unscaledDeltaTime);
			}

			if (!useUnscaledTime) {
				currentXPosition = Mathf.Lerp(currentXPosition, wantedXPosition, xDamping * Time.deltaTime);
			} else {
				currentXPosition= Mathf.Lerp(currentXPosition, wantedXPosition, xDamping * Time.unscaledDeltaTime);

			}
			// Convert the angle into a rotation
			Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target

			transform.position = target.position;
			// Steps back along the damped yaw, so the camera turns with the target's heading.
			transform.position -= currentRotation * Vector3.forward * distance;

			// The x and height from above replace the x and y of that offset, and only z is kept.
			transform.position = new Vector3 (XPos, currentHeight, transform.position.z);

			if (useUnscaledLookAt) {
				print ("useUnscaledLookAt");
				// Aims at a point 10 units below the target and slerps there in unscaled time.
				newLookRotation = Quaternion.LookRotation (target.position - transform.position - new Vector3 (0, 10, 0));
				transform.rotation = Quaternion.Slerp (transform.rotation, newLookRotation, Time.unscaledDeltaTime);
			}
		}

		/// <summary>
		/// Moves prevPos toward a moving targetPos, decaying the gap by e^-t with t = deltaTime ×
		/// speed. It offsets this by the target's velocity v, taken from its last two positions.
		/// </summary>
		private Vector3 SmoothApproach (Vector3 prevPos, Vector3 prevTargetPos, Vector3 targetPos, float speed)
		{
			float t = Time.deltaTime * speed;
			Vector3 v = (targetPos - prevTargetPos) / t;
			Vector3 f = prevPos - prevTargetPos + v;
			return targetPos - v + f * Mathf.Exp (-t);
		}
	}
}
