using UnityEngine;
using System.Collections;

public class PlayerFuseEffect : MonoBehaviour {

	public GameObject playerModel;

	private Coroutine increaseSizeCoroutine;
	private Vector3 plrOrgSize;
	private Vector3 plrMaxSize;
	private float fuzeSizeMultiplier = 0.08f;
	private float increaseSizeTime = 0.25f;

	// Use this for initialization
	void Start () {
		plrOrgSize = playerModel.transform.localScale;
		// Growth is capped at twice the scale taken at Start.
		plrMaxSize = plrOrgSize * 2f;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "Opponent" && gameObject.tag == "Player") {
		}
	}

	/// <summary>
	/// Stops any growth already running, so two coroutines never fight over localScale. The new one
	/// starts from the current scale.
	/// </summary>
	public void IncreaseSize(Vector3 targetSize) {
		if (increaseSizeCoroutine != null) {
			StopCoroutine (increaseSizeCoroutine);
		}
		increaseSizeCoroutine = StartCoroutine (IncreaseSizeCoroutine (targetSize));
	}

	private IEnumerator IncreaseSizeCoroutine(Vector3 targetSize) {
		Vector3 originalSize = playerModel.transform.localScale;
		float elapsed = 0;
		while (elapsed <= increaseSizeTime) {
			elapsed += Time.deltaTime;
			// Once any axis reaches the cap, the scale snaps straight to plrMaxSize on every
			// remaining frame.
			if (playerModel.transform.localScale.x < plrMaxSize.x && playerModel.transform.localScale.y < plrMaxSize.y && playerModel.transform.localScale.z < plrMaxSize.z) {
				// Slerp between two scale vectors also interpolates their length, so the path
				// differs from a straight Lerp. elapsed / increaseSizeTime can go slightly above
				// 1 on the last frame.
				playerModel.transform.localScale = Vector3.Slerp (originalSize, targetSize, elapsed / increaseSizeTime);
			} else {
				playerModel.transform.localScale = plrMaxSize;
			}
			yield return new WaitForEndOfFrame ();
		}
	}

	protected virtual void FixHeight() {
		// Sets the local Y position to the Y scale, which keeps the model's base on the ground
		// when its pivot is centered and its unit height is 2.
		playerModel.transform.localPosition = new Vector3 (playerModel.transform.localPosition.x, playerModel.transform.localScale.y, playerModel.transform.localPosition.z);
	}

}
