// Stand-in for the GameAnalytics SDK: progression events are written to standard output.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Start, Complete, Fail }

	public static class GameAnalytics
	{
		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression)
		{
			Debug.Log("Analytics: progression " + progressionStatus + " " + progression);
		}
	}
}
