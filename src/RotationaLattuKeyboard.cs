using UnityEngine;

/// <summary>
/// Test control from the keyboard: forward moves one unit per second, and horizontal input tilts up
/// to 22.5 degrees about z.
/// </summary>
public class RotationaLattuKeyboard : MonoBehaviour {

	float horizontalInput;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		horizontalInput = Input.GetAxis("Horizontal");

		if(Input.GetAxis("Vertical") > 0)
		{
			transform.Translate(0, 0, Time.deltaTime);
		}

		// Tilt is set fresh each frame, not added, so it returns to level when input stops.
		gameObject.transform.rotation = Quaternion.Euler(0,0,horizontalInput * -45 * 0.5f);
	}
}
