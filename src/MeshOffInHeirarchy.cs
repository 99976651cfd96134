/*
 * Hides the mesh of every active object in this hierarchy except the first one found.
 */
using UnityEngine;

public class MeshOffInHeirarchy : MonoBehaviour {
	int activeCount = 0;
	// Use this for initialization
	void Start () {
		// The array starts with this object itself, so it is counted first and keeps its renderer.
		// Each later active entry is expected to carry a MeshRenderer.
		Transform[] allChildren = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren)
        {
            if (child.gameObject.activeSelf)
            {
                activeCount++;
                if (activeCount > 1)
                {
                    child.gameObject.GetComponent<MeshRenderer>().enabled = false;
                }
            }
        }		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
