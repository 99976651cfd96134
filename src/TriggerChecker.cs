using UnityEngine;

public class TriggerChecker : MonoBehaviour {

	public Transform[] horrorTrees;

	private bool horrorTreeFlag;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other)
	{
		// Runs once, and every entry in horrorTrees needs a HorrorTreeEffect component.
		if (other.tag=="Player" && gameObject.tag == "HorrorTree" && horrorTreeFlag == false) {
			horrorTreeFlag = true;
			foreach (Transform horrorTree in horrorTrees) {
				horrorTree.GetComponent<HorrorTreeEffect> ().enabled = true;
			}
		}
	}
}
