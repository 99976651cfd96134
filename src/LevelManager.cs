/*
 * Tracks the playing level and saves progress. Awake works out the shown level number from the
 * build index and a saved loop count, and reports a start event to GameAnalytics. Start writes the
 * current and next numbers into LevelBarScript. levelComplete reports completion and saves the
 * next level, wrapping to 1 after the last one. advanceToNextLevel then loads the matching scene
 * through bl_SceneLoader.
 */
using UnityEngine;
using GameAnalyticsSDK;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{

    public static LevelManager instance;
    public int CurrentLevel { get; set; }
    public int NextLevel { get; set; }
    [HideInInspector]
    public int noOfLevels;
    [HideInInspector]
    public int playingLevelNum;
    public bool levelCompleteFlag;
    public static bool isLevelComplete;
    int nextLevelNum;
    int selectedLevel;
    [HideInInspector]
    public int loopCount;

    void Awake()
    {
        instance = this;
        isLevelComplete = false;
        // The level count is the build's scene count minus 2, so 12 scenes give 10 levels.
        noOfLevels = SceneManager.sceneCountInBuildSettings - 2;
        loopCount = PlayerPrefs.GetInt("loopCount", 0);
        // Numbers keep counting up across loops. Build index 3 on loop 2 with 10 levels shows as 3
        // - 1 + 20 = 22.
        playingLevelNum = Application.loadedLevel - 1 + (noOfLevels * loopCount);
        nextLevelNum = playingLevelNum + 1;
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Start_Level_" + playingLevelNum);
        print("GA Level Start : " + playingLevelNum);
    }

    void Start()
    {
        // This has no loop offset, so it matches the scene names Level1 to LevelN that
        // advanceToNextLevel loads.
        CurrentLevel = Application.loadedLevel - 1;
        // setUI writes plain numbers, which the lines below overwrite with a leading zero under
        // 10. For example, 7 and 8 show as 07 and 08, while 9 and 10 show as 09 and 10.
        setUI();
        //set UI values
        if (playingLevelNum >= 10)
        {
            LevelBarScript.instance.currentLevelNum.text = playingLevelNum.ToString();
            LevelBarScript.instance.nexttLevelNum.text = nextLevelNum.ToString();
        }
        else
        {
            LevelBarScript.instance.currentLevelNum.text = "0" + playingLevelNum.ToString();
            if (nextLevelNum >= 10)
            {
                LevelBarScript.instance.nexttLevelNum.text = nextLevelNum.ToString();
            }
            else
            {
                LevelBarScript.instance.nexttLevelNum.text = "0" + (nextLevelNum).ToString();
            }
        }

    }

    public void setUI()
    {
        LevelBarScript.CurrentLevel = playingLevelNum;
        LevelBarScript.SetNextLevel = nextLevelNum;
    }

    void Update()
    {

        if (levelCompleteFlag)
        {
            isLevelComplete = true;
        }
    }

    public void levelComplete()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "completed_Level_" + playingLevelNum);
        print("GA Level Complete : " + playingLevelNum);
        levelCompleteFlag = true;
        CurrentLevel++;

        // After the last level the save wraps to 1 and the loop count rises, but CurrentLevel
        // stays past the end so advanceToNextLevel can see the wrap.
        if (CurrentLevel <= noOfLevels)
        {
            PlayerPrefs.SetInt("currentLevel", CurrentLevel);
        }
        else
        {
            PlayerPrefs.SetInt("currentLevel", 1);
            PlayerPrefs.SetInt("loopCount", loopCount + 1);
        }


    }

    public void advanceToNextLevel()
    {
        if (CurrentLevel <= noOfLevels)
        {
            bl_SceneLoader.instance.LoadLevel("Level" + CurrentLevel);
        }
        else
        {
            // levelComplete already raised loopCount for this wrap.
            CurrentLevel = 1;
            PlayerPrefs.SetInt("Newlevel", CurrentLevel);
            bl_SceneLoader.instance.LoadLevel("Level" + CurrentLevel);
        }
    }
    void OnApplicationQuit()
    {
        // The score is finalized on quit only when the level was completed.
        if (MovementController.instance.isLevelComplete)
        {
            ScoreManager.instance.finalizeScore();
        }
    }

    void OnDestroy()
    {
    }

}
