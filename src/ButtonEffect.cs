/*
 * Gives a UI element press feedback. Pointer down, drag start, or re-entry while still held tweens
 * it with iTween to a pressed pose chosen by effectType (90% or 120% scale, or a local move of
 * moveValue up or down) and hides its Shadow. Pointer up, click or exit tweens it back and
 * re-enables the Shadow. Start must run first, because it captures the resting scale and local
 * position that both tweens are measured from.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonEffect : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerExitHandler, IBeginDragHandler {
	
	public EffectType effectType;
	

	private Vector3 actualScale; 
	private Vector3 actualPos; 
	/// <summary>
	/// Set to 1 while the pointer is held down on this element and to 0 after release;
	/// OnPointerEnter reads it.
	/// </summary>
	private int isButtonClicked = 0;
	
	[HideInInspector]
	public float moveValue = 5.0f;

	private bool isShadowEffectPresent = false;
	private Shadow _shadow;

	void Start () {
		actualScale = GetComponent<RectTransform>().localScale;
		actualPos = GetComponent<RectTransform>().localPosition;
		
		// The sign is flipped once here, so moveDown presses to y - 5 and moveUp to y + 5 with the
		// default value; other types keep the sign, and only the move branches read it.
		moveValue = effectType == EffectType.moveDown ? -moveValue : moveValue;
		isShadowEffectPresent = GetComponent<Shadow>() != null ? true : false;
		_shadow = GetComponent<Shadow>();
	}
	
	
	void onClick()
	{
		float dur = 0.08f;
		if(effectType == EffectType.zoomOut) 
		{
			// Stopping the running tween first lets a press interrupt a release that is still
			// animating, instead of both tweens fighting.
			iTween.Stop(gameObject);
			iTween.ScaleTo(gameObject, iTween.Hash("scale", actualScale*0.9f, "time", dur,
			                                       "easetype", iTween.EaseType.linear));
		}else if(effectType == EffectType.zoomIn) 
		{
			iTween.Stop(gameObject);
			iTween.ScaleTo(gameObject, iTween.Hash("scale", actualScale*1.2f, "time", dur,
			                                       "easetype", iTween.EaseType.linear));
		}else if(effectType == EffectType.moveDown || effectType == EffectType.moveUp) 
		{
			iTween.Stop(gameObject);
			
			// With islocal the target is a local position, which matches actualPos as captured
			// from localPosition.
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(actualPos.x, actualPos.y + moveValue, actualPos.z), "time", dur,
			                                      "easetype", iTween.EaseType.linear, "islocal", true));
		}
		
		if(isShadowEffectPresent)
		{
			_shadow.enabled = false;
		}
		
	}

	/// <summary>
	/// Tweens back to the captured rest scale or position; the none type only restores the shadow.
	/// </summary>
	void OnButtonUp()
	{
		float dur = 0.08f;
		if(effectType == EffectType.zoomOut || effectType == EffectType.zoomIn) 
		{
			iTween.Stop(gameObject);
			iTween.ScaleTo(gameObject, iTween.Hash("scale", actualScale, "time", dur,
			                                       "easetype", iTween.EaseType.linear));
		}else if(effectType == EffectType.moveDown || effectType == EffectType.moveUp) 
		{
			iTween.Stop(gameObject);
			
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(actualPos.x, actualPos.y , actualPos.z), "time", dur,
			                                      "easetype", iTween.EaseType.linear, "islocal", true));
		}
		
		if(isShadowEffectPresent)
		{
			_shadow.enabled = true;
		}
		
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		isButtonClicked = 0;
		OnButtonUp ();
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		isButtonClicked = 1;
		onClick();
	} 
	

	
	public void OnPointerClick(PointerEventData eventData)
	{
		OnButtonUp ();
	} 
	
	public void OnPointerExit(PointerEventData eventData)
	{
		OnButtonUp ();
	}
	
	public void OnBeginDrag(PointerEventData eventData)
	{
		onClick();
	} 
	
	public void OnPointerEnter(PointerEventData eventData)
	{
		// Re-applies the pressed look when a pointer that is still held comes back after
		// OnPointerExit released the element.
		if(isButtonClicked == 1)
		{
			onClick();
		}
	} 
	
	public enum EffectType
	{
		zoomOut, 
		zoomIn, 
		moveDown, 
		moveUp, 
		none
	}
	void OnDestroy()
	{
		
	}
}
