/*
 * Plays one pulse on Bloom.instance.bloomThreshold, rising from minRange to maxRange and falling
 * back, then disables itself. While it runs, the threshold colour is held at toColour. When the
 * pulse ends, the colour is switched to fromColour.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class BloomThresholdLerp : MonoBehaviour {

	public Color fromColour = Color.white;
	public Color toColour;
	[Header("Higher Number --> Higher Speed.")]
	public float fadeInSpeed = 12;
	public float fadeOutSpeed = 12;
	[Header("Range.")]
	public float minRange;
	public float maxRange;
	private bool goneMin;
	private bool goneMax;
	private float direction = 0.1f;
	private float originalFadeInSpeed;

	void Start () {
		goneMin = false;
		goneMax = false;
		originalFadeInSpeed = fadeInSpeed;
		// Start snaps the threshold to minRange so every pulse begins from the same value.
		Bloom.instance.bloomThreshold = minRange;
		Bloom.instance.bloomThresholdColor = toColour;
		
	}
	
	// Update is called once per frame
	void Update () {
		Bloom.instance.bloomThreshold += direction * (Time.deltaTime * fadeInSpeed);
		if(Bloom.instance.bloomThreshold>=maxRange && !goneMax){
			goneMin = false;
			goneMax = true;
		}
		if(goneMax){
			direction = -0.1f;
			fadeInSpeed = fadeOutSpeed;
			if(Bloom.instance.bloomThreshold<=minRange && ! goneMin){
				goneMin = true;
				goneMax = false;
				direction = 0.1f;
				fadeInSpeed = originalFadeInSpeed;
				Bloom.instance.bloomThreshold = minRange;
				Bloom.instance.bloomThresholdColor = fromColour;
				gameObject.GetComponent<BloomThresholdLerp>().enabled = false; 
			}
		}
		// In the frame where the component disables itself, this check fails, so the fromColour
		// set above stays. In every other running frame, toColour is applied again.
		if(gameObject.GetComponent<BloomThresholdLerp>().enabled){
			Bloom.instance.bloomThresholdColor = toColour;
		}
	}
}
