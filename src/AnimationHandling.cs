/*
 * Plays the RIDING clip in a loop at a quarter of its normal speed. When leftRightAnimation is
 * set, it also drives two lean clips straight from horizontal input each frame. Start must set up
 * the lean states before Update writes to them, because Update reads those references without a
 * null check.
 */
using UnityEngine;

public class AnimationHandling : MonoBehaviour {
	
	private Animation anim;
	private AnimationState leanLeft;
	private AnimationState leanRight;
	private float forwardSteer;
	private float inputSteer;
	private float duration;
	private float forwardAnimTime;
	private float backwardAnimTime;
	private float forwardAnimValue;
	private float backwardAnimValue;
	private float animationSpeed;
	private int dir;
	private float initialAnimSpeed;
	private float MAX_ANIMATION_SPEED ;
	private float accel;
	private float timeAccel;
	public bool leftRightAnimation = false;
	private bool isMobile;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animation>();
		// LEFT and RIGHT sit on layer 10 with additive blending, so they add to the riding pose
		// instead of replacing it. ClampForever stops the clips from wrapping, which lets their
		// time be set directly like a slider.
		if(leftRightAnimation){
			leanLeft = anim["LEFT"];
			leanRight = anim["RIGHT"];
			leanLeft.layer =10;
			leanRight.layer =10;
			leanLeft.blendMode = AnimationBlendMode.Additive;
			leanRight.blendMode = AnimationBlendMode.Additive;
			leanLeft.wrapMode = WrapMode.ClampForever;
			leanRight.wrapMode = WrapMode.ClampForever;
			leanRight.enabled = true;
			leanLeft.enabled = true;
			leanRight.weight = 10;
			leanLeft.weight = 10;
		}
		MAX_ANIMATION_SPEED  = 1f;
		initialAnimSpeed = 0.25f;
		accel = 0.1f;
		timeAccel = 4.0f;
		animationSpeed = initialAnimSpeed;
		// A speed of 0.25 plays RIDING at a quarter of its authored rate.
		anim["RIDING"].speed = initialAnimSpeed;
		anim["RIDING"].wrapMode = WrapMode.Loop;
		anim.Play("RIDING");
		isMobile = Application.isMobilePlatform;
	}
	
	// Update is called once per frame
	void Update () {
		inputSteer = Input.GetAxis("Horizontal");
		if(leftRightAnimation){
			// The lean clips are not advanced by time. Their normalized time is set each frame
			// from the axis value, which runs from -1 to 1. For example, an input of 0.6 sets
			// RIGHT to 0.6 and LEFT to -0.6.
			leanLeft.normalizedTime = -inputSteer;
			leanRight.normalizedTime = inputSteer;
		}
	}
}
