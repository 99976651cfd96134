using UnityEngine;

public class TriggerAnimationScript : MonoBehaviour {

	public GameObject animObject;
	private Animation anim;
	// Use this for initialization
	void Start () {
		anim = animObject.GetComponent<Animation> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider hit) {
		if (hit.gameObject.tag == "Player") {
			// There is no once-only flag, so every player entry restarts the clip.
			anim.Play ("CardAnim");
		}
	}
}
