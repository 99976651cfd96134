using UnityEngine;

/// <summary>
/// Holds the hook for the restore-purchases button. The handler name is spelled as it is.
/// </summary>
public class Restore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The button binding refers to this exact name, so renaming it breaks the hookup.
	/// </summary>
	public void ResoreInApp(){
		PurchaseManager.instance.RestorePurchases();
	}
}
