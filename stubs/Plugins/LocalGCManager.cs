// Stand-in for the game-services LocalGCManager leaderboard: records and prints each score.
using System.Collections.Generic;
using UnityEngine;

public class LocalGCManager : PersistentService<LocalGCManager>
{
	public const string LEADERBOARD_ID = "leaderboard_best_score";

	public List<KeyValuePair<string, long>> reported = new List<KeyValuePair<string, long>>();

	public void ReportScore(long score, string leaderboardId)
	{
		reported.Add(new KeyValuePair<string, long>(leaderboardId, score));
		Debug.Log("Leaderboard: " + leaderboardId + " " + score);
	}
}
