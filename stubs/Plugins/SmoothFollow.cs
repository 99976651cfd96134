// Replacement for SmoothFollow: a camera that trails target, distance behind and height above, in LateUpdate.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : MonoBehaviour
	{
		public Transform target;
		public float distance = 10.0f;
		public float height = 5.0f;
		public float rotationDamping = 3.0f;
		public float heightDamping = 2.0f;

		void LateUpdate()
		{
			if (!target)
				return;

			// Turns toward the target's heading and rises to its height, each damped per frame.
			float wantedRotationAngle = target.eulerAngles.y;
			float wantedHeight = target.position.y + height;
			float currentRotationAngle = Mathf.LerpAngle(transform.eulerAngles.y, wantedRotationAngle, rotationDamping * Time.deltaTime);
			float currentHeight = Mathf.Lerp(transform.position.y, wantedHeight, heightDamping * Time.deltaTime);

			Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
			Vector3 position = target.position - currentRotation * Vector3.forward * distance;
			position.y = currentHeight;
			transform.position = position;
			transform.LookAt(target);
		}
	}
}
