/*
 * Moves the object back and forth along x between leftRange and rightRange at speed units per
 * second, starting rightward, while spinning it about z at 45 × rotateSpeed degrees per second
 * (135 by default).
 */
using UnityEngine;

public class SideRolling : MonoBehaviour 
{
	bool goneRight;
	bool goneLeft;
	public float leftRange = -5f;
	public float rightRange = 5f;
	public float speed = 8f;
	public float rotateSpeed = 3f;
	Vector3 direction = Vector3.right;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position += direction * Time.deltaTime * speed;
		
		if(transform.position.x <= leftRange)
		{
			goneRight = true;
			direction = Vector3.right;
			goneLeft = false;
		}
		if(transform.position.x >= rightRange)
		{
			goneLeft = true;
			direction = Vector3.left;
			goneRight = false;
		}

		transform.Rotate(0, 0, 45f * (Time.deltaTime * rotateSpeed));
	}
}
