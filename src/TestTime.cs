using UnityEngine;
using System.Collections;

public class TestTime : MonoBehaviour {

	// Use this for initialization
	public float endTime = 1.5f;
	void Start () {
		StartCoroutine (NitroBoost ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator NitroBoost() {
		float elapsedTime = 0.0f;
		// Counts scaled time, so this moves 5 units/s for endTime seconds. With 1.5 s that is
		// about 7.5 units.
		while (elapsedTime< endTime) {
			elapsedTime += Time.deltaTime;
			transform.Translate (0f, 0f, 5f * Time.deltaTime);
			yield return null;
		}
	}
}
