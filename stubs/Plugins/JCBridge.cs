// Stand-in for the native ad bridge JCBridge: ads are printed, a reward video ends as watched unless a test says otherwise.
using System;
using UnityEngine;

public static class JCBridge
{
	public enum RewardVideoStatus { None, Success, Skipped }

	public static event Action OnRemoveAds;
	public static event Action OnUnlockAllPlayer;

	public static int isAdsRemovedVal;
	public static bool UnlockedAllPlayer;
	public static RewardVideoStatus rewardVideoStatus;

	// Tests only: false makes the next reward videos end skipped.
	public static bool NextRewardVideoWatched = true;

	public static void LaunchAdInterstitial()
	{
		if (isAdsRemovedVal != 0)
			return;
		Debug.Log("Ad: interstitial shown");
	}

	public static void LaunchRewardVideoAd()
	{
		rewardVideoStatus = NextRewardVideoWatched ? RewardVideoStatus.Success : RewardVideoStatus.Skipped;
		Debug.Log("Ad: reward video " + (NextRewardVideoWatched ? "watched" : "skipped"));
		GoogleMobileAdsHandler.RewardVideoClosed();
	}

	public static void UnlockAllPlayer()
	{
		UnlockedAllPlayer = true;
		if (OnUnlockAllPlayer != null)
			OnUnlockAllPlayer();
	}

	internal static void RemoveAds()
	{
		isAdsRemovedVal = 1;
		if (OnRemoveAds != null)
			OnRemoveAds();
	}
}
