/*
 * Runs the pre-game menu: a shop for three upgrades, an offline-earnings popup, music and sound
 * toggles, and the play and player-select buttons. Start loads each upgrade's level, value, cost
 * and increment from PlayerPrefs, refreshes the labels and offers any offline earnings. Each buy
 * method runs the shared InAppPurchase step, writes the result back to PlayerPrefs and redraws its
 * labels. LateUpdate greys out a shown buy button whenever its cost exceeds ScoreManager's total
 * earnings. The doubled offline payout goes through a rewarded video; its close event is
 * subscribed in Start, removed in OnDestroy and handled in OnRewarded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FirstScreenManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is ready before any Start method runs; a later instance that wakes
    /// overwrites it.
    /// </summary>
    public static FirstScreenManager instance;

    public GameObject slider;
    /// <summary>
    /// Upgrade state is held by value, so InAppPurchase returns a changed copy and each buy method
    /// must assign it back to the field.
    /// </summary>
    public struct InAppProduct
    {
        public int level;
        public float currentValue;
        public int incrementValue;
        public int unlockPercentage;
        public int cost;
    }

    [Space]
    public Image[] menuScreens;
    
    public Text totalEarnings;
    [Space]
    public Sprite[] activeMenuButtons;
    public Sprite[] inActiveMenuButtons;

    [Space]
    public Text topSpeedLevel;
    public Text topSpeedValue;
    public Text SpeedCost;

    public GameObject buySpeedButton;

    [Space]
    public Text boostPowerLevel;
    public Text boostPowerValue;
    public Text boostCost;

    public GameObject buyBoostButton;

    [Space]
    public Text earningIncrementLevel;
    public Text earningIncrementValue;
    public Text incrementCost;

    public GameObject buyEarningIncrementButton;

    [Space]
    public Text offlineEarningText;
    public Text doubleOfflineEarningText;

    public GameObject offlinePopUp;

    [HideInInspector]
    public string playerName;

    private InAppProduct topSpeed;
    /// <summary>
    /// Starting costs for all three upgrades, used only when PlayerPrefs has no saved cost yet;
    /// from then on InAppPurchase sets the cost.
    /// </summary>
    public int topSpeedCost = 10;
    /// <summary>
    /// Step added to the value on each purchase. This class reads the *Increment keys but never
    /// writes them, so without those keys the inspector value applies.
    /// </summary>
    public int topSpeedIncrement = 20;

    private InAppProduct boostPower;
    public int boostPowerCost = 10;
    public int boostPowerIncrement = 10;

    private InAppProduct earningAmount;
    public int earningIncrementCost = 10;
    public int earningAmountIncrement = 50;

    /// <summary>
    /// Offline payout waiting in the popup; collecting, doubling or rejecting it sets it back to 0.
    /// </summary>
    private int earnedAmt;

    void Awake()
    {
        instance = this;

        topSpeed = new InAppProduct();
        boostPower = new InAppProduct();
        earningAmount = new InAppProduct();
    }

    // Use this for initialization
    void Start()
    {
        // The slider stays hidden for the first three seconds, until delayHelp turns it back on.
        slider.SetActive(false);
        StartCoroutine(delayHelp());
        GoogleMobileAdsHandler.OnRewardVideoClosed += OnRewarded;

        // Saved values take precedence over defaults; on a first run top speed starts at level 1,
        // 120 mph and the inspector cost.
        topSpeed.level = PlayerPrefs.GetInt("topSpeedLevel", 1);
        topSpeed.currentValue = PlayerPrefs.GetInt("topSpeedCurrentValue", 120);
        topSpeed.cost = PlayerPrefs.GetInt("topSpeedCost", topSpeedCost);
        topSpeed.incrementValue = PlayerPrefs.GetInt("topSpeedIncrement", topSpeedIncrement);

        boostPower.level = PlayerPrefs.GetInt("boostPowerLevel", 1);
        boostPower.currentValue = PlayerPrefs.GetInt("boostPowerCurrentValue", 6);
        boostPower.cost = PlayerPrefs.GetInt("boostPowerCost", boostPowerCost);
        boostPower.incrementValue = PlayerPrefs.GetInt("boostPowerIncrement", boostPowerIncrement);

        earningAmount.level = PlayerPrefs.GetInt("earningAmountLevel", 1);
        earningAmount.currentValue = PlayerPrefs.GetInt("earningAmountCurrentValue", 600);
        earningAmount.cost = PlayerPrefs.GetInt("earningAmountCost", earningIncrementCost);
        earningAmount.incrementValue = PlayerPrefs.GetInt("earningAmountIncrement", earningAmountIncrement);

        // Clears runningScore, which GameManager sets to the score when a level is completed and
        // to 0 on game over.
        PlayerPrefs.SetInt("runningScore", 0);

        UpdateTotalMoney();

        UpdateTopSpeed();
        UpdateBoostPower();
        UpdateEarnings();

        menuScreenActive(0);

        if (!menuScreens[2].gameObject.activeSelf && !menuScreens[3].gameObject.activeSelf)
        {
            menuScreens[2].gameObject.SetActive(true);
            menuScreens[3].gameObject.SetActive(true);
        }

        // The popup opens only when the time check reports 1 and at least three whole minutes have
        // passed. The payout is $10 per minute: 45 minutes gives $450, or $900 doubled.
        if (OffTimeCalculator.instance.isTimeCorrect == 1 &&
            OffTimeCalculator.instance.offlineMinutes > 2)
        {
            earnedAmt = OffTimeCalculator.instance.offlineMinutes * 10;
            offlineEarningText.text = "$" + earnedAmt;
            doubleOfflineEarningText.text = "$" + (2 * earnedAmt);
            offlinePopUp.SetActive(true);
        }

        // An empty name field is saved as "You"; onPlayClicked applies the same rule again when
        // play is pressed.
        if (UIManager.instance.playerNameField.text.Length == 0)
        {
            PlayerPrefs.SetString("PlayerName", "You");
        }
        else
        {
            PlayerPrefs.SetString("PlayerName", UIManager.instance.playerNameField.text);
        }

        playerName = PlayerPrefs.GetString("PlayerName");

        PlayerFacialExpressions.instance.playerNameText.text = playerName;

        // Level numbers divisible by six (6, 12, ..., and also 0) start the position label at 2nd.
        if (LevelManager.instance.playingLevelNum%6 == 0)
        {
            PlayerFacialExpressions.instance.playerPosText.text = "2nd";
        }
    }

    IEnumerator delayHelp()
    {
        yield return new WaitForSeconds(3f);

        slider.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Reads money straight from PlayerPrefs, so it shows the saved balance, or $0 when no balance
    /// is stored.
    /// </summary>
    public void UpdateTotalMoney()
    {
        totalEarnings.text = "$" + PlayerPrefs.GetInt("money", 0).ToString();
    }

    public void UpdateTopSpeed()
    {
        topSpeedLevel.text = topSpeed.level.ToString();

        topSpeedValue.text = topSpeed.currentValue.ToString() + " mph";

        SpeedCost.text = "$" + topSpeed.cost.ToString();
    }

    public void UpdateBoostPower()
    {
        boostPowerLevel.text = boostPower.level.ToString();

        // Formatted with one decimal, but values are saved as whole numbers, so the label reads
        // like "6.0 Gs".
        boostPowerValue.text = boostPower.currentValue.ToString("0.0") + " Gs";

        boostCost.text = "$" + boostPower.cost.ToString();
    }

    public void UpdateEarnings()
    {
        earningIncrementLevel.text = earningAmount.level.ToString();

        earningIncrementValue.text = "$" + earningAmount.currentValue.ToString() + "/hr";

        incrementCost.text = "$" + earningAmount.cost.ToString();
    }

    /// <summary>
    /// Stores help as 1 and switches to gameplay, then saves the name using the same empty-field
    /// rule as Start.
    /// </summary>
    public void onPlayClicked()
    {
        PlayerPrefs.SetInt("help", 1);
        SceneViewManager.instance.switchToGameplay();
        
        if (UIManager.instance.playerNameField.text.Length == 0)
        {
            PlayerPrefs.SetString("PlayerName", "You");
        }
        else
        {
            PlayerPrefs.SetString("PlayerName", UIManager.instance.playerNameField.text);
        }
    }

    public void removeAdsClicked()
    {
        print("removeAds Button Clicked");

        // If the effects source is already playing, the click plays as a one-shot on the
        // background source; otherwise it plays as a normal effect. Every sound in this class
        // makes the same choice.
        if (SoundManager.instance.soundFx.isPlaying)
        {
            SoundManager.PlayBgAudioOneShot("button");
        }
        else
        {
            SoundManager.PlaySfx("button");
        }
    }
    public void restoreInAppsClicked()
    {
        print("restoreInApps Button Clicked");

        if (SoundManager.instance.soundFx.isPlaying)
        {
            SoundManager.PlayBgAudioOneShot("button");
        }
        else
        {
            SoundManager.PlaySfx("button");
        }
    }
    public void helpClicked()
    {
        print("Help Button Clicked");
    }
    /// <summary>
    /// The chained assignment sets both MusicVolume and BgAudioVolume to 1 when music is on and to
    /// 0 when it is off.
    /// </summary>
    public void musicSwitchClicked()
    {
        GlobalValues.isMusic = !GlobalValues.isMusic;
        SoundManager.MusicVolume = SoundManager.BgAudioVolume = GlobalValues.isMusic ? 1 : 0;
    }
    public void soundSwitchClicked()
    {
        // Flips the sound flag, and SoundVolume follows as 1 or 0.
        GlobalValues.isSound = !GlobalValues.isSound;
        SoundManager.SoundVolume = GlobalValues.isSound ? 1 : 0;
    }

    #region MenuScreenFunctions
    /// <summary>
    /// The four tab buttons map to indices 0 to 3. activeMenuButtons needs an entry for each
    /// menuScreens index, and each screen's parent needs an Image.
    /// </summary>
    public void firstMenuButton()
    {
        menuScreenActive(0);
    }
    public void secondMenuButton()
    {
        menuScreenActive(1);
    }
    public void thirdMenuButton()
    {
        menuScreenActive(2);
    }
    public void fourthMenuButton()
    {
        menuScreenActive(3);
    }

    void menuScreenActive(int screenNumber)
    {
        for (int i = 0; i < menuScreens.Length; i++)
        {
            if (i == screenNumber)
            {
                menuScreens[i].gameObject.SetActive(true);
                menuScreens[i].transform.parent.GetComponent<Image>().sprite = activeMenuButtons[i];

            }
            else
            {
                menuScreens[i].gameObject.SetActive(true);

                menuScreens[i].transform.parent.GetComponent<Image>().sprite = activeMenuButtons[i];

            }
        }
    }

    #endregion

    #region shopFunctions
    /// <summary>
    /// LateUpdate lets this button be clicked only while the cost is affordable. The method debits
    /// and upgrades, saves each field, redraws the labels, then plays the camera effect and the
    /// cash sound.
    /// </summary>
    public void buySpeed()
    {
        topSpeed = InAppPurchase(topSpeed);
        PlayerPrefs.SetInt("topSpeedLevel", topSpeed.level);
        // The value is cast to int when saved, so any fractional part is lost when it is reloaded.
        PlayerPrefs.SetInt("topSpeedCurrentValue", (int)topSpeed.currentValue);
        PlayerPrefs.SetInt("topSpeedCost", topSpeed.cost);
        PlayerPrefs.SetInt("topSpeedUnlocked", topSpeed.unlockPercentage);

        UpdateTopSpeed();

        CamController.instance.finishEffect();

        if (SoundManager.instance.soundFx.isPlaying)
        {
            SoundManager.PlayBgAudioOneShot("OnCashCollect");
        }
        else
        {
            SoundManager.PlaySfx("OnCashCollect");
        }
    }
    /// <summary>
    /// Same flow as buySpeed, but without the camera finish effect.
    /// </summary>
    public void buyBoost()
    {
        boostPower = InAppPurchase(boostPower);
        PlayerPrefs.SetInt("boostPowerLevel", boostPower.level);
        PlayerPrefs.SetInt("boostPowerCurrentValue", (int)boostPower.currentValue);
        PlayerPrefs.SetInt("boostPowerCost", boostPower.cost);
        PlayerPrefs.SetInt("boostPowerUnlocked", boostPower.unlockPercentage);

        UpdateBoostPower();

        if (SoundManager.instance.soundFx.isPlaying)
        {
            SoundManager.PlayBgAudioOneShot("OnCashCollect");
        }
        else
        {
            SoundManager.PlaySfx("OnCashCollect");
        }
    }

    public void buyEarningIncrement()
    {
        earningAmount = InAppPurchase(earningAmount);
        PlayerPrefs.SetInt("earningAmountLevel", earningAmount.level);
        PlayerPrefs.SetInt("earningAmountCurrentValue", (int)earningAmount.currentValue);
        PlayerPrefs.SetInt("earningAmountCost", earningAmount.cost);
        PlayerPrefs.SetInt("earningAmountUnlocked", earningAmount.unlockPercentage);

        UpdateEarnings();

        CamController.instance.finishEffect();

        if (SoundManager.instance.soundFx.isPlaying)
        {
            SoundManager.PlayBgAudioOneShot("OnCashCollect");
        }
        else
        {
            SoundManager.PlaySfx("OnCashCollect");
        }
    }
    /// <summary>
    /// Debits the current cost, adds the increment, raises the level and then grows the cost by the
    /// new level times 100. Top speed from defaults: $10 is paid, 120 becomes 140 mph, level 2, and
    /// the next cost is 10 + 200 = 210; the purchase after that costs 210 + 300 = 510.
    /// </summary>
    InAppProduct InAppPurchase(InAppProduct product)
    {
        ScoreManager.instance.debitEarnings(product.cost);
        product.currentValue += product.incrementValue;
        product.level++;
        product.cost += (product.level * 100);
        return product;
    }
    #endregion

    /// <summary>
    /// Runs after every Update each frame, so button states match earnings changed earlier in that
    /// frame. A button is checked only while its screen is active.
    /// </summary>
    void LateUpdate()
    {
        if (menuScreens[0].gameObject.activeSelf)
        {
            // The comparison is strictly greater, so a cost equal to total earnings stays buyable;
            // for example, a cost of 210 with 210 earned.
            if (topSpeed.cost > ScoreManager.instance.TotalEarnings)
            {
                buySpeedButton.GetComponent<Image>().color = Color.gray;
                buySpeedButton.GetComponent<Button>().interactable = false;
            }
            else
            {
                buySpeedButton.GetComponent<Image>().color = Color.white;
                buySpeedButton.GetComponent<Button>().interactable = true;
            }
        }
        if (menuScreens[1].gameObject.activeSelf)
        {
            if (boostPower.cost > ScoreManager.instance.TotalEarnings)
            {
                buyBoostButton.GetComponent<Image>().color = Color.gray;
                buyBoostButton.GetComponent<Button>().interactable = false;
            }
            else
            {
                buyBoostButton.GetComponent<Image>().color = Color.white;
                buyBoostButton.GetComponent<Button>().interactable = true;
            }
        }
        if (menuScreens[2].gameObject.activeSelf)
        {
            if (earningAmount.cost > ScoreManager.instance.TotalEarnings)
            {
                buyEarningIncrementButton.GetComponent<Image>().color = Color.gray;
                buyEarningIncrementButton.GetComponent<Button>().interactable = false;
            }
            else
            {
                buyEarningIncrementButton.GetComponent<Image>().color = Color.white;
                buyEarningIncrementButton.GetComponent<Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// Credits the single payout and clears both the pending amount and the shared offline minutes,
    /// so a second call credits 0.
    /// </summary>
    public void collectOfflineEarnings()
    {
        ScoreManager.instance.creditEarnings(earnedAmt);
        earnedAmt = 0;
        OffTimeCalculator.instance.offlineMinutes = 0;

        offlinePopUp.SetActive(false);

        if (SoundManager.instance.soundFx.isPlaying)
        {
            SoundManager.PlayBgAudioOneShot("button");
        }
        else
        {
            SoundManager.PlaySfx("button");
        }
    }

    public void collectDoubleOfflineEarnings()
    {
        // The ad system calls OnRewarded when the ad ends; any status other than Success forfeits
        // the earnings entirely.
        JCBridge.LaunchRewardVideoAd();
    }

    /// <summary>
    /// Runs on each rewarded-video close for as long as this object exists. After a payout
    /// earnedAmt is 0, so a later success credits nothing.
    /// </summary>
    public void OnRewarded()
    {
        if (JCBridge.rewardVideoStatus == JCBridge.RewardVideoStatus.Success)
        {
            ScoreManager.instance.creditEarnings(earnedAmt * 2);
            earnedAmt = 0;
            OffTimeCalculator.instance.offlineMinutes = 0;

            offlinePopUp.SetActive(false);
        }
        else
        {
            rejectOfflineEarnings();
        }
    }

    /// <summary>
    /// Drops the payout without crediting it; OnRewarded also comes here when the ad does not
    /// report Success.
    /// </summary>
    public void rejectOfflineEarnings()
    {
        earnedAmt = 0;
        OffTimeCalculator.instance.offlineMinutes = 0;

        offlinePopUp.SetActive(false);
    }

    public void playerSelectClicked()
    {
        if (SoundManager.instance.soundFx.isPlaying)
        {
            SoundManager.PlayBgAudioOneShot("button");
        }
        else
        {
            SoundManager.PlaySfx("button");
        }
        // Loads the scene at build index 1, after the click sound has started.
        SceneManager.LoadScene(1);
    }

    private void OnDestroy()
    {
        // Removes the handler added in Start, so ad closes after this object is destroyed no
        // longer reach OnRewarded.
        GoogleMobileAdsHandler.OnRewardVideoClosed -= OnRewarded;
    }
}
