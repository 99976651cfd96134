// Stand-in for the in-app billing PurchaseManager: no store, so buying and restoring answer unpaid.
using UnityEngine;

public class PurchaseManager : PersistentService<PurchaseManager>
{
	public void BuyInAppNum(int product)
	{
		Debug.Log("Purchase: product " + product + " not bought (no store)");
	}

	public void RestorePurchases()
	{
		Debug.Log("Purchase: nothing restored (no store)");
	}

	// Tests only: a store that answered paid. Product 1 removes ads, product 2 unlocks all players.
	public void CompletePurchase(int product)
	{
		Debug.Log("Purchase: product " + product + " bought");
		if (product == 1)
			JCBridge.RemoveAds();
		else if (product == 2)
			JCBridge.UnlockAllPlayer();
	}
}
