/*
 * Drives the game through its Game, Host and Device helpers to check the character selection
 * screen, goal-based unlocks, the unlock banners and alerts, the consecutive-day count and the
 * reward pop-up. Each test seeds PlayerPrefs and static statistics inside the Game.Start callback,
 * then taps named objects, waits a set number of seconds and asserts on scene names, texts,
 * textures and saved player status. Dispose resets three static fields after every test, so values
 * one test leaves behind do not carry into the next.
 */
using System;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>Jobs 16 (player selection) and 17 (unlock notifications and days). Characters: 1 Rookie, 2 Hopper (jump 5),
	/// 3 Loyal (2 consecutive days), 4 Crasher (die 10), 5 Racer (5 levels), 6 Brawler (hit opponents 20).</summary>
	public class SelectionTests : IDisposable
	{
		/// <summary>
		/// Whole days since DateTime's zero date, taken from the local date, so consecutive
		/// calendar days differ by exactly 1; the day tests subtract daysAgo from it to fake an
		/// earlier last play.
		/// </summary>
		static int Today { get { return (int)(DateTime.Now.Date.Ticks / TimeSpan.TicksPerDay); } }
		/// <summary>
		/// A missing key reads as -1. In these tests -1 means locked, 1 unlocked but not yet
		/// announced, 2 announced by the alert and 3 chosen; the selection screen writes 0 when it
		/// unlocks a slot itself.
		/// </summary>
		static int Status(int n) { return PlayerPrefs.GetInt("PlayerStats_" + n, -1); }
		/// <summary>
		/// Slots are numbered from 1, matching the character numbers in the class summary.
		/// </summary>
		static PlayerSelection Slot(int n) { return Game.Find<PlayerSelection>("Player_" + n); }
		static string Picture(string name) { return Game.Find<RawImage>(name).texture.name; }

		// LaunchNotification counts scene loads in a static that every Game.Start raises; the reward alert reads it.
		static void SetLoadCount(int n)
		{
			// The field is static, so the target is null; if it were renamed, GetField would
			// return null and SetValue would throw.
			typeof(LaunchNotification).GetField("countMainScreenEntry", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, n);
		}

		// The day already counted today, so no day banner comes in the way, plus the test's own prefs.
		static void Start(Action prefs = null)
		{
			// The caller's prefs run after lastPlayedDay is written, so a test can still override
			// it.
			Game.Start(_ => { PlayerPrefs.SetInt("lastPlayedDay", Today); prefs?.Invoke(); });
		}

		// The home screen's player button; the slots start on the frame after the load.
		static void OpenSelection()
		{
			Game.Tap("PlayerSelectButton");
			Host.Step();
		}

		/// <summary>
		/// xUnit builds a new instance for each test and calls Dispose after it, which is the only
		/// point where these statics are put back.
		/// </summary>
		public void Dispose()
		{
			SetLoadCount(0);
			PlayerSelectionData.targetNumber = 0;
			NotificationHandler.stopCheckingNotification = false;
		}

		[Fact]
		public void PlayerSelectionShowsLocksSelectsAndTheChosenCharacterRidesTheNextLevel()
		{
			// Hopper is seeded at 0 and Crasher at 2; both count as new because neither has
			// reached 3.
			Start(() => { PlayerPrefs.SetInt("PlayerStats_2", 0); PlayerPrefs.SetInt("PlayerStats_4", 2); });
			OpenSelection();
			Assert.Equal("PlayerSelection", Game.Scene);
			for (int n = 1; n <= FirstScene.CharacterCount; n++)
				Assert.Equal(FirstScene.CharacterNames[n - 1], Slot(n).playersData.playerName);
			// The true argument lets Find see inactive objects too, so null proves that no slot
			// exists beyond the last character.
			Assert.Null(Host.Find("Player_" + (FirstScene.CharacterCount + 1), true));
			Assert.Equal("SlotSelected", Slot(1).playerBgImage.texture.name);
			Assert.Equal("SlotLocked", Slot(3).playerBgImage.texture.name);
			Assert.Equal("2", Game.Text("NewPlayersCount")); // Hopper and Crasher: unlocked, not played
			Assert.NotNull(Game.Find<WobbleEffect>("NewPlayersBadge"));
			Game.Wait(0.25f);
			// After 0.25 s the wobble has grown the badge past 1.2 times its size.
			Assert.True(Game.Find<Image>("NewPlayersBadge").transform.localScale.x > 1.2f);

			Game.Tap("Player_3");
			Assert.Equal("Loyal", Game.Text("PopUpName"));
			Assert.Equal("1/2", Game.Text("PopUpStats"));
			// One day of the two needed gives 1/2, so the bar's x scale is 0.5.
			Assert.Equal(0.5f, Game.Find<RectTransform>("ProgressBar").localScale.x, 3);
			Assert.Equal("Play 2 consecutive days", Game.Text("PopUpMission"));
			// Viewing a locked slot leaves its status unset.
			Assert.Equal(-1, Status(3));

			Game.Tap("ClosePopUpButton");
			Game.Tap("Player_2");
			Assert.Equal("Player Unlocked", Game.Text("PopUpDescription"));
			Assert.Equal(2, PlayerPrefs.GetInt("selectedPlayer"));
			Assert.Equal(3, Status(2));
			// Only Hopper's toggle is on, so choosing a slot turns off every other one.
			for (int n = 1; n <= FirstScene.CharacterCount; n++) Assert.Equal(n == 2, Slot(n).selectButton.isOn);

			Game.Tap("BackButton");
			Assert.Equal("FirstScene", Game.Scene);
			Game.Wait(0.1f);
			// Leaving selection passes through FirstScene, which moves on to Level1 within 0.1 s.
			Assert.Equal("Level1", Game.Scene);
			Assert.True(Game.Active("PlayButton"));
			Assert.Equal("Hopper(Clone)", Device.Player().name);
			Assert.Equal("1", Game.Text("NewPlayersCount")); // Crasher still new
			Game.NoExceptions();
		}

		[Fact]
		public void ReachedGoalsSlideBannersInAndOutThenQueueUnlockPopUpsAndUseEquips()
		{
			Start();
			GameStatistics.Jump_X_times = 5;
			GameStatistics.Die_X_Times = 10;
			// Timeline: banner shown above the screen at 1 s, resting at y 0 by 2.1 s, hidden by
			// 4.1 s, and the second goal's banner at 6.1 s.
			Game.Wait(1f);
			RectTransform banner = Game.Find<RectTransform>("NotificationBanner");
			Assert.True(banner.gameObject.activeSelf);
			Assert.Equal("You jumped 5 times", Game.Text("NotificationText"));
			Assert.True(banner.localPosition.y > Screen.height);
			Assert.Equal(1, Status(2));
			// Crasher's goal is met too, but it is not unlocked until Hopper's banner has
			// finished.
			Assert.Equal(-1, Status(4)); // one unlock at a time
			Game.Wait(1.1f);
			Assert.Equal(0f, banner.localPosition.y, 3);
			Game.Wait(2f);
			Assert.False(banner.gameObject.activeSelf);
			Game.Wait(2f);
			Assert.Equal("You died 10 times", Game.Text("NotificationText"));
			Assert.Equal(1, Status(4));

			Game.Tap("PlayerSelectButton");
			Assert.True(Game.Active("UnlockAlert"));
			Assert.Equal("Hopper", Game.Text("UnlockAlertName"));
			Assert.Equal("You jumped 5 times", Game.Text("UnlockAlertText"));
			// The model shown in the alert must be on the Notification layer so that its camera
			// draws it.
			Assert.Equal(LayerMask.NameToLayer("Notification"), Host.Find("UnlockAlertPanel", true).transform.Find("Hopper(Clone)").GetChild(0).gameObject.layer); // drawn by the notification camera
			Assert.Equal(2, Status(2));
			Game.Tap("CloseUnlockAlertButton");
			// The next queued alert appears after a 0.3 s gap.
			Game.Wait(0.3f);
			Assert.Equal("Crasher", Game.Text("UnlockAlertName"));
			Game.Tap("UseCharacterButton");
			Assert.False(Game.Active("UnlockAlert"));
			Assert.Equal(4, PlayerPrefs.GetInt("selectedPlayer"));
			Assert.Equal(3, Status(4));
			Assert.Equal("Crasher", Picture("SelectedPlayerImage"));
			Game.NoExceptions();
		}

		[Fact]
		public void SlotsUnlockFromTheStatisticTheDaysOrASavedStatusAndTheFirstAlways()
		{
			Game.Start(_ =>
			{
				PlayerPrefs.SetInt("lastPlayedDay", Today);
				PlayerPrefs.SetInt("consecutiveDay", 2);            // Loyal's goal
				PlayerPrefs.SetInt("PlayerStats_1", -1);            // Rookie: unlocked whatever is saved
				GameStatistics.Jump_X_times = 5;                    // Hopper's goal
				// Crasher has no deaths recorded, so only the saved status keeps it unlocked.
				PlayerPrefs.SetInt("PlayerStats_4", 3);             // Crasher: saved played, 0 deaths
				// Racer needs 5 levels, so 4 leaves it locked; Brawler has nothing seeded and
				// stays locked.
				GameStatistics.Five_Levels_Passed = 4;              // Racer: one short
			});
			OpenSelection();
			bool[] unlocked = { true, true, true, true, false, false };
			for (int n = 1; n <= 6; n++)
			{
				Assert.Equal(unlocked[n - 1], Slot(n).playerBgImage.texture.name != "SlotLocked");
				// The same unlocks appear in the in-memory stats table, where any value of 0 or
				// more means unlocked.
				Assert.Equal(unlocked[n - 1], PlayerPresfManager.playersStatsValue[n] >= 0);
			}
			Assert.Equal(0, Status(2)); // unlocked from the selection screen
			Game.NoExceptions();
		}

		[Theory]
		[InlineData(null, 0, 1, "1st Consecutive Day...", false)] // first launch
		[InlineData(0, 3, 3, "", true)]                          // same day: no change, no banner
		[InlineData(1, 1, 2, "2nd Consecutive Day...", true)]    // next day: one more
		[InlineData(1, 2, 3, "3rd Consecutive Day...", true)]
		[InlineData(1, 3, 4, "4th Consecutive Day...", true)]
		[InlineData(1, 10, 11, "11th Consecutive Day...", true)]
		[InlineData(3, 5, 1, "1st Consecutive Day...", true)]    // a gap: back to 1 (the streak of 5 had met Loyal's goal)
		[InlineData(-1, 1, 1, "1st Consecutive Day...", false)]  // clock set back: back to 1
		public void DaysAreCountedAnnouncedAndUnlockTheDayCharacter(int? daysAgo, int saved, int days, string banner, bool loyal)
		{
			Game.Start(_ =>
			{
				// With no daysAgo the key is never written, which stands for a first launch.
				if (daysAgo.HasValue) PlayerPrefs.SetInt("lastPlayedDay", Today - daysAgo.Value);
				PlayerPrefs.SetInt("consecutiveDay", saved);
			});
			Assert.Equal(days, PlayerPrefs.GetInt("consecutiveDay"));
			Assert.Equal(banner != "", Game.Active("NotificationBanner"));
			Assert.Equal(banner, Game.Text("NotificationText"));
			// Loyal unlocks once the count reaches 2. The gap case still unlocks it because the
			// saved streak of 5 was already enough before the reset to 1.
			Assert.Equal(loyal, Status(3) > 0);
			if (loyal) Assert.Equal("Loyal", Game.Text("UnlockAlertName"));
			Game.NoExceptions();
		}

		[Fact]
		public void RewardAlertComesAfterTwoLoadsWithNothingQueuedAndClosingResetsTheCount()
		{
			SetLoadCount(0);
			// The load count starts at 0 here, so these two loads are exactly enough for the
			// reward alert.
			Start();                                  // FirstScene and Level1: two loads
			Assert.True(Game.Active("DailyRewardPopUp"));
			Game.Tap("CloseRewardButton");
			Assert.False(Game.Active("DailyRewardPopUp"));
			Game.Tap("PlayerSelectButton");           // one load since closing
			Assert.False(Game.Active("DailyRewardPopUp"));

			// Status 1 queues Hopper's alert for the next visit to the home screen.
			PlayerPresfManager.Prefs_SetPlayerStats(2, 1); // Hopper unlocked, not yet announced
			Game.Tap("BackButton");
			Game.Wait(0.1f);                          // FirstScene and Level1: three loads, but a pop-up is queued
			Assert.Equal("Hopper", Game.Text("UnlockAlertName"));
			Assert.False(Game.Active("DailyRewardPopUp"));
			Game.Tap("CloseUnlockAlertButton");
			Game.Wait(0.3f);
			Game.Tap("PlayerSelectButton");
			// After the queued alert is closed, this single load is enough for the reward alert to
			// come back.
			Assert.True(Game.Active("DailyRewardPopUp"));
			Game.NoExceptions();
		}

		[Theory]
		[InlineData(PlayerData.UnlockType.Jump_X_times, 5, "Jump 5 times", "You jumped 5 times")]
		[InlineData(PlayerData.UnlockType.Die_X_Times, 1, "Die 1 time", "You died 1 time")]
		[InlineData(PlayerData.UnlockType.Five_Levels_Passed, 5, "Pass 5 levels", "You passed 5 levels")]
		[InlineData(PlayerData.UnlockType.Hit_Obstacles_X_Times, 3, "Hit obstacles 3 times", "You hit obstacles 3 times")]
		[InlineData(PlayerData.UnlockType.Hit_Opponents_X_Times, 20, "Hit opponents 20 times", "You hit opponents 20 times")]
		[InlineData(PlayerData.UnlockType.Perfect_Levels_X_Times, 1, "Complete 1 perfect level", "You completed 1 perfect level")]
		[InlineData(PlayerData.UnlockType.Reach_X3_Speed_X_Times, 2, "Reach x3 speed 2 times", "You reached x3 speed 2 times")]
		[InlineData(PlayerData.UnlockType.Reach_X5_Speed_X_Times, 2, "Reach x5 speed 2 times", "You reached x5 speed 2 times")]
		[InlineData(PlayerData.UnlockType.Reach_X7_Speed_X_Times, 2, "Reach x7 speed 2 times", "You reached x7 speed 2 times")]
		[InlineData(PlayerData.UnlockType.Earn_Money_X_Times, 4, "Earn money 4 times", "You earned money 4 times")]
		[InlineData(PlayerData.UnlockType.Unlock_with_X_consecutive_days, 2, "Play 2 consecutive days", "You played 2 consecutive days")]
		public void UnlockSentenceIsTheTaskForTheMissionAndTheAchievementOtherwise(PlayerData.UnlockType type, int goal, string task, string done)
		{
			// true gives the imperative mission wording and false the past-tense achievement. A
			// goal of 1 uses the singular, as in "1 time".
			Assert.Equal(task, UnlockDiscription.GetUnlockDis(true, type, goal));
			Assert.Equal(done, UnlockDiscription.GetUnlockDis(false, type, goal));
		}
	}
}
