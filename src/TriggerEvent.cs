/*
 * Runs a one-shot effect when the player enters this trigger. The selected feature plays the
 * target's Take 001 clip forward, hides the target after a delay, or adds gravity Rigidbodies to
 * the listed objects after a delay. A particle object and a camera shake can fire alongside any
 * feature. ResetOnce re-arms the trigger and plays the clip backwards.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Serializable lets Unity show this nested class's list and delay in the Inspector.
/// </summary>
[System.Serializable]
public class ApplyPhysics {
	public GameObject[] physicsObjects;
	public float physicsDelay;
}

public class TriggerEvent : MonoBehaviour {
	public enum SelectFeature{playAnimation, HideGameObject, onlyParticle, addPhysics}
	public SelectFeature selectFeature = new SelectFeature();
	public Transform target;
	private Animation _animation;
	public bool cameraShake;
	public float shakedelay;
	private bool triggered;

	public HideObject _hideObject;
	public ParticleEffect _particleEffect;
	public ApplyPhysics _applyPhysics;
	public PlayAnimation _playAnimation;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
		if (selectFeature == SelectFeature.playAnimation)
		{
			// The Animation is cached only in playAnimation mode, and it is used only in that
			// mode.
			_animation = target.GetComponent<Animation> ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider Other)
	{
		// triggered makes this one-shot until ResetOnce clears it.
		if (Other.tag == "Player" && triggered == false) {
			triggered = true;
			if (selectFeature == SelectFeature.playAnimation) {
				_animation.enabled = true;
				_animation.Play ("Take 001");
				// A speed of 1 plays the clip forward, undoing the -1 that ResetOnce sets.
				_animation ["Take 001"].speed = 1;
			} else if (selectFeature == SelectFeature.HideGameObject) {
				StartCoroutine (ObjectHide ());
			}

			// Common features
			if (_particleEffect.particelEffect) {
				StartCoroutine (EnableParticle ());
			}
			if (cameraShake)
				StartCoroutine (ShakeCamera ());
			if (selectFeature == SelectFeature.addPhysics) {
				StartCoroutine (EnablePhysics ());
			}
		}
	}

	// Hide GameObject
	IEnumerator ObjectHide() {
		yield return new WaitForSeconds (_hideObject.hide_delay);
		target.gameObject.SetActive (false);
	}

	IEnumerator EnablePhysics() {
		yield return new WaitForSeconds (_applyPhysics.physicsDelay);
		// Each listed object gets a Rigidbody with gravity after the single shared delay.
		for (int i = 0; i < _applyPhysics.physicsObjects.Length; i++) {
			_applyPhysics.physicsObjects [i].AddComponent<Rigidbody> ();
			_applyPhysics.physicsObjects [i].GetComponent<Rigidbody> ().useGravity=true;
		}
	}

	IEnumerator EnableParticle() {
		yield return new WaitForSeconds (_particleEffect.particleDelay);
		_particleEffect.particelEffect.gameObject.SetActive (true);
	}

	void OnBecameInvisible() {
		if (selectFeature == SelectFeature.playAnimation) {
		}

	}

	// CameraShake Feature
	IEnumerator ShakeCamera() {
		yield return new WaitForSeconds (shakedelay);

		// Shakes the main camera by up to 1, 1.25 and 1 units in local space for half a second
		// with linear easing.
		iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", new Vector3(1f, 1.25f, 1f),  "time",.5f, "isLocal", true, "easeType", iTween.EaseType.linear));
	}

	void ResetOnce() {
		triggered = false;
		if (selectFeature == SelectFeature.playAnimation) {
			_animation.Play ("Take 001");
			_animation ["Take 001"].speed = -1;
		}
		if (_particleEffect.particelEffect) {
			_particleEffect.particelEffect.gameObject.SetActive (false);
		}
	}

	void OnDestroy() {
	}
}
