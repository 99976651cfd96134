/*
 * Starts the boss moving forward the first time a Player-tagged collider enters this StartMovement
 * trigger, and stops it offTime seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossTrigger : MonoBehaviour
{
    public BossMovement bossMovScript;
    private bool BackColliderFlag = false;

    public float offTime = 6f;

    void Start()
    {
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player"
            && !BackColliderFlag
            && gameObject.tag == "StartMovement")
        {
            // BackColliderFlag is never cleared, so later entries do nothing.
            BackColliderFlag = true;
            bossMovScript.isStartMovement = true;
            StartCoroutine(OffVehicle(offTime));
        }
    }

    IEnumerator OffVehicle(float timeToOff)
    {
        yield return new WaitForSeconds(timeToOff);
        bossMovScript.isStartMovement = false;
    }
}
