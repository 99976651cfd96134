using UnityEngine;
using System;

/// <summary>
/// Persistent singleton in the first scene that counts consecutive days of play in PlayerPrefs and
/// raises OnconsecutiveDay once for each newly counted day.
/// </summary>
public class TimeManager : MonoBehaviour {

	public static TimeManager instance;
	/// <summary>
	/// Carries the consecutive day count; LaunchNotification subscribes in its Awake, so raising it
	/// from Start reaches it.
	/// </summary>
	public static event Action<int> OnconsecutiveDay = delegate { };

	/// <summary>
	/// Pref holding the last day played, as a day number (days since 1 Jan 0001); -1 before the
	/// first launch.
	/// </summary>
	static string lastPlayedDay = "lastPlayedDay";

	void Awake()
	{
		// Only the first instance survives scene loads, so returning to the first scene does not
		// count the day again.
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
	}

	void Start()
	{
		if (instance != this)
		{
			return;
		}
		CountConsecutiveDay();
	}

	/// <summary>
	/// Same day as the last one played: no change. The next day: one more. A longer gap (or a clock
	/// set back): back to 1. The first launch counts as day 1. The event is raised only when a day
	/// is counted.
	/// </summary>
	void CountConsecutiveDay()
	{
		int today = (int) (DateTime.Now.Date.Ticks / TimeSpan.TicksPerDay);
		int lastDay = PlayerPrefs.GetInt(lastPlayedDay, -1);

		if (lastDay == today)
		{
			return;
		}

		if (lastDay != -1 && today - lastDay == 1)
		{
			PlayerPresfManager.Prefs_ConsecutiveDay = PlayerPresfManager.Prefs_ConsecutiveDay + 1;
		}
		else
		{
			PlayerPresfManager.Prefs_ConsecutiveDay = 1;
		}
		PlayerPrefs.SetInt(lastPlayedDay, today);
		PlayerPresfManager.consecutiveDay = PlayerPresfManager.Prefs_ConsecutiveDay;

		if (OnconsecutiveDay != null)
		{
			OnconsecutiveDay(PlayerPresfManager.consecutiveDay);
		}
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
