using UnityEngine;

public class WheelControl : MonoBehaviour {

	float tyreSpeed;
	void Start () {
		
	}
	
	void Update () {
		if(MovementController.instance.playerRig != null)
		tyreSpeed = MovementController.instance.playerRig.velocity.z;
	
		// The angle grows with the current x rotation, so the spin speeds up and does not depend
		// on tyreSpeed.
		transform.RotateAroundLocal(Vector3.right, transform.localEulerAngles.x + 1);

	}


}
