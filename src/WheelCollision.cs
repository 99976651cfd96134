/*
 * Raises the static isWheelHit flag when this trigger enters or stays on a "dead"-tagged object;
 * only Start clears it.
 */
using UnityEngine;

public class WheelCollision : MonoBehaviour {

	public static bool isWheelHit;

	void Start () {
		isWheelHit = false;
	}

	void Update () {

	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "dead"){
			isWheelHit = true;
		}
	}

	void OnTriggerStay(Collider other){
		if(other.gameObject.tag == "dead"){
			isWheelHit = true;
		}
	}
}
