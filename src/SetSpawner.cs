/*
 * Lays out noOfRoadsRequired randomly chosen road prefabs once, under RoadParent, in a row along z
 * 487 units apart.
 */
using UnityEngine;

public class SetSpawner : MonoBehaviour {
    public Transform[] roads;
    [Space(10f)]
    public int noOfRoadsRequired = 2;
    [Space]
    public Transform RoadParent;

    private Transform curRoad;
    private Transform nextRoad;
    private float curZ;
    private Vector3 oldSpawnPoint;
    private float spawnDist = 487f;

    void Start() {
        // Starting one step behind zero puts the first road at z 0, then 487, 974 and so on.
        curZ = -1f * spawnDist;

      oldSpawnPoint = new Vector3(0,0, curZ);

        for (int i = 0; i < noOfRoadsRequired; i++) {
            GameObject roadPrefab = roads[Random.Range(0, roads.Length)].gameObject;
            GameObject instSet = GameObject.Instantiate(roadPrefab, oldSpawnPoint + new Vector3(0,0,spawnDist), Quaternion.identity, RoadParent);
            oldSpawnPoint = instSet.transform.position;
        }
    }

    void Update() {
    }
}
