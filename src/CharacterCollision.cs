/*
 * Marks the character as hit when its trigger touches an object tagged dead or ground, setting
 * both this static flag and LattuCollision.isLattuHit.
 */
using UnityEngine;

public class CharacterCollision : MonoBehaviour {
	public static bool isCharacterHit;
	// Use this for initialization
	void Start () {
		isCharacterHit = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other)
     {
		if(other.gameObject.tag == "dead" || other.gameObject.tag == "ground")
        {
            isCharacterHit = true;
			LattuCollision.isLattuHit = true;
			print("Collided with : " + other.name);
        }
	}

	/// <summary>
	/// Repeats the check on every physics step during contact, so the flags stay set while the
	/// overlap lasts.
	/// </summary>
	void OnTriggerStay(Collider other)
     {
		if(other.gameObject.tag == "dead" || other.gameObject.tag == "ground")
        {
            isCharacterHit = true;
			LattuCollision.isLattuHit = true;
        } 
	}

}
