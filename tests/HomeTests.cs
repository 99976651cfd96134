/*
 * Plays the home screen end to end through the Host. Each test either calls Game.Start with
 * PlayerPrefs seeded in memory or Launch with prefs kept in a temporary file. It then taps
 * buttons, types into fields and waits game time, and checks UI text, active objects, saved prefs
 * and the lines the game prints. Two launches on one file stand for quitting and restarting:
 * Host.Quit writes the quit time and the next launch reads it. ResetStatics puts the JCBridge and
 * GlobalValues flags back to their defaults around every test, because some tests set them
 * directly.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>Jobs 1-5, 18, 19: launch, home shop, offline earnings, player name, starting a run, sound, purchases.</summary>
	public class HomeTests : IDisposable
	{
		public HomeTests() { ResetStatics(); }
		public void Dispose() { ResetStatics(); }

		/// <summary>
		/// xUnit builds a new instance per test and disposes it afterwards, so this runs both
		/// before and after each test. Each test starts and ends with ads not removed, nothing
		/// unlocked, reward videos counted as watched, and music and sound on.
		/// </summary>
		static void ResetStatics()
		{
			JCBridge.isAdsRemovedVal = 0;
			JCBridge.UnlockedAllPlayer = false;
			JCBridge.NextRewardVideoWatched = true;
			GlobalValues.isMusic = GlobalValues.isSound = true;
		}

		// A launch as the start does it, with prefs kept in a file so a second launch continues the first.
		static void Launch(string prefsFile)
		{
			// No prefs are seeded here. Whatever the file holds from an earlier launch is what the
			// game starts with.
			Host.Reset(prefsFile);
			Scenes.Register();
			Host.Start();
			Host.Step(3);
		}

		/// <summary>
		/// A new file name on each call keeps each test's launches apart. The callers delete the
		/// file in finally.
		/// </summary>
		static string TempPrefs() { return Path.Combine(Path.GetTempPath(), "home-" + Guid.NewGuid().ToString("N") + ".prefs"); }

		// Prefs of a player who quit the given minutes ago (negative: a quit time in the future).
		static Action<int> QuitMinutesAgo(double minutes)
		{
			// The int argument is ignored. The local quit time is split into six int prefs at
			// whole seconds: 30 minutes before 10:15:20 stores hour 9, minute 45 and second 20.
			return _ =>
			{
				DateTime t = DateTime.Now.AddMinutes(-minutes);
				PlayerPrefs.SetInt("offYear", t.Year);
				PlayerPrefs.SetInt("offMonth", t.Month);
				PlayerPrefs.SetInt("offDay", t.Day);
				PlayerPrefs.SetInt("offHour", t.Hour);
				PlayerPrefs.SetInt("offMinute", t.Minute);
				PlayerPrefs.SetInt("offSecond", t.Second);
			};
		}

		/// <summary>
		/// True when exactly one object of type T is found, checking that a reload left no second
		/// copy.
		/// </summary>
		static bool Single<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType<T>().Length == 1; }

		[Fact]
		public void LaunchLoadsTheLevelOnHomeKeepsThePersistentObjectsAndSavesTheQuitTimeForTheNextRun()
		{
			string file = TempPrefs();
			try
			{
				Launch(file);
				Assert.Equal("Level1", Game.Scene);
				Assert.True(Game.Active("HomeCanvas"));
				Assert.False(Game.Active("GameplayCanvas"));
				Assert.Equal(0, OffTimeCalculator.instance.isTimeCorrect); // no quit time saved yet
				// Kept to compare after the reload, so the same objects must still be the
				// instances.
				Component[] kept = { SoundManager.instance, OffTimeCalculator.instance, LaunchNotification.instance, NotificationHandler.instance, PlayerList.instance };

				// Player selection and back: FirstScene is loaded again, its copies destroy themselves.
				Game.Tap("PlayerSelectButton");
				Game.Wait(0.1f);
				Game.Tap("BackButton");
				Game.Wait(0.2f);
				Assert.Equal("Level1", Game.Scene);
				// The reload must leave the same five instances, none destroyed, and exactly one
				// object of each type.
				Assert.Equal(kept, new Component[] { SoundManager.instance, OffTimeCalculator.instance, LaunchNotification.instance, NotificationHandler.instance, PlayerList.instance });
				Assert.All(kept, c => Assert.True(c != null));
				Assert.True(Single<SoundManager>() && Single<OffTimeCalculator>() && Single<LaunchNotification>() && Single<NotificationHandler>() && Single<PlayerList>());

				// One second is taken off because the saved time keeps only whole seconds, so it
				// can fall just below the moment of quitting.
				DateTime before = DateTime.Now.AddSeconds(-1);
				Host.Quit();
				var saved = new DateTime(PlayerPrefs.GetInt("offYear"), PlayerPrefs.GetInt("offMonth"), PlayerPrefs.GetInt("offDay"),
					PlayerPrefs.GetInt("offHour"), PlayerPrefs.GetInt("offMinute"), PlayerPrefs.GetInt("offSecond"));
				Assert.InRange(saved, before, DateTime.Now);

				Launch(file); // the next run reads the quit time the first one saved
				// Quit and relaunch come moments apart, so offlineMinutes is 0 and, being under
				// three minutes, no popup shows.
				Assert.Equal(1, OffTimeCalculator.instance.isTimeCorrect);
				Assert.Equal(0, OffTimeCalculator.instance.offlineMinutes);
				Assert.False(Game.Active("OfflinePopUp"));
				Game.NoExceptions();
			}
			finally { File.Delete(file); }
		}

		[Fact]
		public void HomeShopShowsTheTracksAndBuyingTopSpeedDebitsRaisesSavesAndShows()
		{
			Game.Start(_ => PlayerPrefs.SetInt("money", 1000));
			Assert.Equal("$1000", Game.Text("MoneyText"));
			// Level-1 figures: top speed 120 mph and the next level costs $10. Boost power and
			// earnings are only read here.
			Assert.Equal(new[] { "1", "120 mph", "$10" }, new[] { Game.Text("TopSpeedLevel"), Game.Text("TopSpeedValue"), Game.Text("TopSpeedCost") });
			Assert.Equal("6.0 Gs", Game.Text("BoostPowerValue"));
			Assert.Equal("$600/hr", Game.Text("EarningsValue"));

			// One purchase: $1000 - $10 = $990. Level 2 adds 20 mph to reach 140, and the next
			// level costs $210. The same four numbers must be saved in PlayerPrefs as well.
			string heard = Game.Heard(() => Game.Tap("BuySpeedButton"));
			Assert.Equal("$990", Game.Text("MoneyText"));
			Assert.Equal(new[] { "2", "140 mph", "$210" }, new[] { Game.Text("TopSpeedLevel"), Game.Text("TopSpeedValue"), Game.Text("TopSpeedCost") });
			Assert.Equal(new[] { 990, 2, 140, 210 }, new[] { PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("topSpeedLevel"), PlayerPrefs.GetInt("topSpeedCurrentValue"), PlayerPrefs.GetInt("topSpeedCost") });
			// Sounds show up as printed lines starting with a note sign, so the capture from
			// Game.Heard can be searched for them.
			Assert.Contains("\u266a OnCashCollect", heard);
			Assert.True(Game.Active("BuyEffect(Clone)"));

			for (int i = 1; i <= 4; i++) Game.Tap("MenuButton" + i); // the four menu-screen buttons: every screen stays shown
			for (int i = 1; i <= 4; i++) Assert.True(Game.Active("MenuScreen" + i));
			Game.NoExceptions();
		}

		[Fact]
		public void ShopButtonTurnsGreyAndRefusesTapsOnceItsTrackIsUnaffordable()
		{
			// $215 pays the $10 level and leaves $205, which is $5 short of the next $210 level.
			// So only the top-speed button greys out, and the boost button stays white and usable.
			Game.Start(_ => PlayerPrefs.SetInt("money", 215));
			Assert.True(Game.Find<Button>("BuySpeedButton").interactable);
			Game.Tap("BuySpeedButton"); // $205 left, the next top speed costs $210
			Assert.Equal(Color.gray, Game.Find<Image>("BuySpeedButton").color);
			Assert.False(Game.Find<Button>("BuySpeedButton").interactable);
			Assert.Equal(Color.white, Game.Find<Image>("BuyBoostButton").color);
			Assert.True(Game.Find<Button>("BuyBoostButton").interactable);

			// A tap on the disabled button must change neither money nor level.
			Game.Tap("BuySpeedButton");
			Assert.Equal("$205", Game.Text("MoneyText"));
			Assert.Equal("2", Game.Text("TopSpeedLevel"));
		}

		[Fact]
		public void OfflineEarningsAfterThirtyMinutesOffer300And600AndCollectCreditsOnce()
		{
			// At the $600/hr rate the shop shows, 30 minutes come to $300, and doubled to $600.
			Game.Start(QuitMinutesAgo(30));
			Assert.True(Game.Active("OfflinePopUp"));
			Assert.Equal("$300", Game.Text("OfflineEarningText"));
			Assert.Equal("$600", Game.Text("DoubleOfflineEarningText"));

			// Kept so its onClick can be fired again after the popup has closed. Game.Tap would
			// fail there, since it asserts the object is active.
			Button collect = Game.Find<Button>("CollectOfflineButton");
			Game.Tap("CollectOfflineButton");
			collect.onClick.Invoke(); // a second tap
			Host.Step();
			// Still one credit of $300 after the second click.
			Assert.Equal("$300", Game.Text("MoneyText"));
			Assert.Equal(300, PlayerPrefs.GetInt("money"));
			Assert.False(Game.Active("OfflinePopUp"));
			Game.NoExceptions();
		}

		[Fact]
		public void OfflineRejectCreditsNothingAndDoublePaysTwiceOnlyForAWatchedVideo()
		{
			Game.Start(QuitMinutesAgo(30));
			Game.Tap("RejectOfflineButton");
			Assert.False(Game.Active("OfflinePopUp"));
			// Rejecting closes the popup and leaves money at 0.
			Assert.Equal(0, PlayerPrefs.GetInt("money"));

			// Each Game.Start here seeds only the quit time. The money checks therefore count from
			// 0 each time.
			Game.Start(QuitMinutesAgo(30));
			Assert.Contains("Ad: reward video watched", Game.Heard(() => Game.Tap("DoubleOfflineButton")));
			Game.Wait(0.1f);
			Assert.Equal(600, PlayerPrefs.GetInt("money"));
			Assert.Equal("$600", Game.Text("MoneyText"));
			Assert.False(Game.Active("OfflinePopUp"));

			// An unwatched video still closes the popup but pays nothing.
			JCBridge.NextRewardVideoWatched = false;
			Game.Start(QuitMinutesAgo(30));
			Game.Tap("DoubleOfflineButton");
			Assert.False(Game.Active("OfflinePopUp"));
			Assert.Equal(0, PlayerPrefs.GetInt("money"));
			Game.NoExceptions();
		}

		[Theory]
		[InlineData(-10.0)]
		[InlineData(2.5)]
		public void OfflineNoPopUpForAQuitTimeInTheFutureOrUnderThreeMinutes(double minutesAgo)
		{
			// -10 puts the quit time ten minutes after now, and 2.5 is under three minutes. Both
			// must show no popup and leave $0.
			Game.Start(QuitMinutesAgo(minutesAgo));
			Assert.False(Game.Active("OfflinePopUp"));
			Assert.Equal("$0", Game.Text("MoneyText"));
		}

		[Fact]
		public void PlayerNameIsSavedOnPlayCutToEightOnTheRankBoardAndPutBackOnTheNextLaunch()
		{
			string file = TempPrefs();
			try
			{
				Launch(file);
				// An eleven-letter name is saved whole but shown as its first eight letters, on
				// the name tag and in rank row 5.
				Device.Type("PlayerNameField", "Alexandrina");
				Game.Tap("PlayButton");
				Game.Wait(0.5f);
				Assert.Equal("Alexandrina", PlayerPrefs.GetString("PlayerName"));
				Assert.Equal("Alexandr", Game.Find<TextMesh>("PlayerNameText").text);
				Assert.Equal("Alexandr", Game.Text("RankName5")); // the player starts last

				// Relaunching on the same file must refill the field from the saved PlayerName.
				Host.Quit();
				Launch(file);
				Assert.Equal("Alexandrina", Game.Find<InputField>("PlayerNameField").text);
				Game.NoExceptions();
			}
			finally { File.Delete(file); }
		}

		[Fact]
		public void EmptyNameIsSavedAsYouAndYouIsNotPutBackInTheField()
		{
			// A saved name fills the field at launch. Clearing the field and playing saves the
			// default You.
			Game.Start(_ => PlayerPrefs.SetString("PlayerName", "Ada"));
			Assert.Equal("Ada", Game.Find<InputField>("PlayerNameField").text);
			Device.Type("PlayerNameField", "");
			Game.Tap("PlayButton");
			Game.Wait(0.5f);
			Assert.Equal("You", PlayerPrefs.GetString("PlayerName"));
			Assert.Equal("You", Game.Text("RankName5"));

			// A saved You counts as no name, so the field stays empty.
			Game.Start(_ => PlayerPrefs.SetString("PlayerName", "You"));
			Assert.Equal("", Game.Find<InputField>("PlayerNameField").text);
		}

		[Fact]
		public void PlayTurnsHomeIntoGameplayAndRestartGoesStraightIntoGameplay()
		{
			Game.Start();
			Vector3 home = Host.Find("HomeStartPoint", true).transform.position;
			// The frame after the tap is captured too, so the music line is heard.
			string heard = Game.Heard(() => { Game.Tap("PlayButton"); Host.Step(); });
			Assert.Equal(home, Host.Find("HomeStartPoint", true).transform.position); // kept for the way back home
			Assert.False(Game.Active("HomeCanvas"));
			Assert.True(Game.Active("GameplayCanvas"));
			Assert.True(GlobalValues.gameStarted);
			// Levels 1 and 2 show as two digits with a leading zero.
			Assert.Equal("01", Game.Text("CurrentLevelText"));
			Assert.Equal("02", Game.Text("NextLevelText"));
			Assert.Contains("\u266a BgMusic (loop)", heard);
			// The hand hint starts active with HandAnim at speed 1 and must be hidden within 2.1
			// s.
			GameObject hands = MovementController.instance.animObject;
			Assert.True(hands.activeSelf);
			Assert.Equal(1f, hands.GetComponent<Animation>()["HandAnim"].speed);
			Game.Wait(2.1f);
			Assert.False(hands.activeSelf);

			// Touching a dead object ends the run. After 6 s the restart button is tapped, and
			// play must resume on the gameplay canvas with no home screen.
			Device.Touch("dead");
			Game.Wait(6f);
			Game.Tap("RestartButton");
			Game.Wait(0.2f);
			Assert.False(Game.Active("HomeCanvas"));
			Assert.True(Game.Active("GameplayCanvas"));
			Assert.True(Game.Active("PauseButton"));
			Assert.True(GlobalValues.gameStarted);
			Game.NoExceptions();
		}

		[Theory]
		[InlineData(3, "09", "10")] // loop 1 of 6 levels: Level3 is level 9
		[InlineData(4, "10", "11")]
		public void LevelBarDropsTheLeadingZeroFromLevelTenOn(int scene, string current, string next)
		{
			// With loopCount 1 the shown level is 6 + scene: scene 3 gives 09 with its zero, while
			// 10 and 11 show as they are.
			Game.Start(_ => { PlayerPrefs.SetInt("loopCount", 1); PlayerPrefs.SetInt("currentLevel", scene); });
			Game.Tap("PlayButton");
			Host.Step();
			Assert.Equal(current, Game.Text("CurrentLevelText"));
			Assert.Equal(next, Game.Text("NextLevelText"));
		}

		[Fact]
		public void SoundsPlayByNameOnTheThreeSourcesAndTheSwitchesMuteUnmuteAndHoldAcrossScenes()
		{
			Game.Start();
			AudioSource[] sources = SoundManager.instance.GetComponents<AudioSource>(); // background, music, effects
			string heard = Game.Heard(() =>
			{
				SoundManager.PlayBgAudio("BgMusic");
				SoundManager.PlayMusic("BgMusic");
				SoundManager.PlaySfx("Jump");
				// An unknown name only prints a message, and no exception may be collected.
				SoundManager.PlaySfx("NoSuchClip");
			});
			Assert.True(sources[0].isPlaying && sources[1].isPlaying);
			Assert.Equal("BgMusic", sources[0].clip.name);
			Assert.Equal("BgMusic", sources[1].clip.name);
			Assert.Contains("\u266a Jump", heard);
			Assert.Contains("No audio found, check the name correctly NoSuchClip", heard);

			// Music and sound turned off, then FirstScene loaded again through player select and
			// back. The muted state and zero volumes must survive the reload.
			Game.Tap("MusicButton");
			Game.Tap("SoundButton");
			heard = Game.Heard(() => { Game.Tap("PlayerSelectButton"); Game.Wait(0.1f); Game.Tap("BackButton"); Game.Wait(0.2f); });
			Assert.Contains("\u266a button (muted)", heard);
			Assert.Equal(new[] { 0f, 0f, 0f }, new[] { SoundManager.BgAudioVolume, SoundManager.MusicVolume, SoundManager.SoundVolume });

			Game.Tap("MusicButton");
			Game.Tap("SoundButton");
			heard = Game.Heard(() => Game.Tap("PlayButton"));
			// The music line must end right after (loop), so a (muted) suffix would fail the
			// check.
			Assert.Contains("\u266a BgMusic (loop)" + Environment.NewLine, heard);
			Assert.Equal(new[] { 1f, 1f, 1f }, new[] { SoundManager.BgAudioVolume, SoundManager.MusicVolume, SoundManager.SoundVolume });

			// While an effect still sounds (a clip lasts 1 s), the next one takes the background source.
			SoundManager.StopBgAudio("BgMusic");
			// The wait lets earlier clips of 1 s end. The collectable's effect then takes source
			// 2, and the boost's Jump a step later finds it still sounding and must take source 0.
			Game.Wait(1f);
			heard = Game.Heard(() => { Device.Touch("collectable"); Host.Step(); Device.Touch("boost"); Host.Step(); });
			Assert.Contains("\u266a Jump", heard);
			Assert.True(sources[0].isPlaying && sources[2].isPlaying);
			// After 1.1 s both clips are over.
			Game.Wait(1.1f);
			Assert.False(sources[0].isPlaying || sources[2].isPlaying);
			// With the effects source free again, a lone boost uses it and leaves source 0 silent.
			Device.Touch("boost");
			Assert.True(sources[2].isPlaying && !sources[0].isPlaying);
			Game.NoExceptions();
		}

		[Fact]
		public void RemoveAdsRestoreAndUnlockAllReachBillingAndChangeNothingUnpaid()
		{
			Game.Start();
			// Billing only prints here. None of the taps may set the flags or hide a button.
			string heard = Game.Heard(() => { Game.Tap("RemoveAdsButton"); Game.Tap("RestoreButton"); Game.Tap("UnlockAllButton"); });
			Assert.Contains("Purchase: product 1 not bought", heard);
			Assert.Contains("Purchase: nothing restored", heard);
			Assert.Contains("Purchase: product 2 not bought", heard);
			Assert.Equal(0, JCBridge.isAdsRemovedVal);
			Assert.False(JCBridge.UnlockedAllPlayer);
			Assert.True(Game.Active("RemoveAdsButton") && Game.Active("UnlockAllButton"));
			Game.NoExceptions();
		}

		[Fact]
		public void HeldRemoveAdsAndUnlockAllHideTheirButtonsAtOnceAndWhenTheEventArrives()
		{
			// Flags set before launch must hide both buttons as soon as the home screen shows.
			JCBridge.isAdsRemovedVal = 1;
			JCBridge.UnlockedAllPlayer = true;
			Game.Start();
			Assert.False(Game.Active("RemoveAdsButton"));
			Assert.False(Game.Active("UnlockAllButton"));

			ResetStatics();
			Game.Start();
			Assert.True(Game.Active("RemoveAdsButton") && Game.Active("UnlockAllButton"));
			// Completing purchases 1 and 2 must hide the buttons at once, with no frame stepped in
			// between.
			PurchaseManager.instance.CompletePurchase(1);
			PurchaseManager.instance.CompletePurchase(2);
			Assert.False(Game.Active("RemoveAdsButton"));
			Assert.False(Game.Active("UnlockAllButton"));
			Game.NoExceptions();
		}
	}
}
