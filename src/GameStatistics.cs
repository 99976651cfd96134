using UnityEngine;

/// <summary>
/// Play counters that the character unlock goals are measured against. Each one is kept in
/// PlayerPrefs under its own name, so progress toward a goal carries over between sessions.
/// </summary>
public class GameStatistics {

	/// <summary>
	/// Boost pad jumps, counted by MovementController once per boost.
	/// </summary>
	public static int Jump_X_times
	{
		get { return PlayerPrefs.GetInt("Jump_X_times", 0); }
		set { PlayerPrefs.SetInt("Jump_X_times", value); }
	}

	/// <summary>
	/// Runs that ended in a game over.
	/// </summary>
	public static int Die_X_Times
	{
		get { return PlayerPrefs.GetInt("Die_X_Times", 0); }
		set { PlayerPrefs.SetInt("Die_X_Times", value); }
	}

	/// <summary>
	/// Levels completed; despite the name it rises by one on every completed level.
	/// </summary>
	public static int Five_Levels_Passed
	{
		get { return PlayerPrefs.GetInt("Five_Levels_Passed", 0); }
		set { PlayerPrefs.SetInt("Five_Levels_Passed", value); }
	}

	/// <summary>
	/// Levels in which the player touched a deadly obstacle, counted once per level.
	/// </summary>
	public static int Hit_Obstacles_X_Times
	{
		get { return PlayerPrefs.GetInt("Hit_Obstacles_X_Times", 0); }
		set { PlayerPrefs.SetInt("Hit_Obstacles_X_Times", value); }
	}

	/// <summary>
	/// Opponents knocked aside by a dash.
	/// </summary>
	public static int Hit_Opponents_X_Times
	{
		get { return PlayerPrefs.GetInt("Hit_Opponents_X_Times", 0); }
		set { PlayerPrefs.SetInt("Hit_Opponents_X_Times", value); }
	}

	/// <summary>
	/// Levels won and collected with Collect And Continue.
	/// </summary>
	public static int Perfect_Levels_X_Times
	{
		get { return PlayerPrefs.GetInt("Perfect_Levels_X_Times", 0); }
		set { PlayerPrefs.SetInt("Perfect_Levels_X_Times", value); }
	}

	/// <summary>
	/// Levels in which the multiplier reached x3, x5 or x7; each counts once per level.
	/// </summary>
	public static int Reach_X3_Speed_X_Times
	{
		get { return PlayerPrefs.GetInt("Reach_X3_Speed_X_Times", 0); }
		set { PlayerPrefs.SetInt("Reach_X3_Speed_X_Times", value); }
	}

	public static int Reach_X5_Speed_X_Times
	{
		get { return PlayerPrefs.GetInt("Reach_X5_Speed_X_Times", 0); }
		set { PlayerPrefs.SetInt("Reach_X5_Speed_X_Times", value); }
	}

	public static int Reach_X7_Speed_X_Times
	{
		get { return PlayerPrefs.GetInt("Reach_X7_Speed_X_Times", 0); }
		set { PlayerPrefs.SetInt("Reach_X7_Speed_X_Times", value); }
	}

	/// <summary>
	/// Times money was earned.
	/// </summary>
	public static int Earn_Money_X_Times
	{
		get { return PlayerPrefs.GetInt("Earn_Money_X_Times", 0); }
		set { PlayerPrefs.SetInt("Earn_Money_X_Times", value); }
	}

	/// <summary>
	/// Best score of the endless mode.
	/// </summary>
	public static int endlessHighestScore
	{
		get { return PlayerPrefs.GetInt("endlessHighestScore", 0); }
		set { PlayerPrefs.SetInt("endlessHighestScore", value); }
	}
}
