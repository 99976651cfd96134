/*
 * Drives one tile of the character grid. Start reads this tile's unlock progress, saves an
 * unlocked status once the threshold is met, and picks the background texture. It needs
 * PlayerSelectionManager to have set number and playerSampleRef and to have called
 * PlayerPresfManager.Init. Tapping the image or the unlock button raises OnUnlockButtonPressed for
 * the alert panel and, on an unlocked tile, selects it. Selection is shared through the static
 * targetNumber and the static OnPlayerSelection event, which every tile handles by switching its
 * own toggle off unless it is the selected tile.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerSelection : PlayerSelectionData {

	public static event System.Action OnPlayerSelection = delegate{};

	public static event System.Action<PlayerData, int, GameObject, bool> OnUnlockButtonPressed = delegate{};
	
	void Awake () {
		OnPlayerSelection += OnPlayerSelect;
		unlockButton.onClick.AddListener (() => ShowLockedPlayerAlert ());
		selectButton.onValueChanged.AddListener (SelectPlayer);
		playerImage.GetComponent<Button>().onClick.AddListener (() => ShowLockedPlayerAlert ());
	}
	
	void Start () {

		playersData = playerSampleRef.GetComponent<PlayerData> ();
		Outline outline = playerBgImage.GetComponent<Outline> ();
		playerImage.texture = playersData.characterTexture;
		
		// Player 1 is always available: it gets no buttons, the selected-style texture, and a
		// cached status of played that is not saved.
		if(number == 1)
		{
			selectButton.gameObject.SetActive(false);
			unlockButton.gameObject.SetActive(false);
			playerBgImage.texture = levelBgTextures[2];
			PlayerPresfManager.playersStatsValue[1] = (int) PlayerStatsEnum.PlayerStats.playedWithNewCharcter;
		}
		else
		{
			switch (playersData._unlockType)
			{
			case PlayerData.UnlockType.Jump_X_times:
				current_X_Value = GameStatistics.Jump_X_times;
				break;
			case PlayerData.UnlockType.Die_X_Times:
				current_X_Value = GameStatistics.Die_X_Times;
				break;
			case PlayerData.UnlockType.Five_Levels_Passed:
				current_X_Value = GameStatistics.Five_Levels_Passed;
				break;
			case PlayerData.UnlockType.Hit_Obstacles_X_Times:
				current_X_Value = GameStatistics.Hit_Obstacles_X_Times;
				break;
			case PlayerData.UnlockType.Hit_Opponents_X_Times:
				current_X_Value = GameStatistics.Hit_Opponents_X_Times;
				break;
			case PlayerData.UnlockType.Perfect_Levels_X_Times:
				current_X_Value = GameStatistics.Perfect_Levels_X_Times;
				break;
			case PlayerData.UnlockType.Reach_X3_Speed_X_Times:
				current_X_Value = GameStatistics.Reach_X3_Speed_X_Times;
				break;
			case PlayerData.UnlockType.Reach_X5_Speed_X_Times:
				current_X_Value = GameStatistics.Reach_X5_Speed_X_Times;
				break;
			case PlayerData.UnlockType.Reach_X7_Speed_X_Times:
				current_X_Value = GameStatistics.Reach_X7_Speed_X_Times;
				break;
			case PlayerData.UnlockType.Earn_Money_X_Times:
				current_X_Value = GameStatistics.Earn_Money_X_Times;
				break;
			case PlayerData.UnlockType.Unlock_with_X_consecutive_days:
					// While the status is locked or unlocked-from-selection, progress is the saved
					// day streak; afterwards progress is reported as the threshold itself, so the
					// tile counts as met.
					current_X_Value = PlayerPresfManager.playersStatsValue[number] <= (int) PlayerStatsEnum.PlayerStats.unlockedFromPlayerSelection ? PlayerPresfManager.Prefs_ConsecutiveDay : playersData.valueToUnlock;

				break;
			default:
				break;
			}
			// A tile unlocks when progress reaches valueToUnlock or when its status is anything
			// other than locked. For example, 7 jumps against a threshold of 5 unlocks it, and so
			// does a status saved earlier by UnlockAll.
			if(current_X_Value >= playersData.valueToUnlock || PlayerPresfManager.playersStatsValue[number] != (int) PlayerStatsEnum.PlayerStats.locked)
			{
				PlayerUnlocked(outline);
			}
			else
			{
				selectButton.gameObject.SetActive(false);
				unlockButton.gameObject.SetActive(false);
				playerBgImage.texture = levelBgTextures[0];
			}
		}
		// The tile that is already selected raises its alert when the screen loads.
		if(targetNumber == number)
		{
			ShowLockedPlayerAlert();
		}
		OnPlayerSelect ();
	}
	void CheckNewPlayer(Outline outline)
	{
		int playerUnlockedValue = PlayerPresfManager.playersStatsValue[number];
		// Statuses 0 to 2 get texture 1, played (3) gets texture 2, and locked gets texture 0.
		if(playerUnlockedValue >= (int) PlayerStatsEnum.PlayerStats.unlockedFromPlayerSelection)
		{
			if(playerUnlockedValue <=  (int) PlayerStatsEnum.PlayerStats.displayedUnlockedAlert)
			{
				playerBgImage.texture = levelBgTextures[1];
			}
			else
			{
				playerBgImage.texture = levelBgTextures[2];
			}
		}else{
			playerBgImage.texture = levelBgTextures[0];
		}

	}

	IEnumerator NewPlayerEffect(Outline outline)
	{
		int count = 0;
		while(true)
		{
			count++;
			yield return new WaitForSeconds(0.5f);
		}
	}

	public void ShowLockedPlayerAlert()
	{
		// The alert panel shows progress for a locked character and the unlocked view otherwise.
		if(PlayerPresfManager.playersStatsValue[number] == (int) PlayerStatsEnum.PlayerStats.locked)
		{
			OnUnlockButtonPressed (playersData, current_X_Value, playerSampleRef, true);
		}
		else
		{
			OnUnlockButtonPressed (playersData, current_X_Value, playerSampleRef, false);

			// Tapping the tile that is already selected only keeps its toggle on.
			if(targetNumber == number)
			{
				selectButton.isOn = true;
				return;
			}
			if (!selectButton.isOn) {
				// Setting isOn raises the toggle's onValueChanged, so SelectPlayer runs for this
				// tile before the lines below execute.
				selectButton.isOn = true;
				targetNumber = number;
				PlayerPresfManager.Prefs_Selected_Player_Num = targetNumber;

				PlayerPresfManager.playersStatsValue[targetNumber] = (int) PlayerStatsEnum.PlayerStats.playedWithNewCharcter;
				OnPlayerSelection ();
				playerBgImage.enabled = true;
				playerBgImage.texture = levelBgTextures[2];
				PlayerPresfManager.Prefs_SetPlayerStats (targetNumber, (int)PlayerStatsEnum.PlayerStats.playedWithNewCharcter);
			}
		}
	}

	public void SelectPlayer(bool res)
	{
		// A tap on the selected tile would turn its toggle off; forcing it back on keeps the
		// current selection shown.
		if(targetNumber == number)
		{
			selectButton.isOn = true;
			return;
		}
		if (selectButton.isOn) {
			targetNumber = number;
			PlayerPresfManager.Prefs_Selected_Player_Num = targetNumber;
			OnPlayerSelection ();
		}
		
	}
	void OnPlayerSelect()
	{
		// Tiles other than the selected one clear their toggle. A locked tile shows texture 0, a
		// played tile shows texture 3, and statuses 0 to 2 keep their current texture.
		if(number != targetNumber)
		{
			selectButton.isOn = false;
			if(PlayerPresfManager.playersStatsValue[number] == (int) PlayerStatsEnum.PlayerStats.locked)
			{
				playerBgImage.texture = levelBgTextures[0];
			}
			else if(PlayerPresfManager.playersStatsValue[number] > (int) PlayerStatsEnum.PlayerStats.locked)
			{	
				if(PlayerPresfManager.playersStatsValue[number] == (int) PlayerStatsEnum.PlayerStats.playedWithNewCharcter)
				{
					playerBgImage.texture = levelBgTextures[3];
				}
			}
		}else{
			playerBgImage.texture = levelBgTextures[2];
			selectButton.isOn = true;
		}
	}
	
	
	void PlayerUnlocked(Outline outline)
	{

				selectButton.gameObject.SetActive (false);
				unlockButton.gameObject.SetActive (false);
				// A consecutive-days character that reaches its streak is saved as unlocked from
				// gameplay; from then on its progress reads as the threshold (see Start).
				if (playersData._unlockType == PlayerData.UnlockType.Unlock_with_X_consecutive_days && PlayerPresfManager.playersStatsValue [number] <= (int)PlayerStatsEnum.PlayerStats.unlockedFromPlayerSelection) {
					PlayerPresfManager.Prefs_SetPlayerStats (number, (int) PlayerStatsEnum.PlayerStats.unlockedFromGamePlay);
				} 
				// Any other character leaving the locked state is saved as unlocked from selection
				// (0).
				if (PlayerPresfManager.playersStatsValue [number] == (int)PlayerStatsEnum.PlayerStats.locked) {
					PlayerPresfManager.Prefs_SetPlayerStats (number, (int) PlayerStatsEnum.PlayerStats.unlockedFromPlayerSelection);
				}
				CheckNewPlayer (outline);

	}

	void OnDestroy(){
		// The event is static and outlives this tile, so the handler is removed when the tile is
		// destroyed.
		OnPlayerSelection -= OnPlayerSelect;
	}
}
