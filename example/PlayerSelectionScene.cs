// PlayerSelection: one slot per character, the unlock pop-up, the badge, the selected character, unlock-all and back.
using UnityEngine;
using UnityEngine.UI;
using B = Example.Build; // the helpers; "Build" alone names this scene's Build()

namespace Example
{
	public static class PlayerSelectionScene
	{
		// Tap names: the slots "Player_1".."Player_N" (named by PlayerSelectionManager), "ClosePopUpButton",
		// "UnlockAllButton", "BackButton".
		public static void Build()
		{
			B.Add<Camera>("Main Camera").tag = "MainCamera";
			GameObject canvas = B.Ui("Canvas", null);
			canvas.AddComponent<Canvas>();

			// The slots: PlayerSelectionManager clones the slot prefab into the grid, one per character of PlayerList
			// (its playerPrefabs left empty, so it takes PlayerList.instance from FirstScene).
			GameObject content = B.Ui("Content", canvas.transform);
			GridLayoutGroup grid = content.AddComponent<GridLayoutGroup>();
			grid.cellSize = new Vector2(300f, 300f);
			grid.spacing = new Vector2(20f, 20f);
			PlayerSelectionManager manager = B.Add<PlayerSelectionManager>("PlayerSelectionManager");
			manager.content = content.transform;
			manager.item = SlotPrefab().transform;
			manager.spawnPoint = B.Obj("SlotSpawnPoint", canvas.transform).transform;

			// The selected character: the 3D copy under SelectedPlayer, its picture, and the badge of new characters that
			// DisplaySelectedPlayer wobbles and DisplayPlayerNumber counts.
			GameObject selected = B.Ui("SelectedPlayer", canvas.transform);
			B.Ui("SelectedPlayerImage", selected.transform).AddComponent<RawImage>().gameObject.AddComponent<SelectPlayer>();
			Transform spawn = B.Obj("SelectedPlayerSpawnPoint", selected.transform).transform;
			Image badge = B.Image("NewPlayersBadge", canvas.transform);
			Text count = B.Text("NewPlayersCount", badge.transform);
			DisplaySelectedPlayer display = selected.AddComponent<DisplaySelectedPlayer>();
			display.playerList = PlayerList.instance;
			display.spawnPoint = spawn;
			display.text_displayNewCharacter = count;
			B.Add<DisplayPlayerNumber>("NewPlayersCounter", canvas.transform).text_displayNewCharacter = count; // after SelectedPlayer: its count shows

			// The unlock pop-up: child 0 is the panel that opens sideways, then the character picture.
			GameObject popUp = B.Ui("UnlockPopUp", canvas.transform, false);
			GameObject panel = B.Image("UnlockPopUpPanel", popUp.transform).gameObject;
			RawImage picture = B.Ui("PopUpCharacterImage", popUp.transform).AddComponent<RawImage>();
			PlayerUnlockHandler handler = B.Add<PlayerUnlockHandler>("PlayerUnlockHandler", canvas.transform);
			handler.unlockAlert = (RectTransform)popUp.transform;
			handler.selectedPlayerImage = picture;
			handler.disPlayPlayerRef = selected;
			handler.text_heading = B.Text("PopUpName", panel.transform);
			handler.text_discription = B.Text("PopUpDescription", panel.transform);
			handler.text_stats = B.Text("PopUpStats", panel.transform);
			GameObject bar = B.Image("ProgressBarBackground", panel.transform).gameObject;
			handler.percentageBar = B.Image("ProgressBar", bar.transform).rectTransform;
			handler.text_discription_mission = B.Text("PopUpMission", panel.transform);
			handler.text_discription_mission.gameObject.AddComponent<TextSizeAdjustor>();
			handler.text_heading.gameObject.AddComponent<UpperCaseSentence>();
			B.Button("ClosePopUpButton", panel.transform, handler.DeActiveAlert);

			UnlockPlayers unlockAll = B.Button("UnlockAllButton", canvas.transform, null).gameObject.AddComponent<UnlockPlayers>();
			unlockAll.GetComponent<Button>().onClick.AddListener(unlockAll.UnlockPlayerRequest);
			B.Button("BackButton", canvas.transform, manager.MainMenu);
		}

		// One character slot: its picture and tap target on the root (playerImage with a Button), then the background,
		// the unlock button and the select toggle. Backgrounds: 0 locked, 1 new, 2 selected, 3 played.
		static GameObject SlotPrefab()
		{
			GameObject slot = Host.Prefab("PlayerSlot");
			RawImage picture = slot.AddComponent<RawImage>();
			slot.AddComponent<Button>();
			PlayerSelection data = slot.AddComponent<PlayerSelection>();
			data.playerImage = picture;
			data.playerBgImage = B.Ui("SlotBackground", slot.transform).AddComponent<RawImage>();
			data.playerBgImage.gameObject.AddComponent<Outline>();
			data.levelBgTextures = new[] { B.Texture("SlotLocked"), B.Texture("SlotNew"), B.Texture("SlotSelected"), B.Texture("SlotPlayed") };
			data.unlockButton = B.Button("SlotUnlockButton", slot.transform, null);
			data.selectButton = B.Ui("SlotSelectToggle", slot.transform).AddComponent<Toggle>();
			return slot;
		}
	}
}
