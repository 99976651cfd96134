/*
 * Hides its own object once ads are removed, right away if JCBridge already reports it, otherwise
 * when OnRemoveAds fires; OnDestroy detaches the handler.
 */
using UnityEngine;

public class RemoveAds : MonoBehaviour {

	// Use this for initialization
	void Start () {
		JCBridge.OnRemoveAds += new System.Action(OnRemoveAds);
		if (JCBridge.isAdsRemovedVal != 0) {
			OnRemoveAds ();
		}
	}

	void OnRemoveAds() {
		transform.gameObject.SetActive (false);
	}
	
	public void RemoveAd(){
		PurchaseManager.instance.BuyInAppNum(1);
	}

	void OnDestroy() {
		JCBridge.OnRemoveAds -= new System.Action(OnRemoveAds);
	}

}
