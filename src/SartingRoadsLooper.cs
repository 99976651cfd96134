/*
 * Keeps a chain of starting roads ahead along z by leapfrogging them. Start lines them up 656.5
 * units apart from startPointOnZ. Each roadSpawn trigger moves the current road just past the last
 * one and advances three ring indices, ignoring further triggers for two seconds. jumpToGameplay
 * moves the current and next roads to the gameplay start and hides their "cube (1)" child.
 */
using UnityEngine;
using System.Collections;

public class SartingRoadsLooper : MonoBehaviour {

	public static SartingRoadsLooper instance;
	public Transform[] startingRoads;
	public float startPointOnZ = 4000f;
	int currentRoadIndex;
	int nextRoadIndex;
	int lastRoadIndex;
	bool transpositioning;

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {

		startingRoads[0].position = new Vector3(0, 0, startPointOnZ);
		for(int i = 1; i < startingRoads.Length; i++)
		{
			startingRoads[i].position = new Vector3(0,0, startingRoads[i-1].position.z + 656.5f);
		}

		currentRoadIndex = 0;
		nextRoadIndex = 1;
		lastRoadIndex = startingRoads.Length - 1;
		transpositioning = false;
	}

	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "roadSpawn")
		{
			if(transpositioning == true)
				return;

			transpositioning = true;

			// With three roads at 4000, 4656.5 and 5313, road 0 moves to 5969.5 and the indices
			// become current 1, next 2, last 0.
			startingRoads[currentRoadIndex].position = new Vector3(0,0, startingRoads[lastRoadIndex].position.z + 656.5f);
			changeIndices();
			StartCoroutine( restFlag() );
		}
	}

	void changeIndices()
	{
		if(lastRoadIndex < startingRoads.Length - 1)
			lastRoadIndex++;
		else
			lastRoadIndex = 0;

		if(currentRoadIndex < startingRoads.Length - 1)
			currentRoadIndex++;
		else
			currentRoadIndex = 0;

		if(nextRoadIndex < startingRoads.Length - 1)
			nextRoadIndex++;
		else
			nextRoadIndex = 0;
	}

	IEnumerator restFlag()
	{
		yield return new WaitForSeconds(2f);
		transpositioning = false;
	}

	public void jumpToGameplay(float bikeStartPointZ)
	{
		// diff keeps the road's offset from this object, so the road sits the same distance ahead
		// of the new start z.
		float diff = startingRoads[currentRoadIndex].transform.position.z - transform.position.z;
		startingRoads[currentRoadIndex].transform.position = new Vector3(0, startingRoads [currentRoadIndex].transform.position.y, bikeStartPointZ + diff);

		startingRoads[currentRoadIndex].transform.Find("cube (1)").gameObject.SetActive(false);

		startingRoads [nextRoadIndex].transform.position = new Vector3 (0, startingRoads[currentRoadIndex].transform.position.y, startingRoads[currentRoadIndex].transform.position.z + 656.5f);
		startingRoads [nextRoadIndex].transform.Find("cube (1)").gameObject.SetActive(false);
	}
}
