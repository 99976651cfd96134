/*
 * Keeps the run score, best score and money, saving best and money to PlayerPrefs under
 * "bestScore" and "money". Points are scaled by the playing level and by a multiplier that climbs
 * from 1 to at most 7. finalizeScore copies the total into finalScore and doubleScore, stores a
 * new best, and reports it to LocalGCManager when one exists. The static getters read through
 * instance, so they need Awake to have run.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {

	public static ScoreManager instance;

	int totalScore;
	float totalBonus;
	int totalEarnings;
	public static int getScore{ get{ return instance.totalScore; } }
	public static float getBestScore { get { return instance.bestScore; } }
	public int TotalEarnings { get { return totalEarnings; } set { totalEarnings = value; } }

	[HideInInspector]public int finalScore;
	[HideInInspector]public int doubleScore;
	int bestScore;
	[HideInInspector]int airTimeBonus;
	[HideInInspector]public float distanceToComplete;
	[HideInInspector]public int runningScore;
	[HideInInspector]public int multiplier;

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		totalBonus = 0f;
		airTimeBonus = 0;
		multiplier = 1;
		runningScore = PlayerPrefs.GetInt("runningScore", 0);
		totalScore = 0;
		bestScore = PlayerPrefs.GetInt("bestScore");
		totalEarnings = PlayerPrefs.GetInt("money", 0);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void grantPoints(float points)
	{
		// The cast applies to points alone, so the fraction is dropped first: 2.9 points at level
		// 3 with multiplier 2 gives 2 × 3 × 2 = 12.
		int awarded = (int)points * LevelManager.instance.playingLevelNum * multiplier;
		UIManager.instance.showBonus(awarded);
		totalScore += awarded;
	}

	public void grantBossPoints(float points)
	{
		int awarded = (int)points;
		UIManager.instance.showBonus(awarded);
		totalScore += awarded;
	}

	public void grantBonus(int points)
	{
		// Bonuses collect in totalBonus and leave totalScore unchanged.
		totalBonus += points;
		UIManager.instance.showBonus(points);
	}

	public void checkIfBest()
	{
		// A tie does not count as a new best.
		if(finalScore > bestScore)
		{
			setBestScore(finalScore);
		}
	}

	public void setBestScore(int score)
	{
		PlayerPrefs.SetInt("bestScore", score);
		bestScore = PlayerPrefs.GetInt("bestScore");

		if (LocalGCManager.instance)
		{
			LocalGCManager.instance.ReportScore (bestScore, LocalGCManager.LEADERBOARD_ID);
		}
	}

	public void resetScore()
	{
		totalScore = 0;
		multiplier = 1;
	}

	public void finalizeScore()
	{
		finalScore = totalScore;
		doubleScore = totalScore * 2;
		checkIfBest();
	}

	public void multiplierIncrement()
	{
		if (multiplier < 7)
		{
			multiplier++;
		}
	}

	public void debitEarnings(int debitAmount)
	{
		totalEarnings -= debitAmount;
		PlayerPrefs.SetInt("money", totalEarnings);
		FirstScreenManager.instance.UpdateTotalMoney();
	}

	public void creditEarnings(int creditAmount)
	{
		totalEarnings = totalEarnings + creditAmount;
		PlayerPrefs.SetInt("money", totalEarnings);
		FirstScreenManager.instance.UpdateTotalMoney();
	}
}
