/*
 * Once the game has started, turns this object to face the main camera every frame. With
 * turnScaling on and the player grounded, it also eases its scale toward one of three sizes chosen
 * by the player's x position.
 */
using UnityEngine;


public class LookAtScript : MonoBehaviour
{

    public Transform mainCamera;
    public Transform Player;

    public bool turnScaling;

    void Start()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").gameObject.transform;
        
    }


    void Update()
    {
        if (turnScaling && GlobalValues.gameStarted && MovementController.instance.isGrounded && gameObject.activeSelf)
        {
            // For x between 4 and 8.5 on either side, the scale eases to 12 by 12. Beyond 8.6 it
            // eases to 14.5 by 14. Anything else, including the gap from 8.5 to 8.6, eases to 8.7
            // by 9.5, and z is kept.
            if (Player.transform.position.x < -4 && Player.transform.position.x > -8.5f || Player.transform.position.x > 4 && Player.transform.position.x < 8.5f)
            {
                Vector3 scale = new Vector3(12, 12, gameObject.transform.localScale.z);
                gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, scale, 5 * Time.deltaTime);
            }
            else if (Player.transform.position.x < -8.6f || Player.transform.position.x > 8.6f)
            {
                Vector3 scale = new Vector3(14.5f, 14, gameObject.transform.localScale.z);
                gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, scale, 5 * Time.deltaTime);
            }
            else
            {
                Vector3 scale = new Vector3(8.7f, 9.5f, gameObject.transform.localScale.z);
                gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, scale, 5 * Time.deltaTime);
            }
        }

        if (GlobalValues.gameStarted)
        {
            gameObject.transform.LookAt(mainCamera);
        }
    }
}
