using UnityEngine;

public class TempFollowScript : MonoBehaviour
{
	//Target to follow
	[SerializeField]
	Transform target;

	//How much we
	//are gonna rotate
	[SerializeField]
	float rotationDamping;

	//How much we
	//are gonna move
	[SerializeField]
	float heightDamping;

	//How high we
	//want to be
	[SerializeField]
	public float distance = 10.0f;
	[SerializeField]
	public float height=5.0f;

	/// <summary>
	/// Runs in LateUpdate so the target has already moved this frame before the camera follows it.
	/// </summary>
	void LateUpdate ()
	{
		//Early out if we dont have a target
		if (!target)
			return;

		//Calculate the wanted rotation
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;

		//Get current rotation
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		//Damp the rotation around the Y axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		//Damp the Height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		//Convert the angle into
		//a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		//Set the position of the camera
		//on the x-z plane to:
		//distance meters away from the target
		transform.position = target.position;
		// Backs off by distance along the damped heading, so the camera trails behind the target.
		transform.position -= currentRotation * (Vector3.forward * distance);

		//Set the height to
		//the current height
		transform.position = new Vector3(transform.position.x , currentHeight,transform.position.z);

		//Ensure the back of the camera is always
		//facing the target
		transform.LookAt (target);
	}
}
