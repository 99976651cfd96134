// FirstScene: the persistent objects and the plugin stand-ins, and LevelLoaderScript that moves on to the saved level.
using UnityEngine;
using UnityEngine.UI;
using B = Example.Build; // the helpers; "Build" alone names this scene's Build()

namespace Example
{
	public static class FirstScene
	{
		/// <summary>The characters of PlayerList in order (player number = index + 1); a level has one player prefab for each.</summary>
		public static readonly string[] CharacterNames = { "Rookie", "Hopper", "Loyal", "Crasher", "Racer", "Brawler" };
		public static int CharacterCount { get { return CharacterNames.Length; } }

		// Unlock kind and goal of each character; the first is always unlocked.
		static readonly PlayerData.UnlockType[] unlockTypes =
		{
			PlayerData.UnlockType.Jump_X_times, PlayerData.UnlockType.Jump_X_times, PlayerData.UnlockType.Unlock_with_X_consecutive_days,
			PlayerData.UnlockType.Die_X_Times, PlayerData.UnlockType.Five_Levels_Passed, PlayerData.UnlockType.Hit_Opponents_X_Times
		};
		static readonly int[] goals = { 0, 5, 2, 10, 5, 20 };

		// Every clip the code plays by name: the music and the effects (GameOver1-3, LevelComplete1-2, HitOpp1-2, MissOpp1-4).
		static readonly string[] musics = { "BgMusic" };
		static readonly string[] sounds =
		{
			"button", "OnCashCollect", "Jump", "landing", "GreenRingPickup", "GameOver1", "GameOver2", "GameOver3",
			"LevelComplete1", "LevelComplete2", "HitOpp1", "HitOpp2", "MissOpp1", "MissOpp2", "MissOpp3", "MissOpp4"
		};

		public static void Build()
		{
			Camera camera = B.Add<Camera>("FirstSceneCamera");
			camera.tag = "MainCamera";
			camera.gameObject.layer = LayerMask.NameToLayer("FirstScene");

			SoundManager sound = B.Add<SoundManager>("SoundManager");
			sound.musics = Clips(musics);
			sound.sounds = Clips(sounds);

			B.Add<OffTimeCalculator>("OffTimeCalculator");
			Notification();
			B.Add<TimeManager>("TimeManager");
			DailyReward();

			B.Add<PurchaseManager>("PurchaseManager");
			B.Add<Achievement>("Achievement");
			B.Add<LocalGCManager>("LocalGCManager");
			B.Add<bl_SceneLoader>("SceneLoader");
			B.Add<LevelLoaderScript>("LevelLoader");
		}

		static AudioClip[] Clips(string[] names)
		{
			var clips = new AudioClip[names.Length];
			for (int i = 0; i < names.Length; i++) clips[i] = B.Clip(names[i]);
			return clips;
		}

		/// <summary>A character prefab as PlayerList holds it: PlayerData with a model under it.</summary>
		static PlayerData Character(int i)
		{
			GameObject prefab = Host.Prefab(CharacterNames[i]);
			PlayerData data = prefab.AddComponent<PlayerData>();
			data.playerName = CharacterNames[i];
			data._unlockType = unlockTypes[i];
			data.valueToUnlock = goals[i];
			data.characterTexture = B.Texture(CharacterNames[i]);
			B.Obj(CharacterNames[i] + "Model", prefab.transform);
			return data;
		}

		// The notification canvas (layer "Notification"), kept across loads by LaunchNotification, with the PlayerList and
		// the NotificationHandler under it: the slide-in banner and the unlock alert with its "use" and close buttons.
		static void Notification()
		{
			GameObject root = B.Ui("LaunchNotification", null);
			Canvas canvas = root.AddComponent<Canvas>();

			PlayerList list = B.Add<PlayerList>("PlayerList", root.transform);
			list.players = new System.Collections.Generic.List<PlayerData>();
			for (int i = 0; i < CharacterNames.Length; i++) list.players.Add(Character(i));
			B.Add<NotificationHandler>("NotificationHandler", root.transform);

			Image banner = B.Image("NotificationBanner", root.transform, false); // hidden until a notification
			Text bannerText = B.Text("NotificationText", banner.transform);
			Text dayText = B.Text("NotificationDayText", banner.transform);
			RawImage bannerImage = B.Ui("NotificationCharacterImage", banner.transform).AddComponent<RawImage>();
			GameObject bannerSpawn = B.Obj("NotificationSpawnPoint", banner.transform, false);

			GameObject alert = B.Ui("UnlockAlert", root.transform, false);
			GameObject panel = B.Image("UnlockAlertPanel", alert.transform).gameObject; // GetChild(0): the part that slides
			Text alertName = B.Text("UnlockAlertName", panel.transform);
			Text alertText = B.Text("UnlockAlertText", panel.transform);
			RawImage alertImage = B.Ui("UnlockAlertCharacterImage", panel.transform).AddComponent<RawImage>();
			GameObject alertSpawn = B.Obj("UnlockSpawnPoint", panel.transform, false);

			LaunchNotification launch = root.AddComponent<LaunchNotification>();
			launch.canvas = canvas;
			launch.playerlist = list;
			launch.notificationRectTransform = banner.rectTransform;
			launch.notificationDisText = bannerText;
			launch.notificationDayText = dayText;
			launch.notificationRefImg = bannerImage;
			launch.notificationspawnPoint = bannerSpawn.transform;
			launch.unlockAlert = (RectTransform)alert.transform;
			launch.name_unlockAler_Text = alertName;
			launch.unlockAlertDisText = alertText;
			launch.alertRefImg = alertImage;
			launch.unlockSpawnPoint = alertSpawn.transform;
			B.Button("UseCharacterButton", panel.transform, launch.UsedPlayer);
			B.Button("CloseUnlockAlertButton", panel.transform, launch.DeactiveUnlockAlert);

			SetLayer(root.transform, LayerMask.NameToLayer("Notification"));
		}

		// The reward pop-up answering LaunchNotification's reward alert, hidden until then.
		static void DailyReward()
		{
			GameObject root = B.Ui("DailyRewardHandler", null);
			root.AddComponent<Canvas>();
			DailyRewardHandler handler = root.AddComponent<DailyRewardHandler>();
			handler.rewardPopUp = B.Image("DailyRewardPopUp", root.transform, false).gameObject;
			B.Text("DailyRewardText", handler.rewardPopUp.transform, "Daily Reward");
			B.Button("CloseRewardButton", handler.rewardPopUp.transform, handler.CloseRewardPopUp);
		}

		static void SetLayer(Transform t, int layer)
		{
			t.gameObject.layer = layer;
			foreach (Transform child in t) SetLayer(child, layer);
		}
	}
}
