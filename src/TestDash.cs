/*
 * Moves this object toward the player's starting position for two seconds with a fixed Z tilt,
 * then adds a Rigidbody to each player child named pCylinder6 and pushes the player every frame
 * after that.
 */
using UnityEngine;
using System.Collections;

public class TestDash : MonoBehaviour {
	public Transform player;
	private bool finishFlag;
	// Use this for initialization
	void Start () {
		StartCoroutine (DashEffect());
	}
	
	// Update is called once per frame
	void Update () {
		if (finishFlag) {
			BlownEffect ();
		}	
	}

	IEnumerator DashEffect() {
		float startTime=Time.time;
		Vector3 toPosition = player.transform.position;
		while (Time.time < startTime + 2f) {
			// Each frame covers 1.4 × deltaTime of the remaining gap, about 2.3% at 60 fps, so the
			// motion eases in.
			transform.position = Vector3.Lerp (gameObject.transform.position, toPosition, 1.4f*Time.deltaTime);
			transform.rotation=Quaternion.Euler(0f,0f,-30f);
			yield return null;
		}
		finishFlag = true;
				Transform[] childTransforms=player.gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform t in childTransforms)
		{
			if(t.gameObject.name=="pCylinder6")
			{
				t.gameObject.AddComponent<Rigidbody>();
			}
		}
	}

	void BlownEffect() {
		if (player.GetComponent<Rigidbody> () != null) {
			player.GetComponent<Rigidbody> ().AddForce (5.0f, 1.0f, 5.0f, ForceMode.Impulse);
		}
	}
}
