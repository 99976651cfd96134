/*
 * Persists character selection and per-character unlock status in PlayerPrefs and caches them in
 * static fields. Init must run before playersStatsValue is used. It sizes the cache one larger
 * than the player count, so that index n holds player n, and loads each status from the key
 * PlayerStats_n. The status setters write to PlayerPrefs and then read the value back into the
 * cache.
 */
using UnityEngine;

public class PlayerPresfManager {
	static string selectedPlayer = "selectedPlayer";

	public static int selectedPlayerNum;
	public static int consecutiveDay;
	public static int receivedRewardDayNum;
	public static string key_PlayerStats = "PlayerStats_";
	public static int[] playersStatsValue;

	static bool isInit = false;

	public static void Init(int numberOfPlayers)
	{
		selectedPlayerNum = Prefs_Selected_Player_Num;

		consecutiveDay = Prefs_ConsecutiveDay;

		playersStatsValue = new int[numberOfPlayers + 1];
		
		// Player 1 defaults to alert shown, so it starts out unlocked; players 2 and up default to
		// locked (-1).
		playersStatsValue[1] = PlayerPrefs.GetInt(key_PlayerStats + 1, (int) PlayerStatsEnum.PlayerStats.displayedUnlockedAlert);

		receivedRewardDayNum = Prefs_ReceivedRewardDayNum;

		for (int i = 2; i < playersStatsValue.Length; i++)
		{
			playersStatsValue[i] = PlayerPrefs.GetInt(key_PlayerStats + i, (int) PlayerStatsEnum.PlayerStats.locked);
		}
	}

	public static void UnlockAll()
	{
		// Saves and caches players 2 onward as alert shown; player 1 is left as it is.
		for (int i = 2; i < playersStatsValue.Length; i++)
		{
			PlayerPrefs.SetInt(key_PlayerStats + i, (int) PlayerStatsEnum.PlayerStats.displayedUnlockedAlert);
			playersStatsValue[i] = PlayerPrefs.GetInt(key_PlayerStats + i);
		}
	}
	public static int Prefs_Selected_Player_Num
	{
		get 
		{
			return PlayerPrefs.GetInt(selectedPlayer, 1);
		}
		
		set 
		{
			PlayerPrefs.SetInt(selectedPlayer, value);
		}
	}
	public static int Prefs_ConsecutiveDay
	{
		get 
		{
			return PlayerPrefs.GetInt("consecutiveDay", 1);
		}
		
		set 
		{
			PlayerPrefs.SetInt("consecutiveDay", value);
		}
	}

	public static int Prefs_ReceivedRewardDayNum
	{
		get 
		{
			return PlayerPrefs.GetInt("receivedRewardDayNum", 0);
		}
		
		set 
		{
			PlayerPrefs.SetInt("receivedRewardDayNum", value);
		}
	}

	public static void Prefs_SetPlayerStats(int i, int stats)
	{
		PlayerPrefs.SetInt (key_PlayerStats + i, stats);
		playersStatsValue [i] = PlayerPrefs.GetInt (key_PlayerStats + i);
	}
	public static int Prefs_GetPlayerStats(int i)
	{
		// A status never saved keeps the cached default from Init.
		playersStatsValue[i] = PlayerPrefs.GetInt(key_PlayerStats + i, playersStatsValue[i]);
		return  playersStatsValue[i];
	}
}
