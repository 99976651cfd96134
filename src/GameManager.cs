/*
 * Runs a level's flow: it passes the level length and the multiplier threshold to the UI, tracks a
 * pickup chain that raises the score multiplier, and ends the run as a loss or a win. collected
 * starts or extends a five-second window and counts pickups, and Update counts that window down
 * and resets the multiplier when it lapses. GameOver and LevelComplete finalize the score and set
 * runningScore. After a delay, each stops the camera follow and shows its own UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.Utility;
using UnityEngine;

public class GameManager : MonoBehaviour {

    public static GameManager instance;

    public int levelDistance;

    /// <summary>
    /// Parent of the main camera, the object that carries CustomSmoothFollow. Both end paths use
    /// it, so the first Camera found must be tagged MainCamera and must have a parent.
    /// </summary>
    GameObject cam;
    /// <summary>
    /// Pickups needed for each multiplier step; with 2, every second pickup inside the window
    /// raises the multiplier.
    /// </summary>
    public int hitsToIncrementMul = 2;

    bool isCollected;
    bool timerStart;
    float timer;
    int localCollectCount;

    [HideInInspector]
    public bool energyReset;
    [HideInInspector]
    public bool gameOverFlag;

    // Use this for initialization
    void Awake ()
    {
        instance = this;

        energyReset = false;
        gameOverFlag = false;
    }

	void Start ()
    {
        LevelBarScript.SetHitsToCompleteLevel = levelDistance;
        if (FindObjectOfType<Camera>().gameObject.tag == "MainCamera")
        {
            cam = FindObjectOfType<Camera>().gameObject.transform.parent.gameObject;
        }
        isCollected = false;
        localCollectCount = 0;

        UIManager.instance.HitsToIncrementMul = hitsToIncrementMul;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (timerStart)
        {
            timer -= Time.deltaTime;

            // The window closes at 0.1 s rather than 0, so a chain lasts about 4.9 s after the
            // latest pickup.
            if(timer < 0.1f)
            {
                ScoreManager.instance.multiplier = 1;
                UIManager.instance.multiplierFillBar.fillAmount = 0.1f;
                localCollectCount = 0;
                timerStart = false;

                if (!timerStart)
                {
                    UIManager.instance.x3Flag = false;
                    UIManager.instance.x5Flag = false;
                    UIManager.instance.x7Flag = false;
                }
            }
        }
	}

    public void GameOver()
    {
        // A run ends once, and not after a win (a later crash or energy timeout is ignored).
        if (gameOverFlag || MovementController.instance.isLevelComplete)
            return;
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "Failed_Level"+LevelManager.instance.playingLevelNum);

        gameOverFlag = true;

        SoundManager.StopMusic("BgMusic");
        ScoreManager.instance.finalizeScore();
        UIManager.instance.UpdateScoreText();
        // A lost run carries no score forward, while LevelComplete stores the current score here.
        PlayerPrefs.SetInt("runningScore", 0);

        GameStatistics.Die_X_Times++;

        // The int overload of Random.Range excludes the upper bound, so this picks GameOver1,
        // GameOver2 or GameOver3.
        int i = Random.Range(1, 4);
        if (SoundManager.instance.soundFx.isPlaying)
        {
            SoundManager.PlayBgAudioOneShot("GameOver" + i);
            
        }
        else
        {
            SoundManager.PlaySfx("GameOver" + i);
        }
        // After an energy timeout the game-over UI waits 4 s; any other loss waits 2 s.
        if(EnergyLevel.energyTimeOut==true)
            StartCoroutine(DelayGameOver(4f));
        else
            StartCoroutine(DelayGameOver(2f));

    }

    IEnumerator DelayGameOver(float delay)
    {
        yield return new WaitForSeconds(delay);

        cam.GetComponent<CustomSmoothFollow>().enabled = false;
        UIManager.instance.GameOverUI();
    }

    IEnumerator DelayLevelComplete(float delay)
    {
        SoundManager.StopMusic("BgMusic");
        yield return new WaitForSeconds(delay);
        LevelManager.instance.levelComplete();

        UIManager.instance.LevelCompleteUI();

        // The upper bound is exclusive, so this picks LevelComplete1 or LevelComplete2.
        int i = Random.Range(1, 3);
        if (SoundManager.instance.soundFx.isPlaying)
        {
            SoundManager.PlayBgAudioOneShot("LevelComplete" + i);
        }
        else
        {
            SoundManager.PlaySfx("LevelComplete" + i);
        }

        GameStatistics.Five_Levels_Passed++;

    }

    public void LevelComplete()
    {
        // Camera follow stops at once here, while GameOver only stops it when its delay ends.
        cam.GetComponent<CustomSmoothFollow>().enabled = false;
        ScoreManager.instance.finalizeScore();
        PlayerPrefs.SetInt("runningScore", ScoreManager.getScore);
        UIManager.instance.UpdateScoreText();
        StartCoroutine(DelayLevelComplete(1f));
    }

    public void collected()
    {
        if(isCollected)
        {
            return;
        }
        else
        {
            // Each pickup resets the window to 5 s, so steady pickups keep the chain alive.
            timer = 5f;
            localCollectCount++;

            UIManager.instance.fillMultiplierBar();

            if (localCollectCount >= hitsToIncrementMul)
            {
                ScoreManager.instance.multiplierIncrement();
                localCollectCount = 0;
                UIManager.instance.resetFillBar();
            }

            timerStart = true;
            isCollected = false;
            energyReset = true;
        }

    }

    void OnDisable()
    {
        StopCoroutine(DelayGameOver(0f));
    }
}
