/*
 * Checks game statistics once a second. When a character's counter reaches its unlock threshold,
 * it raises ShowGamePlayNotification and saves that character as unlocked from gameplay.
 * isNotificationInProgress gates this: CheckPlayerStats acts only at 0 and sets 1 before
 * unlocking, and LaunchNotification's OnCompleteNotification brings it back to 0 one second later.
 * The timer starts on the first scene load, and stopCheckingNotification, set while an unlock
 * alert is shown, pauses the checks.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NotificationHandler : MonoBehaviour
{
    /// <summary>
    /// Carries the character's PlayerData and its zero-based index in the player list.
    /// </summary>
    public static event Action<PlayerData,int > ShowGamePlayNotification = delegate {  };
    /// <summary>
    /// Set by TrackStatus or ImediateTrackStatus right before each CheckPlayerStats call, which
    /// compares it with the threshold.
    /// </summary>
    int current_X_Value;
     [HideInInspector]
    public int isNotificationInProgress;
     public static bool stopCheckingNotification;
    public static NotificationHandler instance;
    /// <summary>
    /// Ensures InvokeRepeating is set up only once across scene loads.
    /// </summary>
    bool trackingInProgress;
    void Awake()
    {

        if (instance == null)
        {
            instance = this;
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
        else
        {
            return;
        }

    }

    void OnSceneLoaded(Scene s, LoadSceneMode sm)
    {
        if (!trackingInProgress)
        {
            // First check after one second, then one every second.
            this.InvokeRepeating("TrackStatus", 1, 1);
            trackingInProgress = true;
        }
        // Each load lifts the pause, and resets the gate unless a day message holds -1.
        stopCheckingNotification = false;
        if (isNotificationInProgress != -1)
        {
            isNotificationInProgress = 0;
        }
       
    }
    void Start()
    {
        LaunchNotification.OnCompleteNotification += OnCompleteNotificationEvent;
        
    }

    /// <summary>
    /// Maps each character's unlock type to its GameStatistics counter. A type not in the switch
    /// keeps the value from the previous character.
    /// </summary>
    void TrackStatus()
    {
        if (PlayerList.instance != null)
        {
            for (int i = 1; i < PlayerList.instance.players.Count; i++)
            {
                    // Read for every character, so a pause set during the loop skips the remaining
                    // ones.
                    if (!stopCheckingNotification)
                {
                    switch (PlayerList.instance.players[i]._unlockType)
                    {
                        case PlayerData.UnlockType.Jump_X_times:
                            current_X_Value = GameStatistics.Jump_X_times;
                            break;
                        case PlayerData.UnlockType.Die_X_Times:
                             current_X_Value = GameStatistics.Die_X_Times;
                            break;
                        case PlayerData.UnlockType.Five_Levels_Passed:
                            current_X_Value = GameStatistics.Five_Levels_Passed;
                            break;
                        case PlayerData.UnlockType.Hit_Obstacles_X_Times:
                            current_X_Value = GameStatistics.Hit_Obstacles_X_Times;
                            break;
                        case PlayerData.UnlockType.Hit_Opponents_X_Times:
                            current_X_Value = GameStatistics.Hit_Opponents_X_Times;
                            break;
                        case PlayerData.UnlockType.Perfect_Levels_X_Times:
                            current_X_Value = GameStatistics.Perfect_Levels_X_Times;
                            break;
                        case PlayerData.UnlockType.Reach_X3_Speed_X_Times:
                            current_X_Value = GameStatistics.Reach_X3_Speed_X_Times;
                            break;
                        case PlayerData.UnlockType.Reach_X5_Speed_X_Times:
                            current_X_Value = GameStatistics.Reach_X5_Speed_X_Times;
                            break;
                        case PlayerData.UnlockType.Reach_X7_Speed_X_Times:
                            current_X_Value = GameStatistics.Reach_X7_Speed_X_Times;
                            break;
                        case PlayerData.UnlockType.Earn_Money_X_Times:
                            current_X_Value = GameStatistics.Earn_Money_X_Times;
                            break;
                        case PlayerData.UnlockType.Unlock_with_X_consecutive_days:
                            // While the character is not unlocked, this is the saved
                            // consecutive-day count; otherwise it is valueToUnlock itself.
                            current_X_Value = (PlayerPresfManager.playersStatsValue[i + 1] <= (int)PlayerStatsEnum.PlayerStats.unlockedFromPlayerSelection) ? PlayerPresfManager.Prefs_ConsecutiveDay : PlayerList.instance.players[i].valueToUnlock;
                            break;

                    }
                    CheckPlayerStats(i);

                }

            }
        }
    }

    /// <summary>
    /// Runs the check at once, without waiting for the timer, for money and opponent-hit characters
    /// only.
    /// </summary>
    public void ImediateTrackStatus()
    {
        for (int i = 1; i < PlayerList.instance.players.Count; i++)
        {
            if (PlayerList.instance.players[i]._unlockType == PlayerData.UnlockType.Earn_Money_X_Times)
            {
                current_X_Value = GameStatistics.Earn_Money_X_Times;
                CheckPlayerStats(i);
            }
            else if (PlayerList.instance.players[i]._unlockType == PlayerData.UnlockType.Hit_Opponents_X_Times)
            {
                current_X_Value = GameStatistics.Hit_Opponents_X_Times;
                CheckPlayerStats(i);

            }
        }
    }

    void CheckPlayerStats(int i)
    {
         // Three conditions: not yet unlocked, no notification running, and counter at least
         // valueToUnlock. Example: a threshold of 50 unlocks at a counter of 50, but not at 49.
         if (PlayerPresfManager.playersStatsValue[i + 1] <= (int)PlayerStatsEnum.PlayerStats.unlockedFromPlayerSelection)
        {
            if (isNotificationInProgress == 0)
            {
                if (current_X_Value >= PlayerList.instance.players[i].valueToUnlock)
                {
                    // Set before unlocking, so each notification unlocks a single character.
                    isNotificationInProgress = 1;
                    UnlockNewPlayer(i);
                }
            }
        }
    }


    /// <summary>
    /// Raises the event before saving the stat in prefs slot indx + 1.
    /// </summary>
    public void UnlockNewPlayer(int indx)
    {
        print("UnlockNewPlayer "+indx);
        if (ShowGamePlayNotification != null)
        {
            ShowGamePlayNotification(PlayerList.instance.players[indx], indx);
        }
        PlayerPresfManager.Prefs_SetPlayerStats(indx + 1, (int)PlayerStatsEnum.PlayerStats.unlockedFromGamePlay);
    }
    void OnCompleteNotificationEvent()
    {
        StartCoroutine(ResetNotification());
    }

    /// <summary>
    /// Waits one second before clearing the flag; this also overwrites a -1.
    /// </summary>
    IEnumerator ResetNotification()
    {
        yield return new WaitForSeconds(1);
        isNotificationInProgress = 0;
    }

  

    void OnDestroy()
    {
        // Every handler subscribed in Start, so every one leaves the event.
        LaunchNotification.OnCompleteNotification -= OnCompleteNotificationEvent;
        if (instance == this)
        {
            // Only the instance subscribed to sceneLoaded.
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }
    }

}
