// A level scene: the home menu and the gameplay of one level, wired as the Unity scene is. Objects are created in the
// order their Awake and Start must run (the stand-in wakes and starts them in creation order):
// the spawner (its Awake spawns the rider that SceneViewManager's Awake looks up), the player's face, SceneViewManager
// (its Start hides the gameplay canvas and the Manager before their own Start), the managers, the camera rig, the
// home and gameplay canvases, then the world. Level 6 (number % 6 == 0) adds the boss.
//
// Tap names - home: PlayButton, PlayerSelectButton, MenuButton1..4, BuySpeedButton, BuyBoostButton, BuyEarningsButton,
// MusicButton, SoundButton, RemoveAdsButton, RestoreButton, UnlockAllButton, HelpButton, CollectOfflineButton,
// DoubleOfflineButton, RejectOfflineButton; field PlayerNameField. Gameplay: PauseButton, TouchpadPlusButton,
// TouchpadMinusButton; pause: ContinueButton, HomeButton; game over: CollectAndHomeButton, DoubleAndRestartButton,
// RestartButton; level complete: CollectAndContinueButton, DoubleAndContinueButton, NextLevelButton.
// Touch tags: collectable, boost, leftBoost, rightBoost, prop, prop2, propTrigger, fallingDead, fellDown, fallingDown,
// dead, roadSpawn, Opponent, StartMovement, DieTime, OppFarCollider, OppNearCollider, OppWorryZone; Level 6: Boss,
// CamTransition (and StartMovement for the boss).
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Utility;
using B = Example.Build; // the helpers; "Build" alone names this scene's Build()

namespace Example
{
	public static class Level
	{
		public const float StartZ = -250f;         // the gameplay start (the restart start point of MovementController)
		public const float HomeZ = 3700f;          // the home-screen demo ride, on the starting roads at z 4000
		public const int Opponents = 4;
		public static readonly float[] OpponentDistances = { 300f, 380f, 460f, 540f };
		public const float BossDistance = 700f;

		public static int Distance(int number) { return number % 6 == 0 ? 3000 : 500 + 100 * number; }

		public static void Build(int number)
		{
			bool crown = number % 6 == 0;
			int distance = Distance(number);

			SelectedPlayerInitializer spawner = B.Add<SelectedPlayerInitializer>("SelectedPlayerInitializer");
			PlayerFacialExpressions face = PlayerFace();
			SceneViewManager view = B.Add<SceneViewManager>("SceneViewManager");
			view.dummyInitialPoint = B.Obj("HomeStartPoint", null, new Vector3(0f, 1f, HomeZ)).transform;
			view.bikeStartPoint = B.Obj("BikeStartPoint", null, new Vector3(0f, 5f, StartZ)).transform;

			// SceneViewManager.Manager: the gameplay managers, off on the home screen, so their Start runs when the play
			// starts: LevelManager's "01"/"02" labels after switchToGameplay's, CheckPositionManager's name after Play saved it.
			GameObject manager = B.Obj("Manager");
			view.Manager = manager;
			B.Add<GameManager>("GameManager", manager.transform).levelDistance = distance;
			B.Add<LevelManager>("LevelManager", manager.transform);
			CheckPositionManager positions = B.Add<CheckPositionManager>("CheckPositionManager", manager.transform);
			B.Add<ScoreManager>("ScoreManager");
			UIManager ui = B.Add<UIManager>("UIManager");
			FirstScreenManager home = B.Add<FirstScreenManager>("FirstScreenManager");
			OppFacialExprScript oppFaces = B.Add<OppFacialExprScript>("OpponentFaces");
			oppFaces.gameObject.AddComponent<OpponentsNameScript>();
			oppFaces.oppFacialMats = new Material[8];
			for (int i = 0; i < 8; i++) oppFaces.oppFacialMats[i] = B.Material("OppFace" + i);
			oppFaces.oppFacialUIs = B.Sprites("OppFaceUI", 8);
			oppFaces.worriedExprMat = B.Material("OppWorried");

			Camera camera = CameraRig();
			face.Player = camera.transform.parent;

			HomeCanvas(home, ui, spawner);
			GameplayCanvas(ui, spawner, crown, out GameObject damageBar, out Image damageFill);

			// The world: the track root with the ground, the starting roads the home ride loops on, and the pickups.
			Transform road = B.Obj("Road").transform;
			// The road's ground, under the home ride too, top at y 0 (Track's road sets lie on it); a fall trigger collapses it.
			GameObject ground = B.Obj("Ground", road, new Vector3(0f, -0.5f, 0f));
			ground.tag = "ground";
			ground.AddComponent<BoxCollider>().size = new Vector3(30f, 1f, 2000000f);
			spawner.tempRoad = ground.transform;
			spawner.startingRoads = new[] { StartingRoad(1), StartingRoad(2) };
			spawner.mainCamera = camera.transform;
			spawner.winEffectPrefab = B.Obj("WinEffect").transform;
			spawner.playerPrefabs = Rider.Prefabs();
			B.Add<GroundContact>("GroundContact");

			positions.opponents = new Transform[Opponents];
			for (int i = 0; i < Opponents; i++)
				positions.opponents[i] = Opponent(i + 1, new Vector3(i % 2 == 0 ? -4f + i : 4f - i, 0.5f, StartZ + OpponentDistances[i]), i % 2 == 0);
			Pickups(distance);
			if (crown) Boss(damageBar, damageFill);

			Track.Build(road, number);
		}

		// PlayerFacialExpressions sets its instance in Start, and FirstScreenManager and CheckPositionManager read it in
		// theirs, so it is a scene object started before them rather than a part of the spawned rider; its Player is the
		// follow rig, which keeps to the rider's x.
		static PlayerFacialExpressions PlayerFace()
		{
			PlayerFacialExpressions face = B.Add<PlayerFacialExpressions>("PlayerFace");
			Transform t = face.transform;
			face.collisionLook_expressionObj = new[] { B.Obj("RestingLook", t), B.Obj("HappyLook", t), B.Obj("AngryLook", t) };
			face.missedLook_expressionObj = new[] { B.Obj("SadLook", t), B.Obj("ShockedLook", t) };
			face.playerFacialUIs = B.Sprites("PlayerFaceUI", 3);
			face.playerDeadFacialExp = B.Obj("DeadLook", t);
			face.playerPosText = B.Add<TextMesh>("PlayerPosText", t);
			face.playerNameText = B.Add<TextMesh>("PlayerNameText", t);
			return face;
		}

		// The follow rig (CustomSmoothFollow, CamController, SmoothFollow) holds the Main Camera, as GameManager and
		// MovementController take the camera's parent; the blast and the multiplier effects are children of the camera.
		static Camera CameraRig()
		{
			GameObject rig = B.Obj("CameraRig", null, new Vector3(0f, 8f, HomeZ - 25f));
			CustomSmoothFollow follow = rig.AddComponent<CustomSmoothFollow>();
			follow.distance = 25f;
			follow.height = 8f;
			SetField(follow, "rotationDamping", 3f);
			SetField(follow, "heightDamping", 2f);
			SetField(follow, "xDamping", 2f);
			CamController controller = rig.AddComponent<CamController>();
			controller.camTransition = CamController.TransitionType.straight;
			controller.buyEffectPrefab = Host.Prefab("BuyEffect");
			rig.AddComponent<SmoothFollow>().enabled = false;

			Camera camera = B.Add<Camera>("Main Camera", rig.transform);
			camera.tag = "MainCamera";
			camera.gameObject.AddComponent<Bloom>();
			B.Obj("MultiplierBlast", camera.transform).tag = "multiplierBlast";
			MultiplierEffectsController effects = camera.gameObject.AddComponent<MultiplierEffectsController>();
			effects.effects = new GameObject[6];
			for (int i = 0; i < 6; i++) effects.effects[i] = B.Obj("MultiplierEffectX" + (i + 2), camera.transform);
			return camera;
		}

		static void HomeCanvas(FirstScreenManager home, UIManager ui, SelectedPlayerInitializer spawner)
		{
			GameObject canvas = B.Ui("HomeCanvas", null);
			canvas.AddComponent<Canvas>();
			Transform c = canvas.transform;
			ui.mainScreenCanvas = canvas;
			home.totalEarnings = B.Text("MoneyText", c);
			ui.playerNameField = B.Ui("PlayerNameField", c).AddComponent<InputField>();
			B.Button("PlayButton", c, home.onPlayClicked).gameObject.AddComponent<ButtonEffect>();

			Button select = B.Button("PlayerSelectButton", c, home.playerSelectClicked);
			Image badge = B.Image("NewPlayersBadge", select.transform);
			select.gameObject.AddComponent<DisplayPlayerNumber>().text_displayNewCharacter = B.Text("NewPlayersCount", badge.transform);

			// The four menu tabs, each a button holding its screen (FirstScreenManager sets the tab's sprite through the
			// screen's parent): top speed, boost power, earnings, settings.
			UnityAction[] tabs = { home.firstMenuButton, home.secondMenuButton, home.thirdMenuButton, home.fourthMenuButton };
			home.menuScreens = new Image[4];
			for (int i = 0; i < 4; i++) home.menuScreens[i] = B.Image("MenuScreen" + (i + 1), B.Button("MenuButton" + (i + 1), c, tabs[i]).transform);
			home.activeMenuButtons = B.Sprites("MenuButtonActive", 4);
			home.inActiveMenuButtons = B.Sprites("MenuButtonInactive", 4);
			Transform speed = home.menuScreens[0].transform, boost = home.menuScreens[1].transform, earn = home.menuScreens[2].transform;
			home.topSpeedLevel = B.Text("TopSpeedLevel", speed);
			home.topSpeedValue = B.Text("TopSpeedValue", speed);
			home.SpeedCost = B.Text("TopSpeedCost", speed);
			home.buySpeedButton = B.Button("BuySpeedButton", speed, home.buySpeed).gameObject;
			home.boostPowerLevel = B.Text("BoostPowerLevel", boost);
			home.boostPowerValue = B.Text("BoostPowerValue", boost);
			home.boostCost = B.Text("BoostPowerCost", boost);
			home.buyBoostButton = B.Button("BuyBoostButton", boost, home.buyBoost).gameObject;
			home.earningIncrementLevel = B.Text("EarningsLevel", earn);
			home.earningIncrementValue = B.Text("EarningsValue", earn);
			home.incrementCost = B.Text("EarningsCost", earn);
			home.buyEarningIncrementButton = B.Button("BuyEarningsButton", earn, home.buyEarningIncrement).gameObject;

			Transform settings = home.menuScreens[3].transform;
			B.Button("MusicButton", settings, home.musicSwitchClicked);
			B.Button("SoundButton", settings, home.soundSwitchClicked);
			Button removeAds = B.Button("RemoveAdsButton", settings, home.removeAdsClicked);
			removeAds.onClick.AddListener(removeAds.gameObject.AddComponent<RemoveAds>().RemoveAd);
			Button restore = B.Button("RestoreButton", settings, home.restoreInAppsClicked);
			restore.onClick.AddListener(restore.gameObject.AddComponent<Restore>().ResoreInApp);
			Button unlock = B.Button("UnlockAllButton", settings, null);
			unlock.onClick.AddListener(unlock.gameObject.AddComponent<UnlockPlayers>().UnlockPlayerRequest);
			B.Button("HelpButton", settings, home.helpClicked);

			// The slider with the hand that follows the demo ride, shown 3 s after the menu opens.
			home.slider = B.Ui("HelpSlider", c);
			spawner.helpHand = B.Image("HelpHand", home.slider.transform).transform;

			home.offlinePopUp = B.Ui("OfflinePopUp", c, false);
			RectTransform panel = B.Image("OfflinePopUpBackground", home.offlinePopUp.transform).rectTransform;
			home.offlineEarningText = B.Text("OfflineEarningText", panel);
			home.doubleOfflineEarningText = B.Text("DoubleOfflineEarningText", panel);
			OfflinePopUpButtons buttons = home.offlinePopUp.AddComponent<OfflinePopUpButtons>();
			buttons.backGround = panel;
			buttons.collectButton = B.Button("CollectOfflineButton", panel, home.collectOfflineEarnings).GetComponent<RectTransform>();
			buttons.collect2x = B.Button("DoubleOfflineButton", panel, home.collectDoubleOfflineEarnings).GetComponent<RectTransform>();
			B.Button("RejectOfflineButton", panel, home.rejectOfflineEarnings);
		}

		static void GameplayCanvas(UIManager ui, SelectedPlayerInitializer spawner, bool crown, out GameObject damageBar, out Image damageFill)
		{
			GameObject canvas = B.Ui("GameplayCanvas", null);
			canvas.AddComponent<Canvas>();
			Transform c = canvas.transform;
			ui.gamePlayCanvas = canvas;
			ui.gameplayUI = B.Ui("GameplayUI", c);
			Transform hud = ui.gameplayUI.transform;

			// TouchpadTweaking after the Touchpad: its Start (the saved sensitivity) then follows Touchpad's platform default.
			Touchpad pad = B.Image("Touchpad", hud).gameObject.AddComponent<Touchpad>();
			spawner.touchpad = pad;
			TouchpadTweaking tweak = B.Add<TouchpadTweaking>("TouchpadSettings", hud);
			tweak.touchpad = pad;
			tweak.touchpadText = B.Text("TouchpadValueText", tweak.transform);
			B.Button("TouchpadPlusButton", tweak.transform, tweak.IncreaseTouchpadValue);
			B.Button("TouchpadMinusButton", tweak.transform, tweak.DecreaseTouchpadValue);

			ui.scoreText = B.Text("ScoreText", hud);
			ui.FlyingTimeText = B.Text("MultiplierText", hud);
			ui.FlyingTimeText.gameObject.AddComponent<Outline>();
			ui.FlyingTimeText.gameObject.AddComponent<Animator>();
			ui.multiplierFillBar = B.Image("MultiplierFillBar", hud);
			ui.bonusPrefab = Host.Prefab("BonusText").AddComponent<Text>();
			B.Button("PauseButton", hud, ui.pauseGame);

			LevelBarScript bar = B.Ui("LevelBar", hud).AddComponent<LevelBarScript>();
			bar.currentLevelNum = B.Text("CurrentLevelText", bar.transform);
			bar.nexttLevelNum = B.Text("NextLevelText", bar.transform);
			bar.slider = B.Image("LevelProgressFill", bar.transform);
			bar.movingTracker = B.Image("LevelTracker", bar.transform);

			// The rank board: five rows, each an image (name bar) holding its number, position, name and face.
			RankPalletsManager rank = B.Ui("RankPallets", hud).AddComponent<RankPalletsManager>();
			ui.RankPalletsObj = rank.gameObject;
			rank.nameBar = B.Sprite("NameBar");
			rank.nameBarDead = B.Sprite("NameBarDead");
			rank.deadFacialUI = B.Sprite("DeadFaceUI");
			rank.snoLabels = new Text[5];
			rank.positionLabels = new Text[5];
			rank.nameLabels = new Text[5];
			rank.expressionLabels = new Image[5];
			for (int i = 0; i < 5; i++)
			{
				Transform row = B.Image("RankRow" + (i + 1), rank.transform).transform;
				rank.snoLabels[i] = B.Text("RankSno" + (i + 1), row, (i + 1).ToString());
				rank.positionLabels[i] = B.Text("RankPosition" + (i + 1), row);
				rank.nameLabels[i] = B.Text("RankName" + (i + 1), row);
				rank.expressionLabels[i] = B.Image("RankFace" + (i + 1), row);
			}

			// The boss damage bar (UIManager hides it, BossFight shows it) and the crown-level instruction texts.
			damageBar = B.Image("BossDamageBar", hud).gameObject;
			damageFill = B.Image("BossDamageFill", damageBar.transform);
			ui.BossDamageBarObj = damageBar;
			ui.DragonInstructionText = new[] { B.Text("DragonInstructionText1", hud), B.Text("DragonInstructionText2", hud) };
			if (crown) B.Add<BossLevelTextEffect>("BossLevelText", hud).instructionText = ui.DragonInstructionText;

			GameObject pause = B.Image("PauseScreen", c, false).gameObject;
			ui.pauseScreen = pause;
			B.Text("PausedText", pause.transform, "PAUSED");
			B.Button("ContinueButton", pause.transform, ui.continueAfterPause);
			B.Button("HomeButton", pause.transform, ui.homeButtonPressed);

			GameObject over = B.Image("GameOverScreen", c, false).gameObject;
			ui.gameOverScreen = over;
			ui.finalScore = B.Text("GameOverScore", over.transform);
			ui.finalScoreDouble = B.Text("GameOverDoubleScore", over.transform);
			ui.totalMoney = B.Text("GameOverTotalMoney", over.transform);
			ui.bestScore = B.Text("BestScoreText", over.transform);
			ui.collectButtonGC = B.Button("CollectAndHomeButton", over.transform, ui.collectMoneyAndReturn).transform;
			Transform doubleRestart = B.Button("DoubleAndRestartButton", over.transform, ui.collectDoubleAndRestart).transform;
			B.Button("RestartButton", over.transform, ui.restartButtonClicked);

			GameObject complete = B.Image("LevelCompleteScreen", c, false).gameObject;
			ui.levelCompleteScreen = complete;
			ui.lcTotalMoney = B.Text("LcTotalMoney", complete.transform);
			ui.lcEarnedMoney = B.Text("LcEarnedMoney", complete.transform);
			ui.lcEarnedMoney2 = B.Text("LcEarnedMoney2", complete.transform);
			ui.runningScore = B.Text("RunningScoreText", complete.transform);
			ui.milesText = B.Text("MilesText", complete.transform);
			ui.achievementText = B.Text("AchievementText", complete.transform);
			ui.DragonImgObj = B.Image("CrownImage", complete.transform, false).gameObject;
			ui.DragonImg = B.Sprites("Crown", 6);
			ui.collectButtonLC = B.Button("CollectAndContinueButton", complete.transform, ui.collectMoneyAndContinue).transform;
			Transform doubleContinue = B.Button("DoubleAndContinueButton", complete.transform, ui.collectDoubleAndContinue).transform;
			B.Button("NextLevelButton", complete.transform, ui.nextLevelButtonClicked);
			ui.videoButtons = new[] { doubleRestart, doubleContinue };
		}

		// A piece of the home ride's road, looped by SartingRoadsLooper: "cube (1)" is hidden when gameplay starts and
		// RoadSpawn is the trigger that moves the passed piece to the front. The Ground carries the rider; these are decor.
		static Transform StartingRoad(int n)
		{
			GameObject piece = B.Obj("StartingRoad" + n);
			B.Obj("cube (1)", piece.transform);
			Trigger("RoadSpawn", "roadSpawn", piece.transform, new Vector3(0f, 0.5f, 300f));
			return piece.transform;
		}

		// An opponent; its children by index as the scripts reach them: 3 the body (RollOn, MissedOppDashEffect and
		// MovementIfTriggered use GetChild(3)), 5 the trigger MissedOppDashEffect makes solid (GetChild(5)).
		static Transform Opponent(int n, Vector3 position, bool left)
		{
			GameObject opp = B.Obj("Opponent" + n, null, position);
			Transform t = opp.transform;
			OpponentMovement move = opp.AddComponent<OpponentMovement>();
			move.GoLeft = left;
			move.GoRight = !left;
			opp.AddComponent<MissedOppDashEffect>();
			B.Add<TextMesh>("OppName", t).tag = "OppName";
			B.Add<TextMesh>("OppPositionNo", t).tag = "OppPositionNo";
			GameObject face = B.Obj("OppFacialExpr", t);
			face.tag = "OppFacialExpr";
			B.Renderer<MeshRenderer>(face, "OppFace");

			GameObject body = Trigger("OppBody", "Opponent", t, Vector3.zero);
			body.AddComponent<RollOn>().sparkParticle = B.Obj("Spark", body.transform).transform;
			body.AddComponent<LattuFlickeringEffect>().enabled = false; // switched on when the opponent starts moving
			body.AddComponent<OppMoveDownLerp>();

			Trigger("OppStartMovement", "StartMovement", t, new Vector3(0f, 0f, -60f)).AddComponent<MovementIfTriggered>().oppMovScript = move;
			Trigger("OppDieTime", "DieTime", t, new Vector3(0f, 0f, 5f)).AddComponent<MovementIfTriggered>().oppMovScript = move;
			TimeScaleTriggerScript slow = Trigger("OppFarCollider", "OppFarCollider", t, new Vector3(0f, 0f, -80f)).AddComponent<TimeScaleTriggerScript>();
			slow.oppMovScript = move;
			Trigger("OppNearCollider", "OppNearCollider", t, new Vector3(0f, 0f, -20f)).AddComponent<OppHorizontalMovement>().oppMovScript = move;
			Trigger("OppWorryZone", "OppWorryZone", t, new Vector3(0f, 0f, -30f)).AddComponent<TriggerScript>();
			slow.HitBadge = B.Obj("HitBadge", t, new Vector3(0f, 4f, 0f)).transform;
			return t;
		}

		// Pickups and the things MovementController reacts to by tag, along the road from the start.
		static void Pickups(int distance)
		{
			// A pickup needs a parent tagged "collectable" (MovementController reads other.transform.parent.tag, and takes
			// one pickup per parent name). Device.Touch takes the nearest object of a tag, so each ring's holder sits far
			// below the road: the touch always lands on a ring, never on a holder.
			Transform rings = B.Obj("Collectables").transform;
			for (int k = 1; 50 * k < distance; k++)
			{
				GameObject holder = B.Obj("Collectable" + k, rings, new Vector3(k % 3 * 4f - 4f, -1000f, StartZ + 50f * k));
				holder.tag = "collectable";
				GameObject ring = B.Obj("Ring", holder.transform, new Vector3(0f, 1001.5f, 0f));
				ring.tag = "collectable";
				ring.AddComponent<SphereCollider>().isTrigger = true;
			}

			Transform things = B.Obj("RoadThings").transform;
			Solid("BoostPad", "boost", things, new Vector3(0f, 0.5f, StartZ + 320f));
			Trigger("LeftBoost", "leftBoost", things, new Vector3(-10f, 0.5f, StartZ + 120f));
			Trigger("RightBoost", "rightBoost", things, new Vector3(10f, 0.5f, StartZ + 220f));

			// Props scatter when entered: their children get rigidbodies (prop light, prop2 heavy); PropTrigger pushes the
			// rigidbodies placed before it in its group.
			Transform crates = Trigger("Crates", "prop", things, new Vector3(6f, 0.5f, StartZ + 180f)).transform;
			for (int i = 1; i <= 3; i++) B.Obj("Crate" + i, crates, new Vector3(i - 2f, 0.5f, 0f));
			Transform rocks = Trigger("Rocks", "prop2", things, new Vector3(-6f, 0.5f, StartZ + 280f)).transform;
			for (int i = 1; i <= 2; i++) B.Obj("Rock" + i, rocks, new Vector3(i * 2f - 3f, 0.5f, 0f));
			Transform barrels = B.Obj("Barrels", things, new Vector3(-8f, 0.5f, StartZ + 380f)).transform;
			for (int i = 1; i <= 2; i++) B.Obj("Barrel" + i, barrels, new Vector3(i * 2f - 3f, 0f, 0f)).AddComponent<Rigidbody>();
			Trigger("PropTrigger", "propTrigger", barrels, new Vector3(0f, 0f, -5f));

			// Deadly things and falls: a barrier, a rock that drops when passed, a fall trigger, a collapsing stretch.
			Solid("Barrier", "dead", things, new Vector3(8f, 1f, StartZ + 400f));
			GameObject boulder = B.Obj("Boulder", things, new Vector3(-10f, 12f, StartZ + 420f));
			Trigger("BoulderTrigger", "fallingDead", boulder.transform, new Vector3(0f, -11f, -10f));
			Trigger("FellDownTrigger", "fellDown", things, new Vector3(14f, -5f, StartZ + distance - 60f));
			Trigger("FallingDownTrigger", "fallingDown", things, new Vector3(-14f, 0.5f, StartZ + distance - 40f));
		}

		// The crown level's boss: Boss (tagged LattuBoss, which MovementController finds) moves and shows the hits; its
		// body (tagged Boss) takes the rams; the start trigger sets it moving and CamTransition swings the camera to it.
		static void Boss(GameObject damageBar, Image damageFill)
		{
			Transform arena = B.Obj("BossArena", null, new Vector3(0f, 0f, StartZ + BossDistance)).transform;
			GameObject boss = B.Obj("Boss", arena, new Vector3(0f, 0.5f, 0f));
			boss.tag = "LattuBoss";
			BossMovement move = boss.AddComponent<BossMovement>();
			BossHitEffect hit = boss.AddComponent<BossHitEffect>();
			hit.boss = boss.transform;
			hit.bossFacialGameObject = B.Obj("BossFace", boss.transform, new Vector3(0f, 2f, 1f)).transform;
			hit.resetFacialPos = hit.bossFacialGameObject.localPosition;
			hit.bossCrownGameObject = B.Obj("BossCrown", boss.transform, new Vector3(0f, 4f, 0f)).transform;
			hit.resetCrownPos = hit.bossCrownGameObject.localPosition;
			boss.AddComponent<MissedBossDashEffect>();
			LattuFlickeringEffect flicker = boss.AddComponent<LattuFlickeringEffect>();
			flicker.isOpponent = false;
			flicker.isBoss = true;

			BossFight fight = Trigger("BossBody", "Boss", boss.transform, Vector3.zero).AddComponent<BossFight>();
			fight.damageSlider = damageBar;
			fight.damageSliderImg = damageFill;
			fight.bossMovScript = move;
			fight.bossHitMultiplier = 2;
			fight.finishSign = B.Obj("FinishSign", arena).transform;

			Trigger("BossStartTrigger", "StartMovement", arena, new Vector3(0f, 0.5f, -150f)).AddComponent<BossTrigger>().bossMovScript = move;
			Trigger("CamTransition", "CamTransition", arena, new Vector3(0f, 0.5f, -100f)); // a child: MovementController reads its parent's tag
		}

		static GameObject Trigger(string name, string tag, Transform parent, Vector3 localPosition)
		{
			GameObject go = Solid(name, tag, parent, localPosition);
			go.GetComponent<BoxCollider>().isTrigger = true;
			return go;
		}

		static GameObject Solid(string name, string tag, Transform parent, Vector3 localPosition)
		{
			GameObject go = B.Obj(name, parent, localPosition);
			go.tag = tag;
			go.AddComponent<BoxCollider>();
			return go;
		}

		// A serialized private field, set as the Inspector sets it.
		static void SetField(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}
	}
}
