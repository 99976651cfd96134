/*
 * Turns BossFight's hit flags into boss motion. Each frame Update polls the flags, clears the
 * one-shot dirLeftFlag and dirRightFlag, and starts a swerve coroutine for each one found. While
 * the boss is dying, dirLeftFlag2 or dirRightFlag2 drifts this object sideways and forward with a
 * fixed tilt. A swerve eases the boss toward x of plus or minus bossXPos with a tilt for half a
 * second, then ResetHitEffect eases it back to x 0 and upright for one second. The object is
 * switched off once it passes x of plus or minus 800.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossHitEffect : MonoBehaviour
{
    public Transform boss;
    public Transform bossFacialGameObject;
    public Vector3 resetFacialPos;
    public Transform bossCrownGameObject;
    public Vector3 resetCrownPos;
    private Vector3 sideDirectionRight;
    private Vector3 sideDirectionLeft;
    private Vector3 forwardDirection;
    private bool isHitLeftFlag;
    private bool isHitRightFlag;
    private int countHitLeft = 0;
    private int countHitRight = 0;
    private float bossXPos = 13f;

    void Start()
    {
        sideDirectionRight = new Vector3(
            3f,
            0,
            0
        );
        sideDirectionLeft = new Vector3(
            -3f,
            0,
            0
        );

        forwardDirection = new Vector3(
            0,
            0,
            2f
        );

        isHitLeftFlag = false;
        isHitRightFlag = false;

        countHitLeft = 0;
        countHitRight = 0;
    }

    void Update()
    {
        if (BossFight.instance.dirLeftFlag)
        {
            BossFight.instance.dirLeftFlag = false;
            // A player on the boss's right sets dirLeftFlag, so the boss swerves toward -bossXPos.
            StartCoroutine(IsHitLeftEffect());
        }
        if (BossFight.instance.dirRightFlag)
        {
            BossFight.instance.dirRightFlag = false;
            StartCoroutine(IsHitRightEffect());
        }
        if (BossFight.instance.dirLeftFlag2 && BossFight.bossDiedFlag && !MissedBossDashEffect.instance.missedFlag)
        {
            // Per second this adds 150 units sideways and 160 forward in local space, about 2.5
            // and 2.7 units per frame at 60 fps; it runs only while bossDiedFlag is true.
            transform.localPosition = transform.localPosition + sideDirectionLeft * (Time.deltaTime * 50f) + forwardDirection * (Time.deltaTime * 80f);
            transform.localRotation = Quaternion.Euler(0, 0, -30f);
        }
        if (BossFight.instance.dirRightFlag2 && BossFight.bossDiedFlag && !MissedBossDashEffect.instance.missedFlag)
        {
            transform.localPosition = transform.localPosition + sideDirectionRight * (Time.deltaTime * 50f) + forwardDirection * (Time.deltaTime * 80f);
            transform.localRotation = Quaternion.Euler(0, 0, 30f);
        }

        if (gameObject.transform.position.x > 800f || gameObject.transform.position.x < -800f)
        {
            gameObject.transform.GetComponent<BossMovement>().enabled = false;
            gameObject.transform.gameObject.SetActive(false);
        }
    }

    IEnumerator IsHitRightEffect()
    {
        float startTime = Time.time;
        float endTime = 0.5f;

        // The target z is fixed 50 ahead of the starting point. Lerp with 3 * deltaTime closes
        // about 5 percent of the remaining gap per frame at 60 fps, so within 0.5 s the boss eases
        // toward the target but need not reach it.
        Vector3 toPos = new Vector3(bossXPos, boss.transform.localPosition.y, boss.transform.localPosition.z + 50f);

        Quaternion toRotation = Quaternion.Euler(-25, 0, 25);
        while (Time.time < startTime + endTime)
        {
            boss.transform.localPosition = Vector3.Lerp(boss.transform.localPosition, toPos, 3f * Time.deltaTime);
            boss.transform.localRotation = Quaternion.Lerp(boss.transform.localRotation, toRotation, 3f * Time.deltaTime);
            yield return null;
        }
        isHitLeftFlag = true;
        countHitLeft++;
        StartCoroutine(ResetHitEffect());
    }

    IEnumerator IsHitLeftEffect()
    {
        float startTime = Time.time;
        float endTime = 0.5f;

        Vector3 toPos = new Vector3(-bossXPos, boss.transform.localPosition.y, boss.transform.localPosition.z + 50f);

        Quaternion toRotation = Quaternion.Euler(-25, 0, -25);
        while (Time.time < startTime + endTime)
        {
            boss.transform.localPosition = Vector3.Lerp(boss.transform.localPosition, toPos, 3f * Time.deltaTime);
            boss.transform.localRotation = Quaternion.Lerp(boss.transform.localRotation, toRotation, 3f * Time.deltaTime);
            yield return null;
        }
        isHitRightFlag = true;
        countHitRight++;
        StartCoroutine(ResetHitEffect());
    }

    IEnumerator ResetHitEffect()
    {
        float startTime = Time.time;
        float endTime = 1f;

        // An x of 0 recentres the boss between the two swerve targets, and z again aims 50 ahead
        // of where the reset begins.
        Vector3 toPos = new Vector3(0, boss.transform.localPosition.y, boss.transform.localPosition.z + 50f);

        Quaternion toRotation = Quaternion.Euler(0, 0, 0);
        while (Time.time < startTime + endTime)
        {
            boss.transform.localPosition = Vector3.Lerp(boss.transform.localPosition, toPos, 3f * Time.deltaTime);
            boss.transform.localRotation = Quaternion.Lerp(boss.transform.localRotation, toRotation, 3f * Time.deltaTime);
            yield return null;
        }
        yield return new WaitForSeconds(0.1f);
        isHitLeftFlag = false;
        isHitRightFlag = false;
    }

    void ResetFacialExpBoss()
    {
        // Restores the face to the position set in the inspector.
        bossFacialGameObject.transform.localPosition = resetFacialPos;
    }

    void ResetCrownBoss()
    {
        bossCrownGameObject.transform.localPosition = resetCrownPos;
    }

}
