using UnityEngine;

public class WheelControl : MonoBehaviour {

	float tyreSpeed;
	void Start () {
		
	}
	
	void Update () {
		if(MovementController.instance.playerRig != null)
		tyreSpeed = MovementController.instance.playerRig.velocity.z;
	
		// Turns by the distance covered this frame, in radians for a wheel of radius 1.
		transform.RotateAroundLocal(Vector3.right, tyreSpeed * Time.deltaTime);

	}


}
