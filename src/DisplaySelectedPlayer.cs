/*
 * Shows the selected character's model and a badge counting newly unlocked characters. Awake
 * clones the selected prefab under the spawn point's parent at the spawn point's local pose and
 * moves the whole clone hierarchy to the Notification layer. Start counts players whose cached
 * status is unlocked but not yet played. It shows that count on the badge and, when the count is
 * above zero, adds a wobble and starts an endless shake. PlayerPresfManager.Init must have run
 * before Start, because Start reads playersStatsValue.
 */
using UnityEngine.UI;
using UnityEngine;

public class DisplaySelectedPlayer  : MonoBehaviour {

	public PlayerList playerList;
	private int selectedPlayer;

	public Transform spawnPoint;
	public Text text_displayNewCharacter;

	public static int totalUnlockPlayer;
	private int totalNewPlayers;
	private float effDelay;
	private float dur;

	private void Awake()
	{
		selectedPlayer = PlayerPresfManager.Prefs_Selected_Player_Num;
		// Player numbers start at 1, so player n is players[n - 1].
		GameObject playerModel = Instantiate(playerList.players[selectedPlayer - 1].gameObject,
		                              playerList.players[selectedPlayer - 1].transform.position,
		                              playerList.players[selectedPlayer - 1].transform.rotation);
		playerModel.transform.parent = spawnPoint.parent;
		playerModel.transform.localPosition = spawnPoint.localPosition;
		playerModel.transform.localScale = spawnPoint.localScale;
		SetLayerRecursively(playerModel.gameObject);
	}

	void SetLayerRecursively(GameObject target)
	{
		target.gameObject.layer = LayerMask.NameToLayer("Notification");
		
		foreach (Transform c in target.transform)
		{
			c.gameObject.layer = LayerMask.NameToLayer("Notification");
			SetLayerRecursively(c.gameObject);
		}
		
	}

	private void Start()
	{
		// The loop skips player 1 and runs to players.Count inclusive, which matches a status
		// array sized one larger than the player count.
		for(int i = 2; i <= PlayerList.instance.players.Count; i++)
		{
			// Counts statuses 0 to 2 (unlocked from selection, unlocked from gameplay, alert
			// shown); locked (-1) and played (3) are not counted.
			if(PlayerPresfManager.playersStatsValue[i] >= (int) PlayerStatsEnum.PlayerStats.unlockedFromPlayerSelection && PlayerPresfManager.playersStatsValue[i] < (int) PlayerStatsEnum.PlayerStats.playedWithNewCharcter)
			{
				totalNewPlayers++;
			}
		}
		text_displayNewCharacter.transform.parent.gameObject.SetActive(totalNewPlayers > 0 ? true : false) ;
		text_displayNewCharacter.text = totalNewPlayers.ToString();
		if(totalNewPlayers > 0)
		{

			text_displayNewCharacter.transform.parent.gameObject.AddComponent<WobbleEffect>();
			WobbleEffect effect = text_displayNewCharacter.transform.parent.gameObject.GetComponent<WobbleEffect>();
			effect.dur = 0.5f;
			effect.wobbleAmount = 1.5f;
						ShakeEffectRight();
		}else{

						iTween.Stop (gameObject);
		}
		dur = 1.0f;
		effDelay = 0;
	}

		/// <summary>
		/// ShakeEffectRight and ShakeEffectLeft call each other through iTween's oncomplete, so the
		/// badge keeps alternating: it snaps to +30 or -30 degrees, then springs back to 0 with an
		/// elastic ease.
		/// </summary>
		void ShakeEffectRight(){
		
				text_displayNewCharacter.transform.parent.eulerAngles = new Vector3 (0f, 0f, 30.0f);

				iTween.RotateTo (text_displayNewCharacter.transform.parent.gameObject, iTween.Hash (
					"rotation", new Vector3 (0f, 0f, 0f),
					"time", dur,
					"easetype", iTween.EaseType.easeOutElastic,
					"delay", effDelay,
					"oncomplete", "ShakeEffectLeft",
					"oncompletetarget", this.gameObject));
		
				
		}

		void ShakeEffectLeft(){
		
				text_displayNewCharacter.transform.parent.eulerAngles = new Vector3 (0f, 0f, -30.0f);

				iTween.RotateTo (text_displayNewCharacter.transform.parent.gameObject, iTween.Hash (
					"rotation", new Vector3 (0f, 0f, 0f),
					"time", dur,
					"easetype", iTween.EaseType.easeOutElastic,
					"delay", effDelay,
					"oncomplete", "ShakeEffectRight",
					"oncompletetarget", this.gameObject));


	}
}
