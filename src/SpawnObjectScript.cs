using UnityEngine;

public class SpawnObjectScript : MonoBehaviour {

	// This is the object that is going to be spawned
	public Transform spawnObjectsPrefab;

	// Offset of the spawned object from this trigger
	public Vector3 ZSpacing;

	// Enable or Disable DropEffect
	public bool DropEffect;

	[Space]
	[Header("Check For Rotation")]
	public bool RotateObjFlag;
	public float rotationY = 180;

	private bool objectSpawnFlag;

	// Use this for initialization
	void Start () {
		objectSpawnFlag = false;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider hit) {
		// Spawns at most once per trigger, and only when this object itself is tagged
		// "SpawnObject" and the player enters.
		if (hit.gameObject.tag == "Player" && objectSpawnFlag == false && gameObject.tag == "SpawnObject") {
			objectSpawnFlag = true;
			Transform SpawnedObject = Instantiate (spawnObjectsPrefab,gameObject.transform.position,Quaternion.identity);
			// Instantiate places the copy at the trigger, then this line moves it by the ZSpacing
			// offset.
			SpawnedObject.transform.position = gameObject.transform.position + ZSpacing;

			// Add tag to the spawned object
			SpawnedObject.gameObject.tag = "dead";
			// Add Collider to it 
			SpawnedObject.gameObject.AddComponent<BoxCollider> ();
			if(DropEffect==true)
			AddRigidbody2SpawnedObject (SpawnedObject);
			if (RotateObjFlag == true)
				RotateSpawnedObject (SpawnedObject);

		}
	}

	// Add Rigidbody with Gravity to the spawned object
	void AddRigidbody2SpawnedObject(Transform spawnedObjectRef) {
		spawnedObjectRef.gameObject.AddComponent<Rigidbody> ();
		// VelocityChange ignores mass, so the object drops at 50 units/s at once, with gravity
		// added on top.
		spawnedObjectRef.gameObject.GetComponent<Rigidbody> ().AddForce (0f, -50.0f, 0f, ForceMode.VelocityChange);
	}

	//Rotate Spawned Object
	void RotateSpawnedObject(Transform spawnedObjectRef) {
		spawnedObjectRef.gameObject.transform.rotation = Quaternion.Euler (0f, rotationY, 0f);
	}
}
