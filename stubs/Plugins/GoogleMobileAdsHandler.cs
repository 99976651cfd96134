// Stand-in for GoogleMobileAdsHandler: only its reward-video-closed event, raised by JCBridge.
using System;

public static class GoogleMobileAdsHandler
{
	public static event Action OnRewardVideoClosed;

	internal static void RewardVideoClosed()
	{
		if (OnRewardVideoClosed != null)
			OnRewardVideoClosed();
	}
}
