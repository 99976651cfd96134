/*
 * Switches the scene between a home screen and gameplay. Awake finds the LattuCollision object as
 * the player and reads the persisted "home" value. Start shows home when that value is 1 (the
 * default) and writes 0; otherwise it goes straight to gameplay. Each mode sets the
 * MovementController start point, auto-driving bike script, road looper, Manager object, UI and
 * GlobalValues.gameStarted. switchToHome and switchToGameplay make the same switch at runtime,
 * using the home position that Update records.
 */
using UnityEngine;
using System.Collections;

public class SceneViewManager : MonoBehaviour {

	public static SceneViewManager instance;

	public Transform dummyInitialPoint;

	public Transform bikeStartPoint;

	public GameObject Manager;

	int showMainScreen;

	[HideInInspector]public bool spinnerStartFlag;

	Transform player;

	Vector3 playerHomePos;

	bool flagCheck;

	Vector3 gameplayStartPos;

	void Awake () {
		instance = this;
		// FindObjectOfType returns null when no LattuCollision exists, and this line then throws.
		player = FindObjectOfType<LattuCollision> ().gameObject.transform;
		showMainScreen = PlayerPrefs.GetInt("home", 1);
	}

	void Start () {
		flagCheck = false;

		if(showMainScreen == 1)
		{
			// Clearing it means a later load of this scene skips the home screen unless something
			// sets the value back to 1.
			PlayerPrefs.SetInt("home", 0);
			MovementController.instance.startPoint = dummyInitialPoint;
			UIManager.instance.mainScreenUI();
			AutomatedBikeMovementScript.instance.gameObject.GetComponent<AutomatedBikeMovementScript>().enabled = true;
			Manager.SetActive(false);
			MovementController.instance.GetComponent<SartingRoadsLooper>().enabled = true;
			ScoreManager.instance.resetScore();
			GlobalValues.gameStarted = false;
			MovementController.instance.OffNamePlate();
			StartCoroutine(PauseAnimationCoroutine(1f));
		}
		else
		{
			MovementController.instance.startPoint = bikeStartPoint;
			MovementController.instance.GetComponent<SartingRoadsLooper>().enabled = false;
			AutomatedBikeMovementScript.instance.gameObject.GetComponent<AutomatedBikeMovementScript>().enabled = false;;
			MovementController.instance.animObject.SetActive(false);
			MovementController.instance.animObject2.SetActive(false);
			UIManager.instance.gameScreenUI();
			Manager.SetActive(true);
			GlobalValues.gameStarted = true;
			MovementController.instance.OnNamePlate();
		}
	}
	
	void Update () {
		if(GlobalValues.gameStarted == false)
		{
			// Sampled only while the game has not started, so during gameplay it holds the last
			// home position.
			playerHomePos = player.transform.position;
		}
	}

	public void switchToHome()
	{
		MovementController.instance.GetComponent<SartingRoadsLooper>().enabled = true;
		MovementController.instance.moveToHome(dummyInitialPoint.position);
		MovementController.instance.startPoint = dummyInitialPoint;
		AutomatedBikeMovementScript.instance.gameObject.GetComponent<AutomatedBikeMovementScript>().enabled = true;
		Manager.SetActive(false);
		UIManager.instance.mainScreenUI();
		ScoreManager.instance.resetScore();
		GlobalValues.gameStarted = false;
		MovementController.instance.OffNamePlate();
	}

	public void switchToGameplay()
	{
		Manager.SetActive(true);
		LevelBarScript.SetHitsToCompleteLevel = GameManager.instance.levelDistance;
		LevelManager.instance.setUI();

		UIManager.instance.gameScreenUI();

		AutomatedBikeMovementScript.instance.gameObject.GetComponent<AutomatedBikeMovementScript>().enabled = false;
		// This runs before the player is moved, so the road's offset is measured from the looper
		// object's current z.
		SartingRoadsLooper.instance.jumpToGameplay(bikeStartPoint.position.z);
		MovementController.instance.moveToGameplay(bikeStartPoint.position);

		gameplayStartPos = bikeStartPoint.transform.position;
		// Keeps the home x and takes y and z from the start point: home x 1.5 with start point (0,
		// 1, 200) gives (1.5, 1, 200), which is also written back into bikeStartPoint.
		gameplayStartPos =  new Vector3 (playerHomePos.x, bikeStartPoint.transform.position.y, bikeStartPoint.transform.position.z);
		bikeStartPoint.transform.position = gameplayStartPos;
		// The start point becomes the gameplay one; the home dummy point stays where it is.
		MovementController.instance.startPoint = bikeStartPoint;
		player.transform.position = gameplayStartPos;
		MovementController.instance.GetComponent<SartingRoadsLooper>().enabled = false;

		// Speed 1 undoes the freeze set by PauseAnimationCoroutine; the hands are hidden two
		// seconds later.
		MovementController.instance.animObject.GetComponent<Animation>()["HandAnim"].speed = 1f;
		MovementController.instance.animObject2.GetComponent<Animation>()["HandAnim"].speed = 1f;
		StartCoroutine(HandsFadeCoroutine(2f));

		GlobalValues.gameStarted = true;
		MovementController.instance.OnNamePlate();

		SoundManager.PlayMusic("BgMusic");

		if(spinnerStartFlag == false)
		{
			spinnerStartFlag = true;
		}
	}

	IEnumerator PauseAnimationCoroutine(float time)
	{
		yield return new WaitForSeconds(time);
		MovementController.instance.animObject.GetComponent<Animation>()["HandAnim"].speed = 0f;
		MovementController.instance.animObject2.GetComponent<Animation>()["HandAnim"].speed = 0f;
	}

	IEnumerator HandsFadeCoroutine(float time)
	{
		yield return new WaitForSeconds(time);
		MovementController.instance.animObject.GetComponent<Animation>()["HandAnim"].speed = 1f;
		MovementController.instance.animObject2.GetComponent<Animation>()["HandAnim"].speed = 1f;
		MovementController.instance.animObject.SetActive(false);
		MovementController.instance.animObject2.SetActive(false);
	}
}
