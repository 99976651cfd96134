/*
 * Spawns the selected player prefab in Awake and gives it the scene objects used by its
 * SartingRoadsLooper, AutomatedBikeMovementScript, MovementController and LattuCollision
 * components. Start hands the player transform to CheckPositionManager, and this object destroys
 * itself two seconds later. The player's own Awake runs inside Instantiate before these fields are
 * set, so they are ready only from its Start on.
 */
using UnityEngine;

public class SelectedPlayerInitializer : MonoBehaviour {

	public static SelectedPlayerInitializer instance;

	public static bool restartFlag;

	public Transform startPoint;

	public Touchpad touchpad;

	public Transform tempRoad;

	[Space]

	public Transform[] startingRoads;

	[Space]

	public Transform helpHand;

	public Transform mainCamera;

	public Transform winEffectPrefab;

	[Space]

	public GameObject[] playerPrefabs;

	int selectedPlayer;

	int selectedBike;

	GameObject player;

	void Awake () {
		instance = this;

		// A stored value n above 0 picks prefab n − 1, so 3 selects index 2; a missing or zero
		// value selects 0.
		int playerIndex = (PlayerPrefs.GetInt("selectedPlayer", 0) > 0)?PlayerPrefs.GetInt("selectedPlayer")-1:0;

		player = Instantiate(playerPrefabs[playerIndex], new Vector3(0,1f,0), Quaternion.identity);

		player.GetComponent<SartingRoadsLooper>().startingRoads = startingRoads;

		player.GetComponent<AutomatedBikeMovementScript>().helpHand = helpHand;
		player.GetComponent<MovementController>().tempRoad = tempRoad;
		player.GetComponent<MovementController>().startPoint = startPoint;
		player.GetComponent<MovementController>().touchpad = touchpad;
		player.GetComponent<LattuCollision>().mainCamera = mainCamera;
		player.GetComponent<LattuCollision>().winEffectPrefab = winEffectPrefab;
	}

	// Use this for initialization
	void Start () {

		CheckPositionManager.instance.player = player.transform;

		Destroy (gameObject, 2f);
	}

	// Update is called once per frame
	void Update () {
		
	}

	void Restart()
	{
		print("gs " + GlobalValues.gameStarted);
		if(GlobalValues.gameStarted == false)
		{
			
			// Reloads the current scene, but only before gameplay starts.
			Application.LoadLevel(Application.loadedLevel);

		}
	}

	void ChangePlayerLook()
	{
		selectedPlayer = (PlayerPrefs.GetInt("selectedPlayer", 0) > 0)?PlayerPrefs.GetInt("selectedPlayer")-1:0;
		selectedBike = (PlayerPrefs.GetInt("selectedPlayer", 0) > 0)?PlayerPrefs.GetInt("selectedPlayer")-1:0;
		print("selectedBike " + selectedPlayer);
	}
}
