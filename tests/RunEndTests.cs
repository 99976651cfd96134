/*
 * Plays the first levels through the harness to check how a run ends: completion by distance, the
 * level-complete and game-over screens with their money buttons, pause, deaths by crash or fall,
 * and moving obstacles. Play seeds PlayerPrefs and then taps Play. PickUp, Finish and Crash each
 * drive one game event and step a frame so its effects are visible before the assertions.
 * Game.Heard captures what the game logs during an action, including leaderboard, analytics, ad
 * and vibration lines, so tests count those lines to prove an event fires once. Dispose restores
 * the reward-video switch and the pause flag, static state that would otherwise carry into the
 * next test.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Jobs 10-13: level completion, the result screens, pause, obstacles and death, played in the start's levels.</summary>
	public class RunEndTests : IDisposable
	{
		/// <summary>
		/// xUnit calls Dispose after each test, so a test that sets the video to unwatched, or
		/// fails while paused, leaves no such state behind.
		/// </summary>
		public void Dispose()
		{
			JCBridge.NextRewardVideoWatched = true;
			GlobalValues.isPaused = false;
		}

		static MovementController Rider { get { return MovementController.instance; } }

		// The home screen of the level, with prefs of the test's choosing, then Play and the drop onto the road.
		static void Play(int level = 1, Action prefs = null)
		{
			Game.Start(_ => { PlayerPrefs.SetInt("currentLevel", level); prefs?.Invoke(); });
			Game.Tap("PlayButton");
			Game.Wait(1.2f);
		}

		// The player picks up the k-th ring (1 × level × multiplier points).
		static void PickUp(int k)
		{
			// The first child of Collectable k is the object the player touches to collect it.
			Device.Touch(Device.Player(), Host.Find("Collectable" + k, false).transform.GetChild(0).gameObject);
			Host.Step();
		}

		// The rider is past the (shortened) level distance: the game's own check completes the level.
		static void Finish() { GameManager.instance.levelDistance = 1; Host.Step(); }

		/// <summary>
		/// Fails at once if no deadly object could be touched.
		/// </summary>
		static void Crash() { Assert.True(Device.Touch("dead")); Host.Step(); }

		/// <summary>
		/// A missing key reads as 0.
		/// </summary>
		static int Pref(string key) { return PlayerPrefs.GetInt(key, 0); }

		/// <summary>
		/// Regex.Escape makes brackets such as those in "[vibrate]" match literally.
		/// </summary>
		static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

		/// <summary>
		/// Music counts as on while any AudioSource on the sound manager is playing a clip named
		/// BgMusic.
		/// </summary>
		static bool MusicOn { get { return SoundManager.instance.GetComponents<AudioSource>().Any(a => a.isPlaying && a.clip != null && a.clip.name == "BgMusic"); } }

		[Fact]
		public void DistanceFillsTheBarAndPassingTheLevelDistanceCompletesTheLevel()
		{
			Play(prefs: () => PlayerPrefs.SetInt("bestScore", 2));
			Game.Wait(0.5f);
			float fill = Game.Find<UnityEngine.UI.Image>("LevelProgressFill").fillAmount;
			Assert.InRange(fill, 0.01f, 0.99f);
			// The fill is the whole distance covered over 600; for example 123.7 units is
			// truncated to 123, giving 0.205.
			Assert.Equal((int)Rider.distanceCovered / 600f, fill, 4);
			PickUp(1);
			PickUp(2); // 1 + 1 × 2 (the multiplier rose) = 3

			string heard = Game.Heard(Finish);
			// The old best of 2 is beaten by 3, and the new score is sent to the leaderboard
			// exactly once.
			Assert.Equal(3, Pref("bestScore"));
			Assert.Equal(3, Pref("runningScore"));
			Assert.Equal(1, Count(heard, "Leaderboard: leaderboard_best_score 3"));
			// The screen appears only after a delay, which the 1.1 s wait below covers.
			Assert.False(Game.Active("LevelCompleteScreen"));

			heard += Game.Heard(() => Game.Wait(1.1f));
			Assert.True(Game.Active("LevelCompleteScreen"));
			Assert.False(Game.Active("GameplayUI"));
			// $3 is earned and the double offer shows $6.
			Assert.Equal("$3", Game.Text("LcEarnedMoney"));
			Assert.Equal("$6", Game.Text("LcEarnedMoney2"));
			// With no saved MilesCount the text reads 80 miles, and the level index has advanced
			// to 2.
			Assert.Equal("YOU ARE 80 MILES AWAY FROM BRONZE CROWN FROM WARNEY SPINNER", Game.Text("MilesText"));
			Assert.Equal(2, Pref("currentLevel"));
			Assert.Equal(1, Count(heard, "Analytics: progression Complete completed_Level_1"));
			Assert.Equal(1, GameStatistics.Five_Levels_Passed);
			Game.NoExceptions();
		}

		[Fact]
		public void TheBestScoreIsKeptWhenNotBeatenAndTheMilesCountDownByTwenty()
		{
			Play(2, () => { PlayerPrefs.SetInt("bestScore", 100); PlayerPrefs.SetInt("MilesCount", 80); });
			PickUp(1); // 1 × level 2 = 2
			string heard = Game.Heard(() => { Finish(); Game.Wait(1.1f); });
			// 2 does not beat 100, so the best stays and no leaderboard line is logged.
			Assert.Equal(100, Pref("bestScore"));
			Assert.DoesNotContain("Leaderboard", heard);
			Assert.Equal("$2", Game.Text("LcEarnedMoney"));
			Assert.Equal(2, Pref("runningScore"));
			// The countdown drops by twenty, from 80 to 60.
			Assert.StartsWith("YOU ARE 60 MILES", Game.Text("MilesText"));
			Assert.Equal(60, Pref("MilesCount"));
			Assert.Equal(3, Pref("currentLevel"));
		}

		[Fact]
		public void AfterTheLastLevelNextLevelWrapsToLevelOneAndTheNumbersKeepCounting()
		{
			// Level 6 with 20 miles left, so this win reaches the crown.
			Play(6, () => PlayerPrefs.SetInt("MilesCount", 20));
			Finish();
			Game.Wait(1.1f);
			Assert.Equal("YOU ACHIEVED BRONZE CROWN", Game.Text("MilesText"));
			Assert.Equal(100, Pref("MilesCount")); // the countdown starts again after a crown
			Assert.Equal("achievement_1", Achievement.instance.reported.Single().Key);
			// The level wraps to 1 and loopCount records the finished loop.
			Assert.Equal(1, Pref("currentLevel"));
			Assert.Equal(1, Pref("loopCount")); // saved with the win, so quitting here keeps counting

			// After a full loop the scene is Level1, yet analytics and the level texts count it as
			// level 7, with 08 next.
			string heard = Game.Heard(() => { Game.Tap("NextLevelButton"); Host.Step(2); });
			Assert.Equal("Level1", Game.Scene);
			Assert.Equal(1, Pref("loopCount"));
			Assert.Contains("Analytics: progression Start Start_Level_7", heard);
			Assert.True(Game.Active("GameplayUI")); // next level goes straight to gameplay
			Assert.Equal("07", Game.Text("CurrentLevelText"));
			Assert.Equal("08", Game.Text("NextLevelText"));
			Game.NoExceptions();
		}

		[Fact]
		public void AWonLevelIsNotLostAfterwards()
		{
			Play();
			PickUp(1);
			Finish();
			string heard = Game.Heard(() => Game.Wait(12f)); // the energy bar runs out on the level-complete screen
			Assert.False(Game.Active("GameOverScreen"));
			// No Fail analytics line is logged.
			Assert.DoesNotContain("Fail", heard);
			Assert.Equal(0, GameStatistics.Die_X_Times);
			Assert.Equal(1, Pref("runningScore"));
		}

		[Fact]
		public void CollectAndContinueCreditsOnceShowsAnAdAndOpensTheNextLevel()
		{
			Play(prefs: () => PlayerPrefs.SetInt("money", 10));
			PickUp(1);
			PickUp(2);
			Finish();
			Game.Wait(1.1f);
			string heard = Game.Heard(() =>
			{
				Assert.True(Device.Tap("CollectAndContinueButton"));
				Assert.True(Device.Tap("CollectAndContinueButton")); // a second tap in the same frame
				Host.Step(3);
			});
			// 10 + 3 is credited only once and only one interstitial is shown, despite two taps.
			Assert.Equal(13, Pref("money"));
			Assert.Equal(1, Count(heard, "Ad: interstitial shown"));
			Assert.Equal(1, GameStatistics.Perfect_Levels_X_Times);
			Assert.Equal("Level2", Game.Scene);
			Assert.True(Game.Active("PlayButton")); // on the next level's home screen
			Assert.Equal("$13", Game.Text("MoneyText"));
			Game.NoExceptions();
		}

		[Fact]
		public void DoubleAndContinuePaysTwiceOnlyForAWatchedVideo()
		{
			Play();
			PickUp(1);
			PickUp(2);
			Finish();
			Game.Wait(1.1f);

			// With an unwatched video nothing is paid and the level-complete screen stays.
			JCBridge.NextRewardVideoWatched = false;
			Game.Tap("DoubleAndContinueButton");
			Assert.Equal(0, Pref("money"));
			Assert.Equal("Level1", Game.Scene);
			Assert.True(Game.Active("LevelCompleteScreen"));

			JCBridge.NextRewardVideoWatched = true;
			Assert.True(Device.Tap("DoubleAndContinueButton"));
			Assert.True(Device.Tap("DoubleAndContinueButton"));
			Host.Step(3);
			// 3 × 2 = 6 is paid once, despite two taps.
			Assert.Equal(6, Pref("money"));
			Assert.Equal("Level2", Game.Scene);
			Game.NoExceptions();
		}

		[Fact]
		public void GameOverButtonsCollectAndGoHomeDoubleOrRestart()
		{
			Play(prefs: () => PlayerPrefs.SetInt("money", 10));
			PickUp(1);
			Crash();
			// 4.1 s covers the delay to the game-over screen while time runs at half speed.
			Game.Wait(4.1f);
			string heard = Game.Heard(() => { Game.Tap("CollectAndHomeButton"); Host.Step(2); });
			// 10 + 1 from the single ring.
			Assert.Equal(11, Pref("money"));
			Assert.Contains("Ad: interstitial shown", heard);
			Assert.Equal("Level1", Game.Scene);
			Assert.True(Game.Active("PlayButton"));
			Assert.Equal(1f, Time.timeScale);

			Game.Tap("PlayButton");
			Game.Wait(1.2f);
			PickUp(1);
			Crash();
			Game.Wait(4.1f);
			Game.Tap("DoubleAndRestartButton");
			Host.Step(2);
			// 11 + 1 × 2 from the doubled ring.
			Assert.Equal(13, Pref("money"));
			Assert.Equal("Level1", Game.Scene);

			Game.Tap("PlayButton");
			Game.Wait(1.2f);
			Crash();
			Game.Wait(4.1f);
			Game.Tap("RestartButton");
			Host.Step(2);
			// A plain restart pays nothing, restarts the music and puts the rider back near the
			// level start.
			Assert.Equal(13, Pref("money"));
			Assert.True(Game.Active("GameplayUI")); // a restart goes straight to gameplay
			Assert.False(Game.Active("PlayButton"));
			Assert.True(MusicOn);
			Assert.InRange(Rider.transform.position.z, Level.StartZ - 1f, Level.StartZ + 10f);
			Game.NoExceptions();
		}

		[Fact]
		public void PauseStopsTimeAndMusicContinueResumesHomeReturns()
		{
			Play();
			Assert.True(MusicOn);
			Game.Tap("PauseButton");
			// Pausing sets the time scale to 0, so the rider's z stays the same through a second
			// of waiting.
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Game.Active("PauseScreen"));
			Assert.False(Game.Active("GameplayUI"));
			Assert.False(MusicOn);
			float z = Rider.transform.position.z;
			Game.Wait(1f);
			Assert.Equal(z, Rider.transform.position.z);

			Game.Tap("ContinueButton");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(Game.Active("PauseScreen"));
			Assert.True(MusicOn);
			Game.Wait(0.2f);
			// After Continue the rider covers more than 10 units in 0.2 s.
			Assert.True(Rider.transform.position.z > z + 10f);

			Game.Tap("PauseButton");
			Game.Tap("HomeButton");
			Host.Step();
			// Going home restores the time scale and clears the pause flag.
			Assert.Equal(1f, Time.timeScale);
			Assert.False(GlobalValues.isPaused);
			Assert.Equal("Level1", Game.Scene);
			Assert.True(Game.Active("PlayButton"));
			Game.NoExceptions();
		}

		[Fact]
		public void PauseIsRefusedAfterAWinOrADeath()
		{
			Play();
			Finish();
			// After a win the pause tap is ignored and time stays at 1; after a crash it stays at
			// the crash's 0.5.
			Game.Tap("PauseButton");
			Assert.False(Game.Active("PauseScreen"));
			Assert.Equal(1f, Time.timeScale);

			Play();
			Crash();
			Game.Tap("PauseButton");
			Assert.False(Game.Active("PauseScreen"));
			Assert.Equal(0.5f, Time.timeScale);
			Assert.False(GlobalValues.isPaused);
		}

		[Fact]
		public void ADeadlyTouchCrashesTheRiderAndShowsTheGameOverScreenTwoSecondsLater()
		{
			Play(prefs: () => PlayerPrefs.SetInt("runningScore", 40));
			PickUp(1);
			string heard = Game.Heard(Crash);
			// The crash hides the rider's character and shows the dummy in its place.
			Assert.False(Rider.character.activeSelf);
			Assert.True(Rider.dummy.activeSelf);
			Assert.Contains("[vibrate]", heard);
			Assert.Equal(0.5f, Time.timeScale); // the slow crash
			Assert.Equal(1, GameStatistics.Die_X_Times);
			// The saved running score of 40 is reset to 0 by the death.
			Assert.Equal(0, Pref("runningScore"));
			Assert.Contains("Analytics: progression Fail Failed_Level1", heard);

			Game.Wait(3.9f); // 1.95 s of game time at half speed
			Assert.False(Game.Active("GameOverScreen"));
			// A second crash later adds no vibration, no fail event and no death count.
			heard += Game.Heard(() => { Game.Wait(0.2f); Crash(); Game.Wait(1f); });
			Assert.True(Game.Active("GameOverScreen"));
			Assert.False(Game.Active("GameplayUI"));
			Assert.True(Game.Active("DoubleAndRestartButton"));
			// The game-over screen shows the $1 earned and the $2 doubled offer.
			Assert.Equal("$1", Game.Text("GameOverScore"));
			Assert.Equal("$2", Game.Text("GameOverDoubleScore"));
			Assert.Equal(1, Count(heard, "[vibrate]"));
			Assert.Equal(1, Count(heard, "Failed_Level1"));
			Assert.Equal(1, GameStatistics.Die_X_Times);
			Game.NoExceptions();
		}

		[Fact]
		public void FallsEndTheRunOnceWithoutACrash()
		{
			Play();
			// A fall zone touched as "Stay" drops the rider below -150 and disables it, with no
			// vibration.
			string heard = Game.Heard(() => { Device.Touch("fallingDown", "Stay"); Host.Step(); Game.Wait(2f); });
			Assert.True(Rider.transform.position.y < -150f);
			Assert.False(Rider.gameObject.activeSelf);
			Assert.Equal(1, Count(heard, "Failed_Level1"));
			Assert.DoesNotContain("[vibrate]", heard);
			heard += Game.Heard(() => Game.Wait(2f));
			Assert.True(Game.Active("GameOverScreen"));
			Assert.Equal(1, GameStatistics.Die_X_Times);

			Play();
			heard = Game.Heard(() =>
			{
				// Two fellDown touches in one frame, then an obstacle, still give one fail and one
				// death.
				Device.Touch("fellDown");
				Device.Touch("fellDown");
				Host.Step();
				Crash(); // an obstacle met after the fall ends nothing more
				// Places the rider below -150, as deep as in the first fall.
				Rider.transform.position = new Vector3(0f, -151f, Rider.transform.position.z);
				Game.Wait(4.1f); // the crash slowed time to half
			});
			Assert.Equal(1, Count(heard, "Failed_Level1"));
			Assert.Equal(1, GameStatistics.Die_X_Times);
			Assert.True(Game.Active("GameOverScreen"));
			Game.NoExceptions();
		}

		[Fact]
		public void ObstaclesMoveInTheirPatternWhileTheLevelRuns()
		{
			Play();
			Transform roller = Host.Find("Roller", false).transform, bar = Host.Find("Bar", false).transform;
			Transform door = Host.Find("DoorLeft", false).transform, cube = Host.Find("DropCube", false).transform;
			float yaw = bar.eulerAngles.y, width = door.localScale.x, drop = cube.position.y;
			Game.Wait(0.5f);
			// 270° a second × 0.5 s = 135°. The double modulo maps the difference into 0..360
			// because % keeps the sign of a negative angle.
			Assert.Equal(135f, ((bar.eulerAngles.y - yaw) % 360f + 360f) % 360f, 0); // 270° a second, clockwise on level 1
			Assert.NotEqual(width, door.localScale.x);
			Assert.InRange(door.localScale.x, 4f, 9f); // the doors slide between 4 and 9 wide
			Assert.Equal(drop, cube.position.y); // waits for its trigger
			float left = 0f, right = 0f;
			// Steps 270 frames, keeping the roller's smallest and largest x.
			for (int i = 0; i < 270; i++, Host.Step()) { left = Mathf.Min(left, roller.position.x); right = Mathf.Max(right, roller.position.x); }
			Assert.Equal(-8f, left, 0); // the roller sweeps the road from side to side
			Assert.Equal(8f, right, 0);

			Device.Touch(Device.Player(), Host.Find("DroppingCubeTrigger", false));
			Game.Wait(1.1f);
			// Once triggered, the cube settles 2 units above the track surface.
			Assert.Equal(Track.Surface + 2f, cube.position.y, 2);

			// Space restarts the hammer's swing: 2.1 s later it holds its 88° alone, with no older loop swinging back.
			Transform handle = Host.Find("HammerHandle", true).transform;
			// Touching HammerCannons starts the hammer swinging.
			Assert.True(Device.Touch("HammerCannons"));
			Game.Wait(0.5f);
			// Space is held for exactly one frame.
			Host.SetKey(KeyCode.Space, true);
			Host.Step();
			Host.SetKey(KeyCode.Space, false);
			Game.Wait(2.1f);
			Assert.Equal(88f, handle.eulerAngles.z, 1);
			Game.NoExceptions();
		}
	}
}
