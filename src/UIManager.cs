/*
 * Drives the in-run HUD and end-of-run panels: while a run is active it copies ScoreManager values
 * into text fields every frame and restyles the multiplier label by its exact value, while
 * gameplay code calls in to fill or reset the multiplier bar, spawn bonus labels and open the
 * game-over or level-complete panel. Button handlers pause or resume by toggling panels and
 * Time.timeScale, and the collect handlers credit earnings once, guarded by the shared collecting
 * flag, before reloading a scene or advancing a level. The doubled payout is deferred: the double
 * buttons only record which path to take and start a reward video, and OnRewarded, subscribed in
 * Start and removed in OnDestroy, finishes the payout. Crown progress persists across runs in
 * PlayerPrefs as a miles countdown and an achievement index, and every level number divisible by
 * six is treated as a crown level.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts reach this component statically; if several UIManagers awake,
    /// the last one wins.
    /// </summary>
    public static UIManager instance;

    /// <summary>
    /// Hits needed to fill the multiplier bar; each fillMultiplierBar call adds 1/this. With 5,
    /// each hit adds 0.2, so from the 0.1 start the bar reaches 0.9 after four hits, and the fifth
    /// would go past 1, where the Image clamps fillAmount.
    /// </summary>
    private int hitsToIncrementMul = 1;

    public int HitsToIncrementMul
    {
        get { return hitsToIncrementMul; }
        set { hitsToIncrementMul = value; }
    }

    public GameObject gamePlayCanvas;
    public GameObject mainScreenCanvas;

    public GameObject gameOverScreen;
    public GameObject levelCompleteScreen;
    public GameObject pauseScreen;

    public GameObject gameplayUI;

    public Text distanceCovered;
    public Text bonusPrefab;

    public Text finalScore;
    public Text finalScoreDouble;
    public Text totalMoney;

    public Text bestScore;
    public Text runningScore;

    public Text lcTotalMoney;
    public Text lcEarnedMoney;
    public Text lcEarnedMoney2;


    public Text FlyingTimeText; // multiplier display

    public Text scoreText; // score value.
    Transform sceneCam;

    public Image multiplierFillBar;



    public InputField playerNameField;

    public Text milesText;
    public Text achievementText;
    public GameObject DragonImgObj;
    public GameObject BossDamageBarObj;
    public GameObject RankPalletsObj;
    public Text[] DragonInstructionText;
    public Sprite[] DragonImg;
    /// <summary>
    /// Child of the scene camera tagged "multiplierBlast", found in Start; stays null when no such
    /// child exists, and every use checks for that.
    /// </summary>
    GameObject mulIncrementBlast; // for Multiker

    float inAirTime;
    int distance;

    /// <summary>
    /// Chosen by the two double buttons and read by OnRewarded: true advances to the next level,
    /// false reloads the active scene.
    /// </summary>
    bool isContinue;

    public Transform[] videoButtons;
    public Transform collectButtonGC; // for GameOverCanvas
    public Transform collectButtonLC; // for LevelComplete

    /// <summary>
    /// Each flag makes its reach statistic count once per scene load, even though LateUpdate runs
    /// every frame while the multiplier holds that value; Start clears all three.
    /// </summary>
    [HideInInspector]
    public bool x3Flag, x5Flag, x7Flag;

    /// <summary>
    /// Miles left until the next crown, saved in PlayerPrefs; starts at 100 and drops by 20 on each
    /// level completion, so 100, 80, 60 and so on until a crown level resets it.
    /// </summary>
    int milesCount;
    /// <summary>
    /// Index 0..5 into the crown messages, the instruction texts and DragonImg; saved in
    /// PlayerPrefs and advanced only on crown levels.
    /// </summary>
    int achievementCount;

    /// <summary>
    /// Set by the first collect path to run, so repeated taps or a late reward callback cannot
    /// credit the same earnings twice in one scene.
    /// </summary>
    bool collecting;

    private void Awake()
    {
        // Assigned before any Start runs, so scripts that read UIManager.instance in their own
        // Start find it set.
        instance = this;

        // for PlayerName 
        if (PlayerPrefs.GetString("PlayerName").Length > 0 && PlayerPrefs.GetString("PlayerName").CompareTo("You") != 0 && playerNameField != null)
        {
            // Restores the saved name only when it is non-empty and not the placeholder "You";
            // scenes without a name field are skipped by the null check.
            playerNameField.text = PlayerPrefs.GetString("PlayerName");
        }
    }

    void Start()
    {
        UpdateScoreText();

        // Video buttons stay hidden during play; CheckVideoStats shows them when an end panel
        // opens.
        foreach (Transform item in videoButtons)
            item.gameObject.SetActive(false);

        // Subscribed here and removed in OnDestroy, so a scene reload does not leave the event
        // calling into a destroyed UIManager.
        GoogleMobileAdsHandler.OnRewardVideoClosed += OnRewarded;

        sceneCam = FindObjectOfType<Camera>().transform; // first in scene only.

        // Only direct children of the camera are searched; if several carry the tag, the last one
        // found is kept.
        for (int i = 0; i < sceneCam.childCount; i++)
        {
            if (sceneCam.GetChild(i).tag == "multiplierBlast")
                mulIncrementBlast = sceneCam.GetChild(i).gameObject; // for Multiker
        }
        if (mulIncrementBlast != null)
            mulIncrementBlast.SetActive(false);   

        // The label's animation stays off until LateUpdate sees the multiplier reach 2.
        FlyingTimeText.gameObject.GetComponent<Animator>().enabled = false;
        // 0.1 is the bar's resting value, the same value delayReset restores after a multiplier
        // increase.
        multiplierFillBar.fillAmount = 0.1f;

        collecting = false;

        x3Flag = false;
        x5Flag = false;
        x7Flag = false;

        // With no saved keys, a first run starts 100 miles away at achievement index 0.
        milesCount = PlayerPrefs.GetInt("MilesCount", 100);
        achievementCount = PlayerPrefs.GetInt("AchievementCount", 0);

        // Levels 6, 12, 18 and so on are crown levels: they hide the rank pallets and show the
        // instruction texts for the current achievement index, while other levels do the opposite.
        // The boss damage bar is hidden in both branches.
        if(LevelManager.instance.playingLevelNum % 6 == 0)
        {
            BossDamageBarObj.gameObject.SetActive(false);
            RankPalletsObj.gameObject.SetActive(false);
            // Fills elements 0 and 1 of DragonInstructionText, so the array needs at least two
            // entries on crown levels.
            GetInstructionTextAt(achievementCount);

            for (int i = 0; i < DragonInstructionText.Length; i++)
            {
                DragonInstructionText[i].gameObject.SetActive(true);
            }
        }
        else
        {
            BossDamageBarObj.gameObject.SetActive(false);
            RankPalletsObj.gameObject.SetActive(true);

            for (int i = 0; i < DragonInstructionText.Length; i++)
            {
                DragonInstructionText[i].gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {
        // Values are polled every frame rather than pushed by ScoreManager, so the labels track
        // changes from any source while a run is active.
        if (GlobalValues.gameStarted)
        {
            inAirTime = MovementController.instance.airTime;

            FlyingTimeText.text = "x" + ScoreManager.instance.multiplier; // Multiplier;
            finalScore.text = "$" + ScoreManager.instance.finalScore; // final score.   
            finalScoreDouble.text = "$" + ScoreManager.instance.doubleScore; // double score.   
            totalMoney.text = "$" + ScoreManager.instance.TotalEarnings; // total score.
            lcTotalMoney.text = "$" + ScoreManager.instance.TotalEarnings; // total score.
            lcEarnedMoney.text = "$" + ScoreManager.instance.finalScore; // earned score.
            lcEarnedMoney2.text = "$" + ScoreManager.instance.doubleScore; // earned score.

            bestScore.text = "BEST : " + ScoreManager.getBestScore; // best score.
        }
    }

    /// <summary>
    /// Styles the label by the exact multiplier: 1 or less is static white, 2 animates in white, 3
    /// fades toward yellow, 4 snaps to orange, and 5 to 7 fade toward red with a gold outline. A
    /// value above 7 matches no branch and keeps the last style. The fades use Lerp with 0.05,
    /// covering 5% of the remaining gap each frame: from white, the blue channel heading to yellow
    /// is 0.95 after one frame and about 0.49 after fourteen.
    /// </summary>
    void LateUpdate()
    {
        if (!GlobalValues.gameStarted)
            return;

        if (ScoreManager.instance.multiplier <= 1)
        {
            FlyingTimeText.color = Color.white;
            FlyingTimeText.GetComponent<Outline>().effectColor = new Color32(154, 2, 5, 180);
            FlyingTimeText.gameObject.GetComponent<Animator>().enabled = false;
        }

        if (ScoreManager.instance.multiplier == 2)
        {
            FlyingTimeText.color = Color.white;
            FlyingTimeText.GetComponent<Outline>().effectColor = new Color32(154, 2, 5, 180);
            FlyingTimeText.gameObject.GetComponent<Animator>().enabled = true;
        }

        if (ScoreManager.instance.multiplier == 3)
        {
            FlyingTimeText.color = Color.Lerp(FlyingTimeText.color, Color.yellow, 0.05f);
            FlyingTimeText.GetComponent<Outline>().effectColor = new Color32(0, 0, 0, 180);
            FlyingTimeText.gameObject.GetComponent<Animator>().enabled = true;
            // First frame at x3 in this scene records the statistic; later frames at x3 skip it.
            if (!x3Flag)
            {
                x3Flag = true;
                GameStatistics.Reach_X3_Speed_X_Times += 1;
            }
        }
        if (ScoreManager.instance.multiplier == 4)
        {
            FlyingTimeText.color = new Color32(255, 100, 0, 255);
            FlyingTimeText.GetComponent<Outline>().effectColor = new Color32(0, 0, 0, 180);
            FlyingTimeText.gameObject.GetComponent<Animator>().enabled = true;
        }

        if (ScoreManager.instance.multiplier == 5)
        {
            FlyingTimeText.color = Color.Lerp(FlyingTimeText.color, Color.red, 0.05f);
            FlyingTimeText.GetComponent<Outline>().effectColor = new Color32(245, 200, 50, 180);
            FlyingTimeText.gameObject.GetComponent<Animator>().enabled = true;
            // Same once-per-scene guard for x5.
            if (!x5Flag)
            {
                x5Flag = true;
                GameStatistics.Reach_X5_Speed_X_Times += 1;
            }
        }

        if (ScoreManager.instance.multiplier == 6)
        {
            FlyingTimeText.color = Color.Lerp(FlyingTimeText.color, Color.red, 0.05f);
            FlyingTimeText.GetComponent<Outline>().effectColor = new Color32(245, 200, 50, 180);
            FlyingTimeText.gameObject.GetComponent<Animator>().enabled = true;
        }

        if (ScoreManager.instance.multiplier == 7)
        {
            FlyingTimeText.color = Color.Lerp(FlyingTimeText.color, Color.red, 0.05f);
            FlyingTimeText.GetComponent<Outline>().effectColor = new Color32(245, 200, 50, 180);
            FlyingTimeText.gameObject.GetComponent<Animator>().enabled = true;
            // Same once-per-scene guard for x7.
            if (!x7Flag)
            {
                x7Flag = true;
                GameStatistics.Reach_X7_Speed_X_Times += 1;
            }
        }
    }

    public void fillMultiplierBar()
    {
        // The 1f numerator forces float division, so with 3 hits each call adds about 0.333
        // instead of the 0 that integer division would give.
        multiplierFillBar.fillAmount += 1f / HitsToIncrementMul;  
    }

    public void UpdateScoreText()
    {
        scoreText.text = "$" + ScoreManager.getScore;
    }

    /// <summary>
    /// Shows the blast effect and starts a one-second timer; delayReset then puts the bar back to
    /// 0.1 and hides the effect. Each call starts its own timer.
    /// </summary>
    public void resetFillBar()
    {
        if (mulIncrementBlast != null)
        {
            mulIncrementBlast.SetActive(true);
        }   
        else 
            print("Add Multiplier Blast Prefab to cam");
        StartCoroutine(delayReset());
    }

    IEnumerator delayReset()
    {
        // WaitForSeconds runs on scaled time, so while the game is paused (timeScale 0) the reset
        // waits until play resumes.
        yield return new WaitForSeconds(1f);
        multiplierFillBar.fillAmount = 0.1f;
        if (mulIncrementBlast != null) 
            mulIncrementBlast.SetActive(false);
    }

    // pause state, home button pressed.
    public void pauseGame()
    {
        // Pausing is refused once the level is complete or the player is dead, so the end panels
        // cannot be covered by the pause panel.
        if (!MovementController.instance.isLevelComplete && !MovementController.instance.isDead)
        {
            SoundManager.StopMusic("BgMusic");

            gameplayUI.SetActive(false);
            pauseScreen.SetActive(true);
            GlobalValues.isPaused = true;
            // A timeScale of 0 halts physics and every scaled-time wait in this class, including
            // the bar reset and bonus-label removal.
            Time.timeScale = 0;

            // The click goes through the background channel as a one-shot when the effects source
            // is already playing, and through the effects source otherwise; every button handler
            // below repeats this choice.
            if (SoundManager.instance.soundFx.isPlaying)
            {
                SoundManager.PlayBgAudioOneShot("button");
            }
            else
            {
                SoundManager.PlaySfx("button");
            }
        }
    }

    // back to Home Screen
    public void homeButtonPressed()
    {
        GlobalValues.isPaused = false;
        // Time.timeScale persists across scene loads, so it is restored before leaving a possibly
        // paused state.
        Time.timeScale = 1;

        // Stores the "home" flag value 1 before the scene load; restartButtonClicked stores 0
        // here.
        PlayerPrefs.SetInt("home", 1);

        if (SoundManager.instance.soundFx.isPlaying)
        {
            SoundManager.PlayBgAudioOneShot("button");
        }
        else
        {
            SoundManager.PlaySfx("button");
        }
        
        // Loads the scene "Level" plus the saved currentLevel; without that key the default is the
        // active build index minus one, so build index 3 with no saved key loads "Level2".
        SceneManager.LoadScene("Level" + PlayerPrefs.GetInt("currentLevel", SceneManager.GetActiveScene().buildIndex-1));
    }

    // pass amount to be displayed.
    public void showBonus(int points)
    {
        // Created at the origin and then parented to the gameplay UI; SetParent keeps that world
        // position by default.
        Text clone = Instantiate(bonusPrefab, Vector3.zero, Quaternion.identity);
        clone.text = "$" + points;
        clone.transform.SetParent(gameplayUI.transform);
        // The label is removed after 1.8 scaled seconds, so it lingers while paused.
        StartCoroutine(destroyBonusText(clone.gameObject));
    }

    IEnumerator destroyBonusText(GameObject text)
    {
        yield return new WaitForSeconds(1.8f);
        Destroy(text);
        // MovementController's pointsGiven flag is cleared only after the label is gone.
        MovementController.instance.pointsGiven = false;
    }

    void CheckVideoStats()
    {
        // Every video button is shown, with no condition checked.
        foreach (Transform item in videoButtons)
            item.gameObject.SetActive(true);
    }

    public void GameOverUI()
    {
        CheckVideoStats();

        gameplayUI.SetActive(false);
        gameOverScreen.SetActive(true);
    }

    void StopCameraMovement()
    {

    }

    /// <summary>
    /// The panel is shown before the texts are filled; CheckCrownStats then updates saved progress,
    /// and the video buttons appear last.
    /// </summary>
    public void LevelCompleteUI()
    {
        gameplayUI.SetActive(false);
        levelCompleteScreen.SetActive(true);

        runningScore.text = "$" + ScoreManager.instance.finalScore; // running amount
        CheckCrownStats();
        CheckVideoStats();
    }

    void CheckCrownStats()
    {
        // Each call costs 20 miles and saves the new count immediately, so 100 becomes 80. On
        // crown levels the count is overwritten with 100 at the end of that branch.
        milesCount = milesCount - 20;
        PlayerPrefs.SetInt("MilesCount", milesCount);

        if(LevelManager.instance.playingLevelNum % 6 == 0)
        {
            DragonImgObj.gameObject.SetActive(true);

            for (int i = 0; i < DragonInstructionText.Length; i++)
            {
                DragonInstructionText[i].gameObject.SetActive(false);
            }

            // Moves and enlarges the miles text so it fits the crown-award message.
            milesText.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(145f, 45f);
            milesText.gameObject.GetComponent<Text>().fontSize = 30;
            achievementText.gameObject.GetComponent<Text>().fontSize = 33;


            // Only one branch runs, because achievementCount is not changed inside this method.
            // Each branch shows the crown for the current index, saves the next index (5 wraps
            // back to 0) and reports the achievement ID at that index with progress 100. The field
            // itself keeps its old value; the next scene's Start reloads it from PlayerPrefs.
            if (achievementCount == 0)
            {
                milesText.text = "YOU ACHIEVED BRONZE CROWN";
                achievementText.text = "FROM WARNEY SPINNER";
                DragonImgObj.gameObject.GetComponent<Image>().sprite = getDragonImgAt(achievementCount);
                PlayerPrefs.SetInt("AchievementCount", 1);
                Achievement.instance.ReportProgress(Achievement.instance.acheivementsID[0], 100);//FirstPrefabAchievement
            }
            if (achievementCount == 1)
            {
                milesText.text = "YOU ACHIEVED SILVER CROWN";
                achievementText.text = "FROM BILBO SPINNER";
                DragonImgObj.gameObject.GetComponent<Image>().sprite = getDragonImgAt(achievementCount);
                PlayerPrefs.SetInt("AchievementCount", 2);
                Achievement.instance.ReportProgress(Achievement.instance.acheivementsID[1], 100);//SecondPrefabAchievement
            }
            if (achievementCount == 2)
            {
                milesText.text = "YOU ACHIEVED GOLD CROWN";
                achievementText.text = "FROM YODA SPINNER";
                DragonImgObj.gameObject.GetComponent<Image>().sprite = getDragonImgAt(achievementCount);
                PlayerPrefs.SetInt("AchievementCount", 3);
                Achievement.instance.ReportProgress(Achievement.instance.acheivementsID[2], 100);//ThirdPrefabAchievement
            }
            if (achievementCount == 3)
            {
                milesText.text = "YOU ACHIEVED PLATINUM CROWN";
                achievementText.text = "FROM WALDO SPINNER";
                DragonImgObj.gameObject.GetComponent<Image>().sprite = getDragonImgAt(achievementCount);
                PlayerPrefs.SetInt("AchievementCount", 4);
                Achievement.instance.ReportProgress(Achievement.instance.acheivementsID[3], 100);
            }
            if (achievementCount == 4)
            {
                milesText.text = "YOU ACHIEVED DIAMOND CROWN";
                achievementText.text = "FROM BARNEY SPINNER";
                DragonImgObj.gameObject.GetComponent<Image>().sprite = getDragonImgAt(achievementCount);
                PlayerPrefs.SetInt("AchievementCount", 5);
                Achievement.instance.ReportProgress(Achievement.instance.acheivementsID[4], 100);
            }
            if (achievementCount == 5)
            {
                milesText.text = "YOU ACHIEVED EMERALD CROWN";
                achievementText.text = "FROM BANSHEY SPINNER";
                DragonImgObj.gameObject.GetComponent<Image>().sprite = getDragonImgAt(achievementCount);
                PlayerPrefs.SetInt("AchievementCount", 0);
                Achievement.instance.ReportProgress(Achievement.instance.acheivementsID[5], 100);//LastPrefabAchievement
            }
            // The countdown restarts at 100 after a crown is awarded.
            PlayerPrefs.SetInt("MilesCount", 100);
        }
        else
        {
            // Non-crown levels only report the remaining miles. With index 0 and 80 miles left,
            // the message reads "YOU ARE 80 MILES AWAY FROM BRONZE CROWN..." together with the
            // sprite for index 0.
            print("achievment " + achievementCount);
            DragonImgObj.gameObject.SetActive(true);

            for (int i = 0; i < DragonInstructionText.Length; i++)
            {
                DragonInstructionText[i].gameObject.SetActive(false);
            }

            if (achievementCount == 0)
            {
                milesText.text = "YOU ARE " + milesCount + " MILES AWAY FROM BRONZE CROWN FROM WARNEY SPINNER";
                DragonImgObj.gameObject.GetComponent<Image>().sprite = getDragonImgAt(achievementCount);
            }
            if (achievementCount == 1)
            {
                milesText.text = "YOU ARE " + milesCount + " MILES AWAY FROM SILVER CROWN FROM BILBO SPINNER";
                DragonImgObj.gameObject.GetComponent<Image>().sprite = getDragonImgAt(achievementCount);
            }
            if (achievementCount == 2)
            {
                milesText.text = "YOU ARE " + milesCount + " MILES AWAY FROM GOLD CROWN FROM YODA SPINNER";
                DragonImgObj.gameObject.GetComponent<Image>().sprite = getDragonImgAt(achievementCount);
            }
            if (achievementCount == 3)
            {
                milesText.text = "YOU ARE " + milesCount + " MILES AWAY FROM PLATINUM CROWN FROM WALDO SPINNER";
                DragonImgObj.gameObject.GetComponent<Image>().sprite = getDragonImgAt(achievementCount);
            }
            if (achievementCount == 4)
            {
                milesText.text = "YOU ARE " + milesCount + " MILES AWAY FROM DIAMOND CROWN FROM BARNEY SPINNER";
                DragonImgObj.gameObject.GetComponent<Image>().sprite = getDragonImgAt(achievementCount);
            }
            if (achievementCount == 5)
            {
                milesText.text = "YOU ARE " + milesCount + " MILES AWAY FROM EMERALD CROWN FROM BANSHEY SPINNER";
                DragonImgObj.gameObject.GetComponent<Image>().sprite = getDragonImgAt(achievementCount);
            }
        }
    }

    Sprite getDragonImgAt(int index)
    {
        // The index is not bounds-checked, so DragonImg needs a sprite for each index from 0 to 5
        // that CheckCrownStats can pass.
        return DragonImg[index];
    }

    void GetInstructionTextAt(int index)
    {
        // Indices outside 0..5 match no case and leave both texts unchanged.
        switch (index)
        {
            case 0:
                DragonInstructionText[0].text = "Reach Warney, Dash him for ";
                DragonInstructionText[1].text = "Bronze Crown";
                break;

            case 1:
                DragonInstructionText[0].text = "Reach Bilbo, Dash him for ";
                DragonInstructionText[1].text = "Silver Crown";
                break;

            case 2:
                DragonInstructionText[0].text = "Reach Yoda, Dash him for ";
                DragonInstructionText[1].text = "Gold Crown";
                break;

            case 3:
                DragonInstructionText[0].text = "Reach Waldo, Dash him for ";
                DragonInstructionText[1].text = "Platinum Crown";
                break;

            case 4:
                DragonInstructionText[0].text = "Reach Barney, Dash him for ";
                DragonInstructionText[1].text = "Diamond Crown";
                break;

            case 5:
                DragonInstructionText[0].text = "Reach Banshey, Dash him for ";
                DragonInstructionText[1].text = "Emerald Crown";
                break;
        }        
    }

    IEnumerator copSoundEffect()
    {
        yield return new WaitForSeconds(2f);
    }



    public void showAirTime(bool enable)
    {
    }

    // method is called by Restart Button
    public void restartButtonClicked()
    {
        // Clears the pause, stores 0 as "home" and raises SelectedPlayerInitializer's restart
        // flag, then reloads the same level scene that homeButtonPressed would load.
        GlobalValues.isPaused = false;
        Time.timeScale = 1f;
        PlayerPrefs.SetInt("home", 0);

        SelectedPlayerInitializer.restartFlag = true;

        if (SoundManager.instance.soundFx.isPlaying)
        {
            SoundManager.PlayBgAudioOneShot("button");
        }
        else
        {
            SoundManager.PlaySfx("button");
        }

        SceneManager.LoadScene("Level" + PlayerPrefs.GetInt("currentLevel", SceneManager.GetActiveScene().buildIndex-1));
    }

    // method is called by Next Level Button
    public void nextLevelButtonClicked()
    {
        if (SoundManager.instance.soundFx.isPlaying)
        {
            SoundManager.PlayBgAudioOneShot("button");
        }
        else
        {
            SoundManager.PlaySfx("button");
        }

        // LevelManager chooses and loads the next level.
        LevelManager.instance.advanceToNextLevel();
    }

    // method is called by Continue Button
    public void continueAfterPause()
    {
        // Reverses pauseGame: music back on, panels swapped and timeScale returned to 1.
        SoundManager.PlayMusic("BgMusic");

        pauseScreen.SetActive(false);
        gameplayUI.SetActive(true);
        GlobalValues.isPaused = false;
        Time.timeScale = 1;

        if (SoundManager.instance.soundFx.isPlaying)
        {
            SoundManager.PlayBgAudioOneShot("button");
        }
        else
        {
            SoundManager.PlaySfx("button");
        }
    }

    public void collectMoneyAndReturn()
    {
        // The first tap sets collecting; any later tap, or a reward callback, does nothing for the
        // rest of the scene.
        if (collecting)
            return;
        collecting = true;
        JCBridge.LaunchAdInterstitial();

        Time.timeScale = 1f;
        // Credits finalScore and then zeroes it, so the labels copied in Update drop to $0 and a
        // second credit would add nothing.
        ScoreManager.instance.creditEarnings(ScoreManager.instance.finalScore);
        ScoreManager.instance.finalScore = 0;

        // Goes home through homeButtonPressed, which resets the pause state and reloads the level
        // with "home" set to 1.
        homeButtonPressed();
    }

    // method is called by Collect And Continue Button
    public void collectMoneyAndContinue()
    {
        if (collecting)
            return;
        // Same once-only guard as collectMoneyAndReturn; the level is advanced and the
        // perfect-level statistic is counted only on the first tap.
        collecting = true;
        Time.timeScale = 1f;
        ScoreManager.instance.creditEarnings(ScoreManager.instance.finalScore);
        JCBridge.LaunchAdInterstitial();
        ScoreManager.instance.finalScore = 0;

        PlayerPrefs.SetInt("home", 1);

        nextLevelButtonClicked();

        GameStatistics.Perfect_Levels_X_Times += 1;
    }

    // Method receives a call when Double And Restart BUtton tapped.
    public void collectDoubleAndRestart()
    {
        // Only records the restart path; crediting waits for OnRewarded after the video closes.
        isContinue = false;

        JCBridge.LaunchRewardVideoAd();
    }

    // Method receives a call when Collect Double And Continue BUtton tapped.
    public void collectDoubleAndContinue()
    {
        // Only records the continue path; crediting waits for OnRewarded after the video closes.
        isContinue = true;

        JCBridge.LaunchRewardVideoAd();
    }

    /// <summary>
    /// Runs each time the reward video closes, but acts only when JCBridge reports Success. A
    /// finalScore of 150 credits 300. The restart path reloads the active scene by name and does
    /// not set SelectedPlayerInitializer's restart flag, unlike restartButtonClicked.
    /// </summary>
    public void OnRewarded()
    {
        if (JCBridge.rewardVideoStatus == JCBridge.RewardVideoStatus.Success)
        {
            if (collecting)
                return;
            collecting = true;
            Time.timeScale = 1f;
            ScoreManager.instance.creditEarnings(ScoreManager.instance.finalScore * 2);
            ScoreManager.instance.finalScore = 0;
            PlayerPrefs.SetInt("home", 1);

            if (isContinue)
                nextLevelButtonClicked();
            else
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    IEnumerator delayHomeLaunch()
    {
        yield return new WaitForSeconds(0.2f);
    }

    public void mainScreenUI()
    {
        // Swaps the gameplay canvas for the main-screen canvas; gameScreenUI below does the
        // reverse.
        gamePlayCanvas.SetActive(false);
        mainScreenCanvas.SetActive(true);
    }

    public void gameScreenUI()
    {
        mainScreenCanvas.SetActive(false);
        gamePlayCanvas.SetActive(true);
    }

    public string FirstLetterUpperCase(string name)
    {
        // Only the first character changes, so "player" becomes "Player". An empty string has no
        // element 0, and the index throws.
        char[] nametochar = name.ToCharArray();
        nametochar[0] = char.ToUpper(nametochar[0]);
        return new string(nametochar);
    }

    private void OnDestroy()
    {
        GoogleMobileAdsHandler.OnRewardVideoClosed -= OnRewarded;
    }
}
