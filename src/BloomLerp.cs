/*
 * Plays one pulse on Bloom.instance.bloomIntensity. It rises from minRange to maxRange, falls back
 * to minRange, then resets its state and disables itself. Enabling the component again plays
 * another pulse.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class BloomLerp : MonoBehaviour {

	public float minRange;
	public float maxRange;
	private bool goneMin;
	private bool goneMax;
	private float direction = 0.1f;
	public float fadeInSpeed = 12;
	public float fadeOutSpeed = 12;
	private float originalFadeInSpeed;

	void Start () {
		goneMin = false;
		goneMax = false;
		originalFadeInSpeed = fadeInSpeed;
		Bloom.instance.bloomIntensity = minRange;
	}

	// Update is called once per frame
	void Update () {
		// The change per second is 0.1 × fadeInSpeed, so the default of 12 gives 1.2 units per
		// second.
		Bloom.instance.bloomIntensity += direction * (Time.deltaTime * fadeInSpeed);
		if(Bloom.instance.bloomIntensity>=maxRange && !goneMax){
			goneMin = false;
			goneMax = true;
		}
		if(goneMax){
			direction = -0.1f;
			fadeInSpeed = fadeOutSpeed;
			if(Bloom.instance.bloomIntensity<=minRange && ! goneMin){
				goneMin = true;
				goneMax = false;direction = 0.1f;
				fadeInSpeed = originalFadeInSpeed;
				Bloom.instance.bloomIntensity=minRange;
				// Direction and speed are restored just above, so enabling the component again
				// starts a fresh rising phase.
				gameObject.GetComponent<BloomLerp>().enabled = false; 
			}
		} 
	}
}
