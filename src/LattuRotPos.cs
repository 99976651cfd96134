/*
 * Every frame, moves the object diagonally forward at moveSpeed on both x and z, outward on the
 * side where it started. It also spins its fourth child about y to match.
 */
using UnityEngine;

public class LattuRotPos : MonoBehaviour
{
    public float moveSpeed = 5.0f;
    Vector3 sideDirectionRight;
    Vector3 sideDirectionLeft;
    Vector3 forwardDirection;
    Vector3 startPos;

    // Use this for initialization
    void Start()
    {
        sideDirectionRight = Vector3.right;
        sideDirectionLeft = Vector3.left;
        forwardDirection = Vector3.forward;
        startPos = gameObject.transform.position;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // An object that starts exactly at x = 0 matches neither branch and does not move.
        if (startPos.x > 0)
        {
            transform.position += (sideDirectionRight * (Time.deltaTime * moveSpeed)) + (forwardDirection * (Time.deltaTime * moveSpeed));
            transform.GetChild(3).Rotate(0, -90 * Time.deltaTime * moveSpeed, 0);
        }
        if (startPos.x < 0)
        {
            transform.position += (sideDirectionLeft * (Time.deltaTime * moveSpeed)) + (forwardDirection * (Time.deltaTime * moveSpeed));
            transform.GetChild(3).Rotate(0, 90 * Time.deltaTime * moveSpeed, 0);
        }
    }
}
