/*
 * Drives an opponent vehicle from player-entered trigger zones. In a zone tagged StartMovement,
 * the first player entry switches on the opponent's forward movement and the flickering component
 * on its fourth child, and a coroutine switches movement off again after offTime seconds. In a
 * zone tagged DieTime, the first entry deactivates the vehicle, unless MissedOppDashEffect's
 * missedFlag is set. Every frame the parent's fourth child spins, and once the level is complete
 * the vehicle is deactivated and this component disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI; 


public class MovementIfTriggered: MonoBehaviour
{
	public OpponentMovement oppMovScript;
    /// <summary>
    /// Set on the first player entry into the matching zone, so each zone acts at most once per
    /// component.
    /// </summary>
    bool BackColliderFlag;
    bool FrontColliderFlag;
    string myVehicleName;
    public float offTime = 6f;
    float oppRotSpeed;
    Transform child3;

	// Use this for initialization
	void Start()
	{
		BackColliderFlag = false;
        FrontColliderFlag = false;
        myVehicleName = oppMovScript.gameObject.name;
        // A random speed per instance, so opponents spin at different rates.
        oppRotSpeed = UnityEngine.Random.Range(15f, 35f);
        // GetChild(3) is the fourth child by index and throws if the parent has fewer than four
        // children.
        child3 = transform.parent.GetChild(3);
	}


	IEnumerator OffVehicle(float timeToOff)
	{
		yield return new WaitForSeconds(timeToOff);

		oppMovScript.isStartMovement = false;
	}

	// Update is called once per frame
	void Update()
	{
      
        if (LevelManager.isLevelComplete)
        { 
            DisableVehicleOpponents();
            // Disabling stops further Update calls, so the level-complete teardown runs only once.
            gameObject.GetComponent<MovementIfTriggered>().enabled = false;
        }
        // Turns -90 * deltaTime * oppRotSpeed degrees per frame about Y; for example, oppRotSpeed
        // 20 gives 1800 degrees per second, whatever the frame rate.
        child3.Rotate(0, -90 * Time.deltaTime * oppRotSpeed, 0); 
    }

    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player" && !BackColliderFlag && gameObject.tag == "StartMovement")
        {
            BackColliderFlag = true;
            oppMovScript.isStartMovement = true;
            oppMovScript.gameObject.transform.GetChild(3).GetComponent<LattuFlickeringEffect>().enabled = true;
            StartCoroutine(OffVehicle(offTime));
        }
      
        if (hit.gameObject.tag == "Player" && !FrontColliderFlag && gameObject.tag == "DieTime" && !MissedOppDashEffect.instance.missedFlag)
        {
            FrontColliderFlag = true;
            DisableVehicleOpponents();
        }
    }

	void DisableVehicleOpponents()
	{
		// Returns this object's Transform and those of all its ancestors; only those named like
		// the opponent vehicle and still active are switched off.
		Transform[] oppTransforms = gameObject.GetComponentsInParent<Transform>();

		foreach (Transform oppTransform in oppTransforms)
		{
			if (oppTransform.gameObject.name == myVehicleName && oppTransform.gameObject.activeSelf)
			{
				oppTransform.gameObject.SetActive(false);
			}
		}
	}
}
