/*
 * Controls rider pitch and the crash. The arrow keys rotate the rear and front pivots to tip the
 * bike back or forward. Releasing a key lets iTween ease that pivot back to zero pitch. When
 * CharacterCollision.isCharacterHit is raised, the rider is swapped for a dummy, the dummy is
 * thrown using the recorded velocity, and the bike is handed to free physics. Grounding comes from
 * MovementController.instance.
 */
using UnityEngine;
using System.Collections;

public class BodyController : MonoBehaviour {
	
	public static BodyController instance;
	public GameObject character;
	public GameObject dummy;
	public Transform frontPivot;
	public Transform rearPivot;
	public GameObject bike;
	public float rotateSpeed = 2;
	private Rigidbody movingRig;
	private Vector3 zeroPoint;
	private Quaternion stableRot;
	private bool doingWheelie;
	private bool doingStoppie;
	[HideInInspector]
	public bool charHit ;
	private Vector3 hitForce;
	private float frontFlipLimiter;
	private float backFlipLimiter;
	private bool bikeOn;
	private float forwardVel;
	private bool recorded;
	
	void Awake(){
		instance = this;
	}

	void Start () {
		zeroPoint = new Vector3(0,0,0);
		stableRot.eulerAngles = zeroPoint;
		bikeOn = true;
		charHit = false;
		recorded = false;
		movingRig = transform.GetComponent<Rigidbody>();
	}
		
	void Update () {
		if(movingRig != null){
			if(movingRig.velocity.z <10f){
				if(movingRig.velocity.z>=0){
					frontFlipLimiter = movingRig.velocity.z;
				}
			}
			if(movingRig.velocity.z >-10f){
				if(movingRig.velocity.z<=0){
					backFlipLimiter = movingRig.velocity.z;
				}
			}
		}
		if(bikeOn){
			if(Input.GetKey(KeyCode.LeftArrow)){
				// This stops any return tween on the rear pivot, so it does not fight the manual
				// rotation.
				iTween.Stop(rearPivot.gameObject);
				backFlip(rotateSpeed);
				doingWheelie = true;
			}
			if(Input.GetKeyUp(KeyCode.LeftArrow)){
				doingWheelie = false;
			}
			if(Input.GetKey(KeyCode.RightArrow)){
				iTween.Stop(frontPivot.gameObject);
				frontFlip(rotateSpeed);
				doingStoppie = true;
			}
			if(Input.GetKeyUp(KeyCode.RightArrow)){
				doingStoppie = false;
			}
			// localEulerAngles wraps into 0–360, so a pitch of -30 reads as 330. Values above 280
			// therefore mean the rear pivot is tipped back by less than 80 degrees. The coroutine
			// is started every frame while this holds.
			if(rearPivot.localEulerAngles.x > 280 && !doingWheelie){
				StartCoroutine(backFlipStablizer());
			}
			// This matches a front pivot tipped forward between 0 and 85 degrees with the right
			// arrow released.
			if(frontPivot.localEulerAngles.x < 85){
			if( frontPivot.localEulerAngles.x > 0 && !doingStoppie){
					StartCoroutine(frontFlipStablizer());
				}
			}
			if(CharacterCollision.isCharacterHit){
				charHit = true;
			}
			// killCharacter clears bikeOn, so the crash runs once and this whole block stops
			// afterwards.
			if(charHit){
				getHitForce();
				killCharacter();
			}
		}
	}
	/// <summary>
	/// forwardVel is forward speed divided by 40, so a speed of 20 gives 0.5. It only updates while
	/// below 1 and is zeroed at speeds of 0.1 or less, so a stopped bike cannot lift. The rear
	/// pivot only tilts when the front pivot is level or reads above 260; otherwise the front pivot
	/// is rotated back first. With flipSpeed 2 and forwardVel 0.5, the rear tilts by -1 per frame.
	/// </summary>
	public void backFlip(float flipSpeed){
		if(forwardVel < 1){
			forwardVel = movingRig.velocity.z/40f;
		}
		if(movingRig.velocity.z <=0.1f){
			forwardVel = 0f;
		}
		if(frontPivot.localEulerAngles.x <= 0f || frontPivot.localEulerAngles.x > 260){
			float rearTilt = flipSpeed * -1 * forwardVel;
			rearPivot.Rotate(new Vector3((rearTilt) - transform.localRotation.z, 0, 0 ));
			if(rearTilt <= 0){
				return;
			}
		}
		else{
			frontPivot.Rotate(new Vector3((-1 * flipSpeed) - transform.localRotation.z, 0, 0 ));
			return;
		}
	}
	/// <summary>
	/// While the rear pivot is not tipped back (0–260), the front pivot pitches forward only in the
	/// air and nothing happens on the ground. Otherwise, the rear pivot is rotated forward toward
	/// level first.
	/// </summary>
	public void frontFlip(float flipSpeed ){
		if(rearPivot.localEulerAngles.x >= 0 && rearPivot.localEulerAngles.x < 260){
			if(!MovementController.instance.isGrounded){
				frontPivot.Rotate(new Vector3((1 * flipSpeed) - transform.localRotation.z, 0, 0 ));
				return;
			}
			return;
		}
		else{
			rearPivot.Rotate(new Vector3((1 * flipSpeed) - transform.localRotation.z, 0, 0 ));
			return;
		}
	}
	IEnumerator frontFlipStablizer(){
		yield return new WaitForSeconds(0.1f);
		if(MovementController.instance.isGrounded){
			// On the ground the return uses a bounce ease; in the air it is linear. Both take 1.5
			// seconds.
			iTween.RotateTo(frontPivot.gameObject,iTween.Hash("x",0,"islocal",true,"time",1.5f,"easetype","easeOutBounce"));
		}else{
			iTween.RotateTo(frontPivot.gameObject,iTween.Hash("x",0,"islocal",true,"time",1.5f,"easetype","linear"));
		}
	}
	IEnumerator backFlipStablizer(){
		yield return new WaitForSeconds(0.1f);
		if(MovementController.instance.isGrounded){
			iTween.RotateTo(rearPivot.gameObject,iTween.Hash("x",0,"islocal",true,"time",1.5f,"easetype","easeOutBounce"));
		}else{
			iTween.RotateTo(rearPivot.gameObject,iTween.Hash("x",0,"islocal",true,"time",1.5f,"easetype","linear"));
		}
	}
	void getHitForce(){
		if(recorded){
			return;
		}
		// The velocity must be captured before killEffect destroys this rigidbody. recorded keeps
		// the first reading.
		hitForce = movingRig.velocity;
		recorded = true;
	}
	
	void killCharacter(){
		character.SetActive(false);
		dummy.SetActive(true);
		killEffect();
		bikeOn = false;
		// Clearing the static flag stops a later frame from seeing the old hit.
		CharacterCollision.isCharacterHit = false;
		charHit = false;
	}
	
	void killEffect(){
		// The dummy is thrown with an impulse of 5 times the recorded velocity. Then movement
		// control is turned off, the bike's mesh collider replaces this object's sphere collider,
		// and the rigidbody moves from this object to the bike so the bike falls on its own.
		dummy.GetComponentInChildren<Rigidbody>().AddForce(hitForce*5,ForceMode.Impulse);
		transform.GetComponent<MovementController>().enabled =false;
		bike.GetComponent<MeshCollider>().enabled = true;
		transform.GetComponent<SphereCollider>().enabled = false;
		Destroy(GetComponent<Rigidbody>());
		bike.AddComponent<Rigidbody>();
		
	}

}
