/*
 * On each left click, throws a copy of a sphere made at start from this object's position toward
 * negative z. The copy is tagged dead so CharacterCollision counts it as a hit.
 */
using UnityEngine;

public class ThrowObstacles : MonoBehaviour {

	public Transform mainCam;
	Transform ObstaclePrefab;
	// Use this for initialization
	void Start () {
		// The template sphere is created in the scene itself and has no Rigidbody, so each clone
		// gets one added.
		ObstaclePrefab = GameObject.CreatePrimitive(PrimitiveType.Sphere).transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Transform obstacle = Instantiate(ObstaclePrefab , gameObject.transform.position,Quaternion.identity);
			obstacle.gameObject.AddComponent<Rigidbody>();
			obstacle.gameObject.tag = "dead";
			ThrowAtCamera(obstacle);
		}
	}

	void ThrowAtCamera(Transform prefabRef){
		prefabRef.GetComponent<Rigidbody>().AddForce(0,5,-500,ForceMode.Impulse);

	}
}
