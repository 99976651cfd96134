/*
 * Builds the character selection screen. Awake loads the saved statuses with
 * PlayerPresfManager.Init and copies the saved selection into the shared targetNumber. It then
 * clones one tile per character into content, each tile holding a clone of that character's
 * prefab, and sizes content from the grid's cell size and spacing. The static
 * CheckPlayingWithNewCharacter promotes the selected character from alert shown to played.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerSelectionManager : MonoBehaviour {

	public Transform content;
	public Transform item;
	public PlayerList playerPrefabs;
	public Transform spawnPoint;

	string playerName = "Player_";
	void Awake()
	{
		if(playerPrefabs == null)
		{
			playerPrefabs = PlayerList.instance;
			if(PlayerList.instance == null)
			{
				Debug.LogError("PlayerList is not assign...start from MainScreen");
			}
		}
		PlayerPresfManager.Init (playerPrefabs.players.Count);
		PlayerSelectionData.targetNumber = PlayerPresfManager.selectedPlayerNum;
		// Instantiate runs each tile's Awake at once but its Start later, so setting number and
		// playerSampleRef here happens in time for PlayerSelection.Start.
		for(int i = 0; i < playerPrefabs.players.Count; i ++)
		{
			GameObject _item = Instantiate (item.gameObject, item.position, item.rotation);
			_item.name = playerName + (i + 1);
			_item.transform.SetParent (content);
			_item.GetComponent<PlayerSelectionData>().number = (i + 1);
			_item.GetComponent<RectTransform>().localPosition = Vector3.zero;
			_item.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			GameObject _player = Instantiate (playerPrefabs.players[i].gameObject, playerPrefabs.players[i].transform.position, playerPrefabs.players[i].transform.rotation);
			_player.transform.SetParent(_item.transform);
			_item.GetComponent<PlayerSelectionData>().playerSampleRef = _player.gameObject;

		}
		GridLayoutGroup contentRef = content.GetComponent<GridLayoutGroup>();
		float h = contentRef.cellSize.y + contentRef.spacing.y;
		float w = contentRef.cellSize.x + contentRef.spacing.x;
		// The width is one cell step per pair of players plus an edge. For example, 5 players with
		// 200-wide cells and 20 spacing give 220 × 2 + (200 + 50) = 690, and 4 players give 220 ×
		// 2 + 50 = 490.
		float edgeY = playerPrefabs.players.Count % 2 == 0 ? 50 : contentRef.cellSize.y + 10;
		float edgeX = playerPrefabs.players.Count % 2 == 0 ? 50 : contentRef.cellSize.x + 50;
		content.GetComponent<RectTransform> ().sizeDelta = new Vector2 (w * (int)(playerPrefabs.players.Count / 2.0f) + edgeX, edgeY + 150);
	}
	
	public void GoToMainMenu()
	{
		SceneManager.LoadScene ("MainScreen");
	}

	public static void CheckPlayingWithNewCharacter()
	{
		// The cache is null until Init has run, so nothing happens before then.
		if(PlayerPresfManager.playersStatsValue != null){
			if(PlayerPresfManager.playersStatsValue[PlayerSelectionData.targetNumber] == (int)PlayerStatsEnum.PlayerStats.displayedUnlockedAlert)
			{
				PlayerPresfManager.Prefs_SetPlayerStats(PlayerSelectionData.targetNumber, (int)PlayerStatsEnum.PlayerStats.playedWithNewCharcter);
			}
		}
	}

	public void MainMenu()
	{
		Application.LoadLevel("FirstScene");
	}

}
