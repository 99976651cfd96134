// Stand-in for the game-services LocalGCManager leaderboard: records and prints each score.
using System.Collections.Generic;
using UnityEngine;

public class LocalGCManager : MonoBehaviour
{
	public const string LEADERBOARD_ID = "leaderboard_best_score";

	public static LocalGCManager instance;

	public List<KeyValuePair<string, long>> reported = new List<KeyValuePair<string, long>>();

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public void ReportScore(long score, string leaderboardId)
	{
		reported.Add(new KeyValuePair<string, long>(leaderboardId, score));
		Debug.Log("Leaderboard: " + leaderboardId + " " + score);
	}
}
