/*
 * Shows two kinds of alert for characters that become playable: a panel that slides in when a
 * character unlocks during play or a consecutive-day count is reported, and an unlock alert that
 * steps through a queue of unlocked characters one at a time. The first instance survives scene
 * loads. On each load it finds the camera for the Notification layer, rebuilds the unlock queue
 * from saved player stats and, outside FirstScene, starts the unlock alert and the reward check.
 * The panel slides in with iTween, waits, slides out and then raises OnCompleteNotification, which
 * NotificationHandler uses to clear its in-progress flag. Character previews are copies of the
 * PlayerData objects, moved onto the Notification layer so the notification camera draws them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class LaunchNotification : MonoBehaviour
{
    public bool deletePrefs;
    public  RectTransform notificationRectTransform;
    /// <summary>
    /// Resting local position of the panel, captured in Start before the panel is moved off screen;
    /// ShowDialogue slides the panel back to it.
    /// </summary>
    Vector3 acutalPos;
    /// <summary>
    /// Local point 1.2 screen heights above the origin, where panels are parked off screen; at a
    /// 1080-pixel screen height this is y = 1296.
    /// </summary>
    Vector3 outOfScreenPos;
    public Text notificationDisText;
    public Text notificationDayText;

    public Text unlockAlertDisText;
    public Text name_unlockAler_Text;

    public Transform notificationspawnPoint;
    public Transform unlockSpawnPoint;
    public RectTransform unlockAlert;
    /// <summary>
    /// Taken from unlockAlert's own local position, but used as the target for the tween of its
    /// first child.
    /// </summary>
    Vector3 unlockAlertActualPos;
    public float alertLauchDur = 1;
    public float stayDuration = 1;
    public PlayerList playerlist;
    public static LaunchNotification instance;
    /// <summary>
    /// The events start with an empty handler, so raising them works even with no subscribers.
    /// </summary>
    public static event Action OnCompleteNotification = delegate { };
    public static event Action OnLaunchUnlockAlert = delegate { };
    public Canvas canvas;
    string launchNotificationSceneName;

    GameObject plr;
    GameObject plrUnlockAlert;
    /// <summary>
    /// Zero-based indexes into playerlist.players that wait to be shown as unlock alerts; the
    /// matching prefs and stats slots are index + 1.
    /// </summary>
    List<int> unlockPlayerIndex;
    /// <summary>
    /// Position in unlockPlayerIndex of the next alert to show; it is reset to 0 on every scene
    /// load and whenever the queue runs out.
    /// </summary>
    static int displayCount = 0;
    Camera notificationCamera;
    float actualPlaneDistance;
    public static event Action LaunchRewardAlert = delegate { };
    public static bool dontLauncAlert;
    /// <summary>
    /// Counts scene loads since ResetCounter; checkRewardAlert raises the reward event only from
    /// the second load on.
    /// </summary>
    static int countMainScreenEntry = 0;
    public static event Action OnPlayerChanged = delegate { };
    /// <summary>
    /// 0 while idle, 1 while an unlock alert is on screen; it stops LaunchUnlockAlert from starting
    /// a second alert.
    /// </summary>
    int isUnlockAlertInProgess = 0;
    public RawImage notificationRefImg;
    public RawImage alertRefImg;
    void Awake()
    {

        // Only the first instance is kept and subscribes to events; later copies are destroyed in
        // the else branch.
        if (instance == null)
        {
            // Wipes saved prefs before PlayerPresfManager.Init reads them.
            if (deletePrefs)
            {
                PlayerPrefs.DeleteAll();
                print("Deleted Prefs");
            }
           
            instance = this;
            PlayerPresfManager.Init(playerlist.players.Count);
            // Saved so ResetPlaneDistance can restore the canvas after OnGamePaused sets the
            // distance to 0.
            actualPlaneDistance = canvas.planeDistance;
           

            DontDestroyOnLoad(this.gameObject);
            unlockPlayerIndex = new List<int>();
            unlockAlert.gameObject.SetActive(false);
            // The scene this object woke in; CheckOnConsecutiveDay only acts while that scene is
            // active.
            launchNotificationSceneName=SceneManager.GetActiveScene().name;
            notificationspawnPoint.gameObject.SetActive(false);
            unlockSpawnPoint.gameObject.SetActive(false);
            notificationRectTransform.gameObject.SetActive(false);
            // Captured before anything moves the alert.
            unlockAlertActualPos = unlockAlert.localPosition;
            notificationRectTransform = notificationRectTransform.GetComponent<RectTransform>();
            outOfScreenPos = new Vector3(0, Screen.height*1.2f, 0);
            // These subscriptions are removed in OnDestroy, only for the kept instance.
            SceneManager.sceneLoaded += OnSceneLoaded;
            NotificationHandler.ShowGamePlayNotification += OnShowGamePlayNotification;
            TimeManager.OnconsecutiveDay += OnconsecutiveDayEvent;
                  
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }

    }

    void Start()
    {
        notificationRectTransform = notificationRectTransform.GetComponent<RectTransform>();
        // Start runs after Awake, so the resting position is read before the panel is moved up on
        // the next line.
        acutalPos = notificationRectTransform.localPosition;
        // Keeps x and z but puts the panel 1.2 screen heights up, so the first ShowDialogue slides
        // it down into view.
        notificationRectTransform.localPosition = new Vector3( acutalPos.x, Screen.height * 1.2f, acutalPos.z);
        outOfScreenPos = new Vector3(0, Screen.height * 1.2f, 0);
        DailyRewardHandler.OnRewardClosed += ResetCounter;
    }

    /// <summary>
    /// Sets the text, shows the panel and slides it to acutalPos over alertLauchDur; iTween then
    /// calls RetunBack on this object by name, so renaming that method breaks the chain.
    /// </summary>
    public void ShowDialogue(string dis)
    {
        // Stays null until a scene load has found a matching camera.
        if (notificationCamera != null)
        {
            notificationCamera.gameObject.SetActive(true);
        }
        notificationDisText.text = dis;
        notificationRectTransform.gameObject.SetActive(true);

        iTween.MoveTo(notificationRectTransform.gameObject, iTween.Hash("position", acutalPos, "time", alertLauchDur, "easeType", iTween.EaseType.linear,
        "islocal", true, "oncomplete", "RetunBack", "oncompleteTarget", this.gameObject));
    }
    /// <summary>
    /// Second leg: after waiting stayDuration, slides the panel out to outOfScreenPos, then calls
    /// OnReturnBack. With the defaults the panel is busy for 1 + 1 + 1 = 3 seconds.
    /// </summary>
    void RetunBack()
    {
        iTween.MoveTo(notificationRectTransform.gameObject, iTween.Hash("position", outOfScreenPos, "time", alertLauchDur, "delay", stayDuration, "easeType", iTween.EaseType.linear,
       "islocal", true, "oncomplete", "OnReturnBack", "oncompleteTarget", this.gameObject));

    }

    void OnReturnBack()
    {
    
        notificationRectTransform.gameObject.SetActive(false);
        // The camera stays on in FirstScene and while an unlock alert holds
        // stopCheckingNotification.
        if ((notificationCamera != null) && (!NotificationHandler.stopCheckingNotification))
        {
            if (notificationCamera.gameObject.layer != LayerMask.NameToLayer("FirstScene"))
            {
                notificationCamera.gameObject.SetActive(false);
            }
        }
        if (OnCompleteNotification != null)
        {
            // NotificationHandler clears isNotificationInProgress one second after this.
            OnCompleteNotification();
        }
        if (plr != null)
        {
            // Removes the preview copy made in OnShowGamePlayNotification.
            Destroy(plr.gameObject);
        }
    }

     /// <summary>
     /// Builds an ordinal label such as "2nd" or "11th"; 21st, 22nd and 23rd follow the last digit,
     /// days 11 to 13 get th, and 0 or less gets no suffix.
     /// </summary>
     void OnconsecutiveDayEvent (int days) {
        
        string dis;
        string suffix = string.Empty;
        // Example: 22 gives 22 % 10 = 2 and 22 % 100 = 22, so "nd"; 112 has 112 % 100 = 12, so it
        // falls through to "th".
        if (days % 10 == 1 && days % 100 != 11)
        {
            suffix = "st";
        }
        else if (days % 10 == 2 && days % 100 != 12)
        {
            suffix = "nd";
        }
        else if (days % 10 == 3 && days % 100 != 13)
        {
            suffix = "rd";
        }
        else if (days >= 4)
        {
            suffix = "th";
        }
        dis = days + suffix+" Consecutive Day...";
        // The day text shows the bare number; the suffix goes only into the dialogue text.
        notificationDayText.gameObject.SetActive(true);
        notificationDayText.text = string.Empty + days;

        // Unlocks and queues any consecutive-day characters before the message appears.
        CheckOnConsecutiveDay();

        // Shown only while NotificationHandler is idle. -1 blocks CheckPlayerStats, which needs 0,
        // and survives NotificationHandler's scene-load reset. It goes back to 0 one second after
        // OnCompleteNotification.
        if (NotificationHandler.instance.isNotificationInProgress == 0)
        {
            NotificationHandler.instance.isNotificationInProgress = -1;
            // This message has no character, so the character image is hidden.
            notificationRefImg.enabled = false;
            ShowDialogue(dis);
        }

    }





    /// <summary>
    /// Stops any running tween on the alert's first child and slides it off in 0.2 s.
    /// DisableUnlockAlert then shows the next queued character or closes the alert.
    /// </summary>
    public void DeactiveUnlockAlert()
    {
        iTween.Stop(unlockAlert.GetChild(0).gameObject);
        iTween.MoveTo(unlockAlert.GetChild(0).gameObject, iTween.Hash("position", outOfScreenPos, "time", 0.2f, "easeType", iTween.EaseType.linear,
        "islocal", true, "oncomplete", "DisableUnlockAlert", "oncompleteTarget", this.gameObject));

    }

    public void LaunchUnlockAlert()
    {
        if (isUnlockAlertInProgess == 0)
        {
            isUnlockAlertInProgess = 1;
            if (OnLaunchUnlockAlert != null)
            {
                OnLaunchUnlockAlert();
            }
            if (notificationCamera != null)
            {
                notificationCamera.gameObject.SetActive(true);
            }
            // Suspends NotificationHandler.TrackStatus and keeps the notification camera on in
            // OnReturnBack.
            NotificationHandler.stopCheckingNotification = true;

            int index = 0;
            PlayerData plrData=null;
            // The previous character's preview is removed before the next one is copied.
            if (plrUnlockAlert != null)
            {
                Destroy(plrUnlockAlert.gameObject);
            }

            if (unlockPlayerIndex.Count > displayCount)
            {
                print(alertRefImg);
                // Converts to the 1-based slot. Example: with the queue [2, 5] and displayCount 1,
                // index is 6 and players[5] is shown.
                index = unlockPlayerIndex[displayCount] + 1;
                 plrData = playerlist.players[index - 1];
                name_unlockAler_Text.text = plrData.playerName;
                // Records in prefs that the alert for this character has been shown.
                PlayerPresfManager.Prefs_SetPlayerStats(index, (int)PlayerStatsEnum.PlayerStats.displayedUnlockedAlert);
                unlockAlert.gameObject.SetActive(true);
                // Starts the panel below the screen so it slides up to unlockAlertActualPos.
                unlockAlert.GetChild(0).localPosition = new Vector3(0, -Screen.height * 1.2f, 0);
                iTween.MoveTo(unlockAlert.GetChild(0).gameObject, iTween.Hash("position", unlockAlertActualPos, "time", 0.2f, "easeType", iTween.EaseType.linear,
                "islocal", true));
                unlockAlertDisText.text = UnlockDiscription.GetUnlockDis(false, plrData._unlockType, plrData.valueToUnlock);
                plrUnlockAlert = Instantiate(plrData.gameObject, plrData.transform.position, plrData.transform.rotation);
                plrUnlockAlert.transform.SetParent(unlockSpawnPoint.parent.transform);
                plrUnlockAlert.transform.localPosition = unlockSpawnPoint.localPosition;
                plrUnlockAlert.transform.localScale = unlockSpawnPoint.localScale;

                // Advanced before the next call reads it.
                displayCount++;
                SetLayerRecursively(plrUnlockAlert);
                alertRefImg.texture = plrData.characterTexture;
                // Remembered so UsedPlayer can select this character.
                usedPlayer = index;
            }
            else 
            {
                // Queue used up: hide the camera outside FirstScene, clear the queue and counter,
                // resume checks and free the guard.
                if ((notificationCamera != null) && (notificationCamera.gameObject.layer != LayerMask.NameToLayer("FirstScene")))
                {
                    notificationCamera.gameObject.SetActive(false);
                }
                unlockPlayerIndex.Clear();
                displayCount = 0;
                NotificationHandler.stopCheckingNotification = false;
                if (plrUnlockAlert != null)
                {
                    Destroy(plrUnlockAlert.gameObject);
                }
                isUnlockAlertInProgess = 0;

            }
           
        }
    }

    /// <summary>
    /// 1-based slot of the character in the current alert; 0 until an alert has been shown.
    /// </summary>
    int usedPlayer = 0;
    /// <summary>
    /// Makes the alerted character the current one in prefs, in the stats array and in
    /// PlayerSelectionData, raises OnPlayerChanged, then closes the alert at once, with no
    /// slide-out.
    /// </summary>
    public void UsedPlayer()
    {
        PlayerPresfManager.Prefs_SetPlayerStats(usedPlayer, (int)PlayerStatsEnum.PlayerStats.playedWithNewCharcter);
        PlayerPresfManager.Prefs_Selected_Player_Num = usedPlayer;
        PlayerPresfManager.playersStatsValue[usedPlayer] = (int)PlayerStatsEnum.PlayerStats.playedWithNewCharcter;
        PlayerSelectionData.targetNumber = usedPlayer;
        OnPlayerChanged();
        DisableUnlockAlert();
    }
    private void DisableUnlockAlert()
    {
        // Cleared first so that the LaunchUnlockAlert call below passes its guard.
        isUnlockAlertInProgess = 0;
        unlockAlert.gameObject.SetActive(false);
        print(" displayCount " + displayCount);
        if (unlockPlayerIndex.Count > displayCount)
        {
            LaunchUnlockAlert();
        }
        else
        {
            if ((notificationCamera != null) && (notificationCamera.gameObject.layer != LayerMask.NameToLayer("FirstScene")))
            {
                notificationCamera.gameObject.SetActive(false);
            }
            unlockPlayerIndex.Clear();
            displayCount = 0;
            print("zero");
            NotificationHandler.stopCheckingNotification = false;
            if (plrUnlockAlert != null)
            {
                Destroy(plrUnlockAlert.gameObject);
            }
            print("ad.....");
        }
    }

    private void OnSceneLoaded(Scene s, LoadSceneMode sm)
    {
        ResetPlaneDistance();
        displayCount=0;
        // When several cameras match, the last one wins. Notification-layer cameras are switched
        // off until an alert needs them; FirstScene-layer cameras stay on.
        Camera[] cams = Camera.allCameras;
        for (int i = 0; i < cams.Length; i++)
        {
            if ((cams[i].gameObject.layer == LayerMask.NameToLayer("Notification") )|| (cams[i].gameObject.layer == LayerMask.NameToLayer("FirstScene")))
            {
                canvas.worldCamera = cams[i];
                notificationCamera = cams[i];
                if (cams[i].gameObject.layer != LayerMask.NameToLayer("FirstScene"))
                {
                    notificationCamera.gameObject.SetActive(false);

                }
               
                
            }
        }
        // With only one camera, it becomes the canvas camera and is moved onto the Notification
        // layer itself.
        if (cams.Length == 1)
        {
            canvas.worldCamera = cams[0];
            SetLayerRecursively(cams[0].gameObject);
        }
        // A panel cut off by the load is stopped, parked off screen and hidden, and its preview is
        // destroyed.
        if (plr != null)
        {
            iTween.Stop(notificationRectTransform.gameObject);
            notificationRectTransform.localPosition = new Vector3(acutalPos.x, Screen.height * 1.2f, acutalPos.z);
            notificationRectTransform.gameObject.SetActive(false);
            Destroy(plr.gameObject);
        }
        int consecutiveDays = 0;
        countMainScreenEntry++;
        // The queue is rebuilt from scratch below. Consecutive-day characters get unlocked once
        // the saved count reaches valueToUnlock, then every character whose stat equals
        // unlockedFromGamePlay is queued.
        unlockPlayerIndex.Clear();

        for (int i = 0; i < playerlist.players.Count; i++)
        {
            if (playerlist.players[i]._unlockType == PlayerData.UnlockType.Unlock_with_X_consecutive_days)
            {
                if (PlayerPresfManager.playersStatsValue[i + 1] <= (int)PlayerStatsEnum.PlayerStats.unlockedFromPlayerSelection)
                {
                    // The condition is always true here, so consecutiveDays is always the saved
                    // consecutive day count.
                    consecutiveDays = (PlayerPresfManager.playersStatsValue[i + 1] <= (int)PlayerStatsEnum.PlayerStats.unlockedFromPlayerSelection) ? PlayerPresfManager.Prefs_ConsecutiveDay : playerlist.players[i].valueToUnlock;
                    if (consecutiveDays >= playerlist.players[i].valueToUnlock)
                    {
                        PlayerPresfManager.Prefs_SetPlayerStats(i + 1, (int)PlayerStatsEnum.PlayerStats.unlockedFromGamePlay);
                    }
                }
                   
            }
            if (PlayerPresfManager.playersStatsValue[i + 1] == (int)PlayerStatsEnum.PlayerStats.unlockedFromGamePlay)
            {
                unlockPlayerIndex.Add(i);

            }

        }

        // FirstScene shows neither unlock alerts nor the reward alert.
        if (SceneManager.GetActiveScene().name != "FirstScene")
        {
            LaunchUnlockAlert();
            checkRewardAlert();
        }
    }
    /// <summary>
    /// Hooked to DailyRewardHandler.OnRewardClosed, so after a reward closes it takes two more
    /// scene loads before the reward event fires again.
    /// </summary>
    void ResetCounter () {
        countMainScreenEntry = 0;
    }
   void OnBgAnimationCompleted () {
    checkRewardAlert();
    if ((unlockPlayerIndex.Count <= 0) && (GameStatistics.endlessHighestScore > 5))
    {
      }
   }

    /// <summary>
    /// Fires only with an empty unlock queue. Example: on the first load after ResetCounter the
    /// count is 1, so nothing happens; the second load raises LaunchRewardAlert.
    /// </summary>
    void checkRewardAlert () {
        if ((unlockPlayerIndex.Count == 0) && (countMainScreenEntry >= 2))
        {

            if (LaunchRewardAlert != null)
            {
                LaunchRewardAlert();
            }
        }
    }

    /// <summary>
    /// Checks every 0.1 s while dontLauncAlert is true and ends once it is false.
    /// </summary>
    IEnumerator LaunchUnlockAlertAfterDelay()
    {

        while (dontLauncAlert)
        {
            yield return new WaitForSeconds(0.1f);
          

        }
    }

    /// <summary>
    /// Handles NotificationHandler.ShowGamePlayNotification. It places a copy of the character at
    /// the notification spawn point, shows its unlock text with the character image, hides the day
    /// number and queues the zero-based index.
    /// </summary>
    void OnShowGamePlayNotification (PlayerData plrData,int indx) {
        notificationRefImg.texture = plrData.characterTexture;
        plr = Instantiate(plrData.gameObject, plrData.transform.position, plrData.transform.rotation);
        SetLayerRecursively(plr);
        plr.transform.SetParent(notificationspawnPoint.parent.transform);
        plr.transform.localPosition = notificationspawnPoint.localPosition;
        plr.transform.localScale = notificationspawnPoint.localScale;

        ShowDialogue(UnlockDiscription.GetUnlockDis(false, plrData._unlockType, plrData.valueToUnlock));
        notificationRefImg.enabled = true;
        notificationDayText.gameObject.SetActive(false);
        unlockPlayerIndex.Add(indx);
    }

    /// <summary>
    /// Depth-first, so every descendant ends up on the Notification layer.
    /// </summary>
    void SetLayerRecursively(GameObject obj)
    {
        obj.layer = LayerMask.NameToLayer("Notification");

        foreach (Transform child in obj.transform)
        {
          SetLayerRecursively(child.gameObject);  
        }
    }

    /// <summary>
    /// Same unlock test as the scan in OnSceneLoaded, but it runs only in the launch scene and
    /// queues each character at the moment it unlocks.
    /// </summary>
    void CheckOnConsecutiveDay()
    {
        int consecutiveDays = 0;

        if (launchNotificationSceneName == SceneManager.GetActiveScene().name)
        {
            for (int i = 0; i < playerlist.players.Count; i++)
            {
                if (playerlist.players[i]._unlockType == PlayerData.UnlockType.Unlock_with_X_consecutive_days)
                {

                    if (PlayerPresfManager.playersStatsValue[i + 1] <= (int)PlayerStatsEnum.PlayerStats.unlockedFromPlayerSelection)
                    {   
                        consecutiveDays = (PlayerPresfManager.playersStatsValue[i + 1] <= (int)PlayerStatsEnum.PlayerStats.unlockedFromPlayerSelection) ? PlayerPresfManager.Prefs_ConsecutiveDay : playerlist.players[i].valueToUnlock;
                        if (consecutiveDays >= playerlist.players[i].valueToUnlock)
                        {
                            PlayerPresfManager.Prefs_SetPlayerStats(i + 1, (int)PlayerStatsEnum.PlayerStats.unlockedFromGamePlay);
                            unlockPlayerIndex.Add(i);
                        }
                    }
                        
                }

            }
        }

    }

    /// <summary>
    /// Setting the plane distance to zero holds until the next scene load calls ResetPlaneDistance.
    /// </summary>
    void OnGamePaused()
    {
        canvas.planeDistance = 0;
    }

    void ResetPlaneDistance()
    {
        canvas.planeDistance = actualPlaneDistance;
    }


    void OnDestroy()
    {
        // Only the kept instance subscribed, so only it unsubscribes.
        if (instance == this)
        {

            TimeManager.OnconsecutiveDay -= OnconsecutiveDayEvent;
            SceneManager.sceneLoaded -= OnSceneLoaded;
            NotificationHandler.ShowGamePlayNotification -= OnShowGamePlayNotification;
            DailyRewardHandler.OnRewardClosed -= ResetCounter;
             
        }

    }


}
