/*
 * Moves this object sideways each frame with a CharacterController, driven by the horizontal input
 * axis, and then calls MovementController's moveonTouch. It moves faster while the player is
 * airborne than while grounded.
 */
using UnityEngine;

public class InputFollowerScript : MonoBehaviour
{

	private CharacterController pointerControl;

    private float pointerSpeed;

    void Start ()
    {
        pointerSpeed = 20.0f;

        pointerControl = transform.GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update ()
    {
        if (MovementController.instance.isGrounded)
        {
            pointerSpeed = 15;
        }
        else
        {
            pointerSpeed = 25;
        }

        // GetAxis gives a value from -1 to 1, so the sideways speed tops out at 15 units a second
        // when grounded and 25 when airborne.
        float horizontalVelocity = pointerSpeed * Input.GetAxis("Horizontal");
        pointerControl.SimpleMove(Vector3.right * horizontalVelocity);
        MovementController.instance.moveonTouch();
    }


}
