/*
 * Stores the touchpad speed in PlayerPrefs under one key. Start loads it into the touchpad,
 * defaulting to 3, and the two public buttons step it by touchpadAddendValue, save it and refresh
 * the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchpadTweaking : MonoBehaviour {
	public Touchpad touchpad;
	public Text touchpadText;
	public float touchpadAddendValue = 0.5f;
	private const string TouchpadPreference = "TouchpadValue";

	void Start() {
		DisplayTouchpadValue ();
		float touchpadValue = GetTouchpadValue ();
		SetTouchpadValue (touchpadValue);
		print ("Touchpad Final : " + touchpadValue);
	}

	void Update() {
	}

	public void IncreaseTouchpadValue() {
		touchpad.speed += touchpadAddendValue;
		SetTouchpadValue (touchpad.speed);
		DisplayTouchpadValue ();
	}

	public void DecreaseTouchpadValue() {
		touchpad.speed -= touchpadAddendValue;
		SetTouchpadValue (touchpad.speed);
		DisplayTouchpadValue ();
	}

	// Save the touchpad value
	void SetTouchpadValue(float value) {
		// The value is saved first, so DisplayTouchpadValue reads back the new value.
		PlayerPrefs.SetFloat (TouchpadPreference, value);
		touchpad.speed = value;
	}

	// Retrieve the touchpad value
	float GetTouchpadValue () {
		return PlayerPrefs.GetFloat (TouchpadPreference, 3f);
	}

	// Display the touchpad value
	void DisplayTouchpadValue() {
		// The label shows the stored value, not the live touchpad field.
		float touchpadValue = GetTouchpadValue ();
		touchpadText.text = touchpadValue.ToString ();
	}
}
