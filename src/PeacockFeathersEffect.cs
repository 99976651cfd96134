/*
 * Fans a row of card transforms out from a shared starting angle into a spread of Z rotations and
 * eases them there every frame. Start picks the starting angle and the targets from the two
 * direction flags, and Update lerps each card toward its precomputed target.
 */
using UnityEngine;

public class PeacockFeathersEffect : MonoBehaviour {

	[Header("Object References.")]
	public Transform [] cardObjects;
	public bool leftToRight;
	public bool rightToLeft;

	//Others.
	public float RotationSpeed = 2.0f;
	float rotZ1 = 90.0f;
	float rotZ2 = 65.0f;
	float rotZ3 = 40.0f;
	float [] cardObjectsRot;
	Quaternion [] toRotations;

	void Start () {
	
		// Start writes targets for indexes 0 to 6, so cardObjects needs at least seven entries;
		// any beyond that keep a zero target, as do all cards when both flags are false.
		cardObjectsRot = new float [cardObjects.Length];
		toRotations = new Quaternion [cardObjects.Length];

		// Check for leftToRight is true and rightToLeft is false.
		if (leftToRight == true && rightToLeft == false){
			
			cardObjectsRot [0] = rotZ1;
			cardObjectsRot [1] = rotZ2;
			cardObjectsRot [2] = rotZ3;
			cardObjectsRot [3] = 0.0f;
			cardObjectsRot [4] = -rotZ3;
			cardObjectsRot [5] = -rotZ2;
			cardObjectsRot [6] = -rotZ1;

			foreach (Transform cardChilds in cardObjects) {
				cardChilds.gameObject.transform.rotation = Quaternion.Euler (0.0f, 0.0f, rotZ1);
			}
		}
		if (rightToLeft == true && leftToRight == false){
			
			cardObjectsRot [0] = -rotZ1;
			cardObjectsRot [1] = -rotZ2;
			cardObjectsRot [2] = -rotZ3;
			cardObjectsRot [3] = 0.0f;
			cardObjectsRot [4] = rotZ3;
			cardObjectsRot [5] = rotZ2;
			cardObjectsRot [6] = rotZ1;

			foreach (Transform cardChilds in cardObjects) {
				cardChilds.gameObject.transform.rotation = Quaternion.Euler (0.0f, 0.0f, -rotZ1);
			}
		}

		// Show the default as left to right.
		if (leftToRight == true && rightToLeft == true){

			foreach (Transform cardChilds in cardObjects) {
				cardChilds.gameObject.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
			}

			cardObjectsRot [0] = rotZ1;
			cardObjectsRot [1] = rotZ2;
			cardObjectsRot [2] = rotZ3;
			cardObjectsRot [3] = 0.0f;
			cardObjectsRot [4] = -rotZ3;
			cardObjectsRot [5] = -rotZ2;
			cardObjectsRot [6] = -rotZ1;
		}

		// Add each rotation to toRotations.
		for (int i = 0; i < cardObjectsRot.Length; i++) {
			toRotations [i] = Quaternion.Euler (0.0f, 0.0f, cardObjectsRot [i]);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		// Quaternion.Lerp with t = RotationSpeed * Time.deltaTime closes a fixed share of the
		// remaining angle each frame, about 3.3% at 2.0 and 60 fps, so cards slow down as they
		// near their targets.
		for (int i = 0; i < cardObjectsRot.Length; i++) {
			cardObjects[i].transform.rotation = Quaternion.Lerp (cardObjects[i].transform.rotation, toRotations[i], RotationSpeed * Time.deltaTime);
		}
	}
}
