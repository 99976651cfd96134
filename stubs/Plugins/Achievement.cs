// Stand-in for the game-services Achievement reporter: records and prints each report.
using System.Collections.Generic;
using UnityEngine;

public class Achievement : PersistentService<Achievement>
{
	public string[] acheivementsID = { "achievement_1", "achievement_2", "achievement_3", "achievement_4", "achievement_5", "achievement_6" };
	public List<KeyValuePair<string, double>> reported = new List<KeyValuePair<string, double>>();

	public void ReportProgress(string id, double progress)
	{
		reported.Add(new KeyValuePair<string, double>(id, progress));
		Debug.Log("Achievement: " + id + " " + progress);
	}
}
