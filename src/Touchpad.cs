/*
 * Turns drags on a UI element into a per-frame horizontal value and a pressed flag: each drag
 * stores delta.x times speed, Update clears it when no drag arrived since its previous run, and
 * releasing zeroes it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class Touchpad : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler {

	public float speed = 1f;

	bool isPressed;
	float horizontalValue;
	bool isDragged;

	public float HorizontalValue
	{
		get{ return horizontalValue; }
	}

	public bool IsPressed
	{
		get{ return isPressed; }
	}

	void Start()
	{
		// Platform speeds: a 4-pixel drag gives 20 on iOS, 12 on Android.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			speed = 5f;
			print("Touchpad : " + Application.platform);
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			speed = 3f;
			print("Touchpad : " + Application.platform);
		}
	}

	void Update()
	{
			if(!isDragged)
			{
			horizontalValue = 0;
			}

			isDragged = false;
	}

	public void OnDrag (PointerEventData eventData)
	{
			isDragged = true;
			horizontalValue = eventData.delta.x * speed;
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		isPressed = true;
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		isPressed = false;
		horizontalValue = 0;
	}
}
