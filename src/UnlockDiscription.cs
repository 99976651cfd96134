using UnityEngine;

/// <summary>
/// Words a character's unlock goal: as a task for the locked character pop-up, or as an
/// achievement for the unlock banner and alert. The class name is spelled as its callers use it.
/// </summary>
public class UnlockDiscription {

	/// <summary>
	/// mission true gives the task ("Jump 10 times"), false the achievement ("You jumped 10
	/// times"); value is the goal's number from PlayerData.valueToUnlock.
	/// </summary>
	public static string GetUnlockDis(bool mission, PlayerData.UnlockType type, int value)
	{
		string times = Count(value, "time");
		switch (type)
		{
			case PlayerData.UnlockType.Jump_X_times:
				return mission ? "Jump " + times : "You jumped " + times;
			case PlayerData.UnlockType.Die_X_Times:
				return mission ? "Die " + times : "You died " + times;
			case PlayerData.UnlockType.Five_Levels_Passed:
				return mission ? "Pass " + Count(value, "level") : "You passed " + Count(value, "level");
			case PlayerData.UnlockType.Hit_Obstacles_X_Times:
				return mission ? "Hit obstacles " + times : "You hit obstacles " + times;
			case PlayerData.UnlockType.Hit_Opponents_X_Times:
				return mission ? "Hit opponents " + times : "You hit opponents " + times;
			case PlayerData.UnlockType.Perfect_Levels_X_Times:
				return mission ? "Complete " + Count(value, "perfect level") : "You completed " + Count(value, "perfect level");
			case PlayerData.UnlockType.Reach_X3_Speed_X_Times:
				return mission ? "Reach x3 speed " + times : "You reached x3 speed " + times;
			case PlayerData.UnlockType.Reach_X5_Speed_X_Times:
				return mission ? "Reach x5 speed " + times : "You reached x5 speed " + times;
			case PlayerData.UnlockType.Reach_X7_Speed_X_Times:
				return mission ? "Reach x7 speed " + times : "You reached x7 speed " + times;
			case PlayerData.UnlockType.Earn_Money_X_Times:
				return mission ? "Earn money " + times : "You earned money " + times;
			case PlayerData.UnlockType.Unlock_with_X_consecutive_days:
				return mission ? "Play " + Count(value, "consecutive day") : "You played " + Count(value, "consecutive day");
		}
		return string.Empty;
	}

	/// <summary>
	/// The number with its noun, plural unless it is 1: "1 time", "10 times".
	/// </summary>
	static string Count(int value, string noun)
	{
		return value + " " + noun + (value == 1 ? string.Empty : "s");
	}
}
