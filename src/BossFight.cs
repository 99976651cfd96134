/*
 * Runs the boss encounter. Each qualifying player contact on this trigger costs the boss one of
 * three hits, grants points, plays a hit sound, lowers the health bar and raises direction flags
 * that BossHitEffect polls and clears. Static flags share state with other scripts: damageBarFlag
 * reveals the bar once, and bossDiedFlag marks the killing blow until LevelCompleteEffect ends the
 * level. Until the boss dies, it is held within x of plus or minus restrictedX. Timed coroutines
 * later release movement and the hit lock, refresh the score text and finish the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossFight : MonoBehaviour
{
    public static BossFight instance = null;

    [HideInInspector]
    public bool dirLeftFlag = false;
    [HideInInspector]
    public bool dirRightFlag = false;
    [HideInInspector]
    public bool dirLeftFlag2 = false;
    [HideInInspector]
    public bool dirRightFlag2 = false;
    public GameObject damageSlider;
    public Image damageSliderImg;
    /// <summary>
    /// Full-health hit count; the bar fill is count_Die divided by this value, so it must stay
    /// non-zero.
    /// </summary>
    private int bossDieHits = 3;
    [HideInInspector]
    public int count_Die = 3;

    public BossMovement bossMovScript;
    public Transform player;
    public Transform finishSign;
    public int bossHitMultiplier;
    public static bool damageBarFlag = false;
    public static bool bossDiedFlag = false;
    private bool playerHitFlag = false;
    private float restrictedX = 8.5f;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        bossDiedFlag = false;
        damageSlider.SetActive(false);
        finishSign.gameObject.SetActive(false);
        damageSliderImg.GetComponent<Image>().fillAmount = 1f;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        count_Die = 3;
    }

    void Update()
    {
        // Consumed once: the flag is cleared in the same frame the bar is shown, so the bar
        // appears only when something sets the flag again.
        if (damageBarFlag)
        {
            damageBarFlag = false;
            damageSlider.SetActive(true);
        }

        if(gameObject.transform.position.x > restrictedX || gameObject.transform.position.x < -restrictedX)
        {
            if (!bossDiedFlag)
            {
                // Snaps x to the nearest edge and leaves y and z unchanged, so 9.2 becomes 8.5 and
                // -10 becomes -8.5.
                gameObject.transform.position = new Vector3(Mathf.Clamp(gameObject.transform.position.x, -restrictedX, restrictedX),
                gameObject.transform.position.y, gameObject.transform.position.z);
            }
        }

        // Adds a new impulse of 30 up and 500 forward every frame while bossDiedFlag stays true.
        if (bossDiedFlag && gameObject.GetComponent<Rigidbody>() != null)
        {
            gameObject.GetComponent<Rigidbody>().AddForce(0, 30, 500, ForceMode.Impulse);
        }
    }

    void OnTriggerEnter(Collider hit)
    {
        // playerHitFlag blocks repeat hits from one contact until OffVehicle clears it 1.7 s
        // later; contacts during a missed dash, after game over, or once no hits remain are
        // ignored.
        if (hit.gameObject.tag == "Player" && !playerHitFlag
            && gameObject.tag == "Boss" && count_Die > 0 && !MissedBossDashEffect.instance.missedFlag && !GameManager.instance.gameOverFlag)
        {
            playerHitFlag = true;
            count_Die--;

            // Points scale with the loop count, so multiplier 2 on loop 1 gives 500 * 2 * 2 =
            // 2000.
            ScoreManager.instance.grantBossPoints(500 * bossHitMultiplier * (LevelManager.instance.loopCount + 1));

            int hitSfxIndex = Random.Range(1, 3); // from 1 to (3-1)
            if (SoundManager.instance.soundFx.isPlaying)
            {
                SoundManager.PlayBgAudioOneShot("HitOpp" + hitSfxIndex);
            }
            else
            {
                SoundManager.PlaySfx("HitOpp" + hitSfxIndex);
            }

            StartCoroutine(UpdateScoreCoroutine(1.3f));
            if(count_Die == 0)
            {
                bossDiedFlag = true;
                PlayerFacialExpressions.instance.playerPosText.text = "1st";
                StartCoroutine(LevelCompleteEffect(1.3f));
            }

            // The cast avoids integer division: two hits left give 2 / 3, about 0.67, and the last
            // hit gives 0.
            float fillAmt = ((float)count_Die / bossDieHits);

            damageSliderImg.gameObject.GetComponent<Image>().fillAmount = fillAmt;
            BossMovement.instance.isStartMovement = true;
            BossMovement.instance.speed = 4f;
            StartCoroutine(OffVehicle(1.7f));

            // count_Die was already decremented, so a surviving hit raises dirLeftFlag or
            // dirRightFlag, which pushes the boss away from the player's side, while the killing
            // hit raises only the flags ending in 2. A player exactly level with the parent's x
            // sets no flag.
            if (hit.gameObject.transform.position.x > transform.parent.position.x && count_Die > 0)
            {
                dirLeftFlag = true;
            }
            if (hit.gameObject.transform.position.x < transform.parent.position.x && count_Die > 0)
            {
                dirRightFlag = true;
            }

            if (hit.gameObject.transform.position.x > transform.parent.position.x && bossDiedFlag)
            {
                dirLeftFlag2 = true;
                
            }
            if (hit.gameObject.transform.position.x < transform.parent.position.x && bossDiedFlag)
            {
                dirRightFlag2 = true;
            }
        }
    }

    IEnumerator OffVehicle(float timeToOff)
    {
        yield return new WaitForSeconds(timeToOff);
        BossMovement.instance.isStartMovement = false;
        playerHitFlag = false;
    }

    IEnumerator UpdateScoreCoroutine(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        UIManager.instance.UpdateScoreText();
    }

    IEnumerator LevelCompleteEffect(float time)
    {
        // The flag stays true through the wait so the impulse and death drift keep running; it is
        // cleared once the finish sign is placed.
        bossDiedFlag = true;
        yield return new WaitForSeconds(time);
        GameManager.instance.LevelComplete();

        player.gameObject.transform.GetComponent<MovementController>().enabled = false;
        finishSign.gameObject.transform.position = player.gameObject.transform.position + new Vector3(0, 8, 30);
        finishSign.gameObject.SetActive(true);

        bossDiedFlag = false;
        MovementController.instance.isLevelComplete = true;
    }
}
