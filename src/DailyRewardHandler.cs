using UnityEngine;
using System;

/// <summary>
/// Persistent singleton that shows the reward pop-up when LaunchNotification raises its reward
/// alert, and raises OnRewardClosed when the pop-up is closed. It grants nothing itself.
/// </summary>
public class DailyRewardHandler : MonoBehaviour {

	public static DailyRewardHandler instance;
	/// <summary>
	/// LaunchNotification resets its scene-load count from this, so the alert waits for two more
	/// loads.
	/// </summary>
	public static event Action OnRewardClosed = delegate { };

	/// <summary>
	/// The pop-up shown on the alert; its close button calls CloseRewardPopUp.
	/// </summary>
	public GameObject rewardPopUp;

	void Awake()
	{
		// The alert comes on level loads, so the handler survives them; later copies destroy
		// themselves before subscribing.
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
			return;
		}
		rewardPopUp.SetActive(false);
		LaunchNotification.LaunchRewardAlert += OnLaunchRewardAlert;
	}

	void OnLaunchRewardAlert()
	{
		rewardPopUp.SetActive(true);
	}

	/// <summary>
	/// Bound to the pop-up's close button.
	/// </summary>
	public void CloseRewardPopUp()
	{
		rewardPopUp.SetActive(false);
		if (OnRewardClosed != null)
		{
			OnRewardClosed();
		}
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			LaunchNotification.LaunchRewardAlert -= OnLaunchRewardAlert;
			instance = null;
		}
	}
}
