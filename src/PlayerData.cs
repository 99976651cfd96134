/*
 * Describes one selectable character: its display name, portrait texture, and the condition and
 * count that unlock it.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class PlayerData : MonoBehaviour {
	/// <summary>
	/// PlayerSelection maps each condition to a GameStatistics counter, except the consecutive-days
	/// one, which reads the saved day streak.
	/// </summary>
	public enum UnlockType{
		Jump_X_times,
		Die_X_Times,
		Five_Levels_Passed,
		Hit_Obstacles_X_Times,
		Hit_Opponents_X_Times,
		Perfect_Levels_X_Times,
		Reach_X3_Speed_X_Times,
		Reach_X5_Speed_X_Times,
		Reach_X7_Speed_X_Times,
		Earn_Money_X_Times,
		Unlock_with_X_consecutive_days
		
	}
	public UnlockType _unlockType;

	public string playerName;
	public int valueToUnlock;
	public Texture characterTexture;

}
