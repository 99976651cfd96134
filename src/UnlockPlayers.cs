/*
 * Hides its own object once all players are unlocked: it checks JCBridge's flag in Awake and
 * listens for the unlock event until destroyed. Tapping requests purchase number 2.
 */
using UnityEngine;

public class UnlockPlayers : MonoBehaviour
{
    private void Awake()
    {
        JCBridge.OnUnlockAllPlayer += DeAciveSelf;
        if (JCBridge.UnlockedAllPlayer)
            DeAciveSelf();
    }

    public void DeAciveSelf()
    {
        gameObject.SetActive(false);
    }

    public void UnlockPlayerRequest()
    {
        PurchaseManager.instance.BuyInAppNum(2);
    }

    private void OnDestroy()
    {
        JCBridge.OnUnlockAllPlayer -= DeAciveSelf;
    }
}
