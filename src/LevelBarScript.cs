/*
 * Drives the level progress bar through the static instance set in Awake. Static setters let other
 * scripts fill in the level number texts and set the hits-to-complete and booster values.
 * sliderUpdate turns a progress count into a fill amount and a tracker position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelBarScript : MonoBehaviour {

    public static LevelBarScript instance;

    public static int CurrentLevel
    {
        set { instance.currentLevelNum.text = value.ToString(); }
    }
    public static int SetNextLevel
    {
        set { instance.nexttLevelNum.text = value.ToString(); }
    }


    public Text currentLevelNum;
    public Text nexttLevelNum;
    public Image slider;
    public Image movingTracker;
    float fillValue;
    float progressBooster;
    public static float SetHitsToCompleteLevel
    {
        set { instance.hitsToCompleteLevel = value; }
    }

    public static float SetProgressBoosterValue
    {
        set { instance.progressBooster = value; }
    }

    float hitsToCompleteLevel = 1f;

    void Awake()
    {
        instance = this;
        hitsToCompleteLevel = 1f;
        progressBooster = 1f;
    }

    void Start()
    {
        slider.fillAmount = 0;
        // This is computed only once, so hitsToCompleteLevel counts only if it is set before
        // Start. With 20 hits, each unit of progress fills 0.05 of the bar.
        fillValue = 1 / hitsToCompleteLevel;
    }

    void Update()
    {

    }

    public void resetSlider()
    {
        slider.fillAmount = 0;

    }

    public void sliderUpdate(int distanceUpdate)
    {

        slider.fillAmount = fillValue * distanceUpdate * progressBooster;
        // The tracker's x is the bar's height divided by 1.2, times the fill, at a fixed y of -49.
        movingTracker.GetComponent<RectTransform>().anchoredPosition = new Vector3((((slider.rectTransform.sizeDelta.y)) / 1.2f) * slider.fillAmount, -49, 0);
    }

    private string SetPrefixForLevelNumbers(int levelNo, Text levelText)     //no1.set prefix
    {
        if (levelNo >= 10)
        {
            levelText.text = levelNo.ToString();
        }
        else
        {
            levelText.text = "0" + levelNo.ToString();
        }
        return levelText.text;
    }
}
