/*
 * When a Boss-tagged collider enters this TinyMovement trigger, the boss is eased toward targetPos
 * for endTime seconds and the portal particles are switched off 0.2 s later. objCount counts the
 * boss's active transforms, its own included, once at the trigger and again after the move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossNaughtyAnim : MonoBehaviour
{
    public Transform boss;
    public Transform targetPos;
    public Transform PortalParticleObj;
    public Transform facialObj;
    public Vector3 resetFacialPos;
    private bool movementFlag = false;
    private int objCount = 0;

    [Space]
    [Header("Timing")]
    public float endTime = 0.5f;
    public float lerpSpeed = 3f;

    void Start()
    {
        movementFlag = false;
        objCount = 0;
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider hit)
    {
        // movementFlag starts false and is not set anywhere in this class, so every qualifying
        // entry restarts both coroutines.
        if (hit.gameObject.tag == "Boss"
            && !movementFlag
            && gameObject.tag == "TinyMovement")
        {
            print("PortalMovement");
            objCount = 0;
            var getAllChilds = boss.gameObject.GetComponentsInChildren<Transform>();
            foreach (var t in getAllChilds)
            {
                if(t.gameObject.activeSelf)
                {
                    objCount++;
                }
            }
            StartCoroutine(OffPortalParticleCoroutine(0.2f));
            StartCoroutine(MoveAtTargetPos());
        }
    }

    IEnumerator MoveAtTargetPos()
    {
        float startTime = Time.time;

        Vector3 toPos = targetPos.position;
        while (Time.time < startTime + endTime)
        {
            // Lerp at lerpSpeed * deltaTime closes about 5 percent of the gap per frame at 60 fps
            // with the default of 3, so the boss may not reach the target within 0.5 s.
            boss.transform.localPosition = Vector3.Lerp(boss.transform.localPosition, toPos, lerpSpeed * Time.deltaTime);
            yield return null;
        }
        objCount = 0;
        var getAllChilds = boss.gameObject.GetComponentsInChildren<Transform>();
        foreach (var t in getAllChilds)
        {
            if (t.gameObject.activeSelf)
            {
                objCount++;
            }
        }
    }

    void ResetFacialExpBoss()
    {
        facialObj.transform.localPosition = resetFacialPos;
    }

    IEnumerator OffPortalParticleCoroutine(float time)
    {
        yield return new WaitForSeconds(time);
        PortalParticleObj.gameObject.SetActive(false);
    }

}
