using UnityEngine;

public class KillParticleEffect : MonoBehaviour {

	public int timeToKill=3;
	// Use this for initialization
	void Awake () {
		// The object is destroyed timeToKill seconds after it wakes, so changing the field after
		// Awake has no effect.
		Destroy(gameObject,timeToKill);
	}
	void Start()
	{
	
	}

	// Update is called once per frame
	void Update () 
	{

	}
}
