/*
 * Watches the player for falling below a height of -150. When that happens it disables
 * MovementController, hides the object and calls GameManager's game over, unless the level is
 * already complete. Contact with anything tagged "dead" sets the static isLattuHit flag. When the
 * level completes, a win effect is placed in front of the camera and shown, only once.
 */
using UnityEngine;

public class LattuCollision : MonoBehaviour
{

	public Transform mainCamera;
	public static bool isLattuHit;
	// Use this for initialization
	void Start ()
	{
		isLattuHit = false;
		timerActiveFlag = false;
		timerActiveFlag2 = false;
        winEffectPrefab.gameObject.SetActive(false);
        winEffectFlag = false;
    }

    void Update ()
    {
        // fellOffFlag limits this block to a single run.
        if (this.gameObject.transform.position.y < -150 && !fellOffFlag)
        {
            fellOffFlag = true;
            this.gameObject.GetComponent<MovementController>().enabled = false;
            this.gameObject.SetActive(false);
            if (!MovementController.instance.isLevelComplete)
            {
                if (!GameManager.instance.gameOverFlag)
                    GameManager.instance.GameOver();
            }
        }
        if (MovementController.instance.isLevelComplete && !winEffectFlag)
        {
            winEffectFlag = true;
            LevelCompleteWinEffect();
        }
	}

    private bool fellOffFlag;
	void OnCollisionEnter (Collision collision)
	{
        if (collision.gameObject.tag == "dead" && !isLattuHit)
        {
            // The hit statistic is counted only while isLattuHit is still clear, so repeated
            // contacts add nothing more.
            GameStatistics.Hit_Obstacles_X_Times++;
            isLattuHit = true;
        }
    }


    /// <summary>
    /// Lasting contact keeps the flag set but never adds to the hit statistic.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag == "dead")
        {
            isLattuHit = true;
        }
    }

    private bool timerActiveFlag;
    private bool timerActiveFlag2;
    private bool winEffectFlag;
    void LevelCompleteWinEffect()
    {
        Vector3 pos = winEffectPrefab.transform.position;
        Quaternion rot = winEffectPrefab.transform.rotation;
        pos = mainCamera.transform.position;
        rot = mainCamera.transform.rotation;
        // The effect goes 3.5 units below the camera and 4 units further along world z, and takes
        // the camera's rotation.
        pos.y -= 3.5f;
        pos.z += 4;
        winEffectPrefab.transform.position = pos;
        winEffectPrefab.transform.rotation = rot;
        winEffectPrefab.gameObject.SetActive(true);
    }
    public Transform winEffectPrefab;
}
