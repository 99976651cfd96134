/*
 * Spins cannonHandle about its local z axis at 90 degrees per second times speedToRotate, positive
 * for left and negative for right. With the default of 2 that is 180 degrees per second, and
 * setting both flags cancels the spin.
 */
using UnityEngine;

public class HammerCannons : MonoBehaviour {

    public Transform cannonHandle;

    public bool rotateLeft;
    public bool rotateRight;

    float rotateAngleLeft;
    float rotateAngleRight;

    public float speedToRotate = 2f;

    // Use this for initialization
    void Start ()
    {
        if (rotateLeft)
        {
            rotateAngleLeft = 90f;
        }
        if (rotateRight)
        {
            rotateAngleRight = -90f;
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if (rotateLeft)
        {
            cannonHandle.transform.Rotate(0f, 0f, rotateAngleLeft * Time.deltaTime * speedToRotate);
        }
        if (rotateRight)
        {
            cannonHandle.transform.Rotate(0f, 0f, rotateAngleRight * Time.deltaTime * speedToRotate);
        }
    }
}
