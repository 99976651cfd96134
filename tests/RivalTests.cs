/*
 * Drives the game through its test harness to check opponents, the rank board and the crown levels
 * from start to finish. Each test starts a level through Play, which seeds PlayerPrefs before the
 * home screen loads, taps Play and waits until the rider is on the road. Helpers then touch named
 * children of the opponents and the boss, pick up rings, and read back texts, images, prefs and
 * statistics. Dash pairs each hit with a ring, because a hit halves the energy and two hits
 * without a ring end the run, as the last test shows. Rank rows are read by index: row 1 is first
 * place and row 5 is last.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>Jobs 14 (opponents and the rank board) and 15 (crown levels), played from the level's home screen.</summary>
	public class RivalTests
	{
		/// <summary>
		/// Expected colour of the player's rank row, compared with Image.color once the player has
		/// moved up the board.
		/// </summary>
		static readonly Color PlayerTint = new Color(259f / 255f, 79f / 255f, 0f);

		/// <summary>
		/// prefs runs inside the start callback after currentLevel is set, so it can add or
		/// override keys before the level reads them. The 1.5 s wait covers the drop onto the road.
		/// </summary>
		static void Play(int level, Action prefs = null)
		{
			Game.Start(_ => { PlayerPrefs.SetInt("currentLevel", level); prefs?.Invoke(); });
			Game.Tap("PlayButton");
			Game.Wait(1.5f); // on the road
		}

		/// <summary>
		/// A missing owner or child ends in an exception from the chained calls, which fails the
		/// test at that step.
		/// </summary>
		static GameObject Part(string owner, string child) { return Host.Find(owner, true).transform.Find(child).gameObject; }

		// The player touches that very object (a trigger zone, an opponent's body, the boss).
		static void Touch(GameObject other) { Device.Touch(Device.Player(), other); Host.Step(); }

		/// <summary>
		/// Asserting the touch means a Dash can never quietly leave the energy halved when no ring
		/// was there to pick up.
		/// </summary>
		static void Ring() { Assert.True(Device.Touch("collectable")); Host.Step(); }

		// A dash halves the energy, so a ring follows each one; the roll-on flags clear within a second.
		static void Dash(int opponent) { Touch(Part("Opponent" + opponent, "OppBody")); Ring(); Game.Wait(1f); }

		/// <summary>
		/// The name the opponent received when it was placed; the rank board rows are expected to
		/// repeat it.
		/// </summary>
		static string OppName(int n) { return Host.Find("Opponent" + n, true).GetComponent<OpponentMovement>().oppAssignedName; }
		static Image Row(int n) { return Game.Find<Image>("RankRow" + n); }
		/// <summary>
		/// A beaten row gains a child named CrossLineImage, so its presence marks a crossed-out
		/// row.
		/// </summary>
		static bool Crossed(int n) { return Row(n).transform.Find("CrossLineImage") != null; }
		static string Pos() { return Game.Find<TextMesh>("PlayerPosText").text; }

		[Fact]
		public void RivalsGetNamesAndPlacesMoveOnTriggersFallToADashAndAMissEndsTheRun()
		{
			Play(1);
			// Index lists saved by the game, one entry per opponent and separated by semicolons.
			// RemoveEmptyEntries drops the empty piece after the trailing semicolon that the next
			// check requires.
			int[] names = PlayerPrefs.GetString("SelectedOpponentNameIndexes").Split(';', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
			int[] faces = PlayerPrefs.GetString("SelectedOpponentFacialIndexes").Split(';', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
			Assert.Matches(@"^(\d+;){4}$", PlayerPrefs.GetString("SelectedOpponentNameIndexes"));
			Assert.Equal(4, names.Distinct().Count());
			// The four spawned opponents must carry four different names, not just four distinct
			// saved indexes.
			Assert.Equal(4, Enumerable.Range(1, 4).Select(OppName).Distinct().Count());
			string[] labels = { "4th. ", "3rd. ", "2nd. ", "1st. " };
			for (int n = 1; n <= 4; n++)
			{
				// Opponent n wears name index n-1 and face n-1. Opponent1 is the nearest and is
				// labelled 4th; Opponent4 is the furthest and is labelled 1st.
				Assert.Equal(OpponentsNameScript.opponentNames[names[n - 1]], Part("Opponent" + n, "OppName").GetComponent<TextMesh>().text);
				Assert.Equal("OppFace" + faces[n - 1], Part("Opponent" + n, "OppFacialExpr").GetComponent<MeshRenderer>().sharedMaterial.name);
				Assert.Equal(labels[n - 1], Part("Opponent" + n, "OppPositionNo").GetComponent<TextMesh>().text);
				// The board lists places from first down, so row 1 holds Opponent4 with faces[3],
				// and row 4 holds Opponent1 with faces[0].
				Assert.Equal(OppName(5 - n), Game.Text("RankName" + n));
				Assert.Equal("OppFaceUI" + faces[4 - n], Game.Find<Image>("RankFace" + n).sprite.name);
			}
			Assert.Equal(4, faces.Distinct().Count());
			// The player starts last, in row 5, with a 5th position label.
			Assert.Equal("5th.", Pos());
			Assert.Equal("You", Game.Text("RankName5"));

			// The start zone sets the rival moving, the far zone swerves it (left) and slows time on level 1.
			Transform rival = Host.Find("Opponent1", true).transform;
			Vector3 before = rival.position;
			Touch(Part("Opponent1", "OppStartMovement"));
			Touch(Part("Opponent1", "OppFarCollider"));
			// On level 1 the far zone slows time to 0.45, compared to three decimals.
			Assert.Equal(0.45f, Time.timeScale, 3);
			Game.Wait(0.5f);
			// The rival must have moved forward (z grew) and to the left (x shrank).
			Assert.True(rival.position.z > before.z && rival.position.x < before.x);
			Touch(Part("Opponent1", "OppWorryZone")); // level 1: time nearly stops until the dash
			Assert.Equal(0.05f, Time.timeScale, 3);

			// The dash: the player (x 0) is right of it, so it rolls off to the left.
			float x = rival.position.x;
			// Game.Heard returns what is logged during the action; either of the two hit sounds
			// may play.
			string heard = Game.Heard(() => Touch(Part("Opponent1", "OppBody")));
			Assert.Matches("♪ HitOpp[12]", heard);
			Assert.Equal(1, GameStatistics.Hit_Opponents_X_Times);
			// An iTween component on the camera rig shows that the hit started a camera tween.
			Assert.NotNull(Game.Find<Transform>("CameraRig").GetComponent<iTween>());
			Assert.Equal(1f, Time.timeScale);
			Ring();
			Game.Wait(0.6f);
			// Within 0.6 s the rival must be more than 10 units further left than where it was
			// hit.
			Assert.True(rival.position.x < x - 10f);
			Assert.Equal("4th. ", Pos());
			// After the dash the player takes row 4 and the beaten Opponent1 drops to row 5, where
			// it is shown dead and crossed out.
			Assert.Equal(new[] { OppName(4), OppName(3), OppName(2), "You", OppName(1) }, Enumerable.Range(1, 5).Select(n => Game.Text("RankName" + n)));
			Assert.Equal(PlayerTint, Row(4).color);
			Assert.Equal(PlayerFacialExpressions.playerFacialSprite, Game.Find<Image>("RankFace4").sprite);
			Assert.Equal("NameBarDead", Row(5).sprite.name);
			Assert.Equal("DeadFaceUI", Game.Find<Image>("RankFace5").sprite.name);
			Assert.True(Crossed(5));

			// Riding past the next rival without a dash: it turns, charges the player, and the run ends.
			var miss = Host.Find("Opponent2", true).GetComponent<MissedOppDashEffect>();
			// Polls up to 40 × 0.25 s = 10 s until Opponent2 raises its miss flag, so the test
			// does not hang on the rider's exact speed.
			heard = Game.Heard(() => { for (int i = 0; i < 40 && !miss.missedFlag; i++) Game.Wait(0.25f); });
			Assert.True(miss.missedFlag);
			Assert.Matches("♪ MissOpp[1-4]", heard);
			Assert.True(Game.Active("CameraParent"));
			// 4.5 s covers the miss scene before the game-over screen appears.
			Game.Wait(4.5f);
			Assert.True(GameManager.instance.gameOverFlag);
			Assert.True(Game.Active("GameOverScreen"));
			Assert.Equal("NameBarDead", Row(4).sprite.name); // the player's own row falls too
			Game.NoExceptions();
		}

		[Fact]
		public void CrownLevelBossTakesThreeRamsAndGivesTheCrown()
		{
			// loopCount 1 marks a second pass through the levels; the ram score below counts it.
			Play(6, () => PlayerPrefs.SetInt("loopCount", 1));
			// The crown level shows no rank board.
			Assert.False(Game.Active("RankPallets"));
			Assert.Equal("Reach Warney, Dash him for ", Game.Text("DragonInstructionText1"));
			Assert.Equal("Bronze Crown", Game.Text("DragonInstructionText2"));
			for (int n = 1; n <= 4; n++) Dash(n); // the rivals stand before the boss

			Transform boss = Host.Find("Boss", true).transform;
			float z = boss.position.z;
			// The start trigger sets the boss moving forward along z.
			Touch(Part("BossArena", "BossStartTrigger"));
			Game.Wait(0.5f);
			Assert.True(boss.position.z > z);

			Touch(Part("BossArena", "CamTransition"));
			Device.Drag(3f, 5); // steer right of the boss
			Game.Wait(1f);
			Transform rig = Game.Find<Transform>("CameraRig");
			// After CamTransition the rig rises to height 30 with a 45° tilt. The damage bar is
			// still hidden 1 s in and shown 3 s in.
			Assert.Equal(30f, rig.position.y, 2);
			Assert.Equal(45f, rig.eulerAngles.x, 1);
			Assert.False(Game.Active("BossDamageBar"));
			Game.Wait(2f);
			Assert.True(Game.Active("BossDamageBar"));

			Image fill = Game.Find<Image>("BossDamageFill");
			for (int ram = 1; ram <= 3; ram++)
			{
				int score = ScoreManager.getScore;
				Touch(Part("Boss", "BossBody"));
				Assert.Equal(score + 500 * 2 * 2, ScoreManager.getScore); // bossHitMultiplier 2, loop 1
				// The fill drops by a third per ram: 2/3, then 1/3, then 0.
				Assert.Equal((3 - ram) / 3f, fill.fillAmount, 4);
				Ring();
				// 1.8 s separates the rams; after the third, 1 s passes before checking where the
				// boss landed.
				Game.Wait(ram < 3 ? 1.8f : 1f);
			}
			Assert.True(boss.position.x < -13.5f); // flung off the track, away from the player
			Game.Wait(1.5f);
			Assert.True(Game.Active("LevelCompleteScreen"));
			Assert.False(Game.Active("GameOverScreen"));
			Assert.Equal("YOU ACHIEVED BRONZE CROWN", Game.Text("MilesText"));
			Assert.Equal("FROM WARNEY SPINNER", Game.Text("AchievementText"));
			// The bronze crown reports achievement_1 and saves a count of 1.
			Assert.Contains(Achievement.instance.reported, r => r.Key == "achievement_1");
			Assert.Equal(1, PlayerPrefs.GetInt("AchievementCount"));

			// The fallen boss is out of the race: coasting on past it after the win starts no miss scene.
			Transform player = Device.Player().transform;
			// Polls up to 60 × 0.25 s = 15 s until the player is 5 units past the fallen boss.
			string heard = Game.Heard(() => { for (int i = 0; i < 60 && player.position.z < boss.position.z + 5f; i++) Game.Wait(0.25f); });
			Assert.True(player.position.z > boss.position.z + 5f);
			Assert.DoesNotContain("MissOpp", heard);
			Assert.False(boss.GetComponent<MissedBossDashEffect>().missedFlag);
			Game.NoExceptions();
		}

		[Fact]
		public void DashingEveryRivalClimbsThroughTheSuffixesToFirstAndGreysTheRest()
		{
			Play(1);
			// Expected board order from first place down, before any dash.
			string[] names = { OppName(4), OppName(3), OppName(2), OppName(1) };
			string[] labels = { "4th. ", "3rd. ", "2nd. ", "1st. " };
			for (int n = 1; n <= 4; n++)
			{
				// Dashing nearest first climbs one place each time: 4th after Opponent1, up to 1st
				// after Opponent4.
				Dash(n);
				Assert.Equal(labels[n - 1], Pos());
			}
			// The player ends on top, with the four opponents below in their starting order.
			Assert.Equal(new[] { "You" }.Concat(names), Enumerable.Range(1, 5).Select(n => Game.Text("RankName" + n)));
			Assert.Equal(PlayerTint, Row(1).color);
			Assert.NotEqual("NameBarDead", Row(1).sprite.name);
			// Every beaten row is greyed: dead bar sprite, crossed out, white tint.
			for (int n = 2; n <= 5; n++)
			{
				Assert.Equal("NameBarDead", Row(n).sprite.name);
				Assert.True(Crossed(n));
				Assert.Equal(Color.white, Row(n).color);
			}
			Assert.Equal(4, GameStatistics.Hit_Opponents_X_Times);
			Game.NoExceptions();
		}

		[Fact]
		public void CrownNameFollowsTheSavedCountAndWrapsAfterEmerald()
		{
			// A saved count of 5 selects the sixth crown, Emerald, from the boss Banshey.
			Play(6, () => PlayerPrefs.SetInt("AchievementCount", 5));
			Assert.Equal("Reach Banshey, Dash him for ", Game.Text("DragonInstructionText1"));
			Assert.Equal("Emerald Crown", Game.Text("DragonInstructionText2"));
			GameManager.instance.LevelComplete(); // what the boss's fall calls
			Game.Wait(1.1f);
			Assert.Equal("YOU ACHIEVED EMERALD CROWN", Game.Text("MilesText"));
			Assert.Equal("FROM BANSHEY SPINNER", Game.Text("AchievementText"));
			// A count of 5 reports achievement_6.
			Assert.Equal("achievement_6", Achievement.instance.reported.Last().Key);
			Assert.Equal(0, PlayerPrefs.GetInt("AchievementCount")); // the next crown is bronze again
			// The miles countdown restarts at 100 after a crown.
			Assert.Equal(100, PlayerPrefs.GetInt("MilesCount"));
			Game.NoExceptions();
		}

		[Fact]
		public void AfterTheFirstRivalWasMissedLaterLevelsSlowAtItsZoneUntilTheDash()
		{
			// FirstOppMissed set on level 2 turns on the slowdown at the first rival's far zone.
			Play(2, () => PlayerPrefs.SetInt("FirstOppMissed", 1));
			Touch(Part("Opponent1", "OppFarCollider"));
			Game.Wait(0.1f);
			// Time slows to 0.45 and the hit badge shows while the rider approaches.
			Assert.Equal(0.45f, Time.timeScale, 3);
			Assert.True(Game.Active("HitBadge"));
			Touch(Part("Opponent1", "OppBody"));
			Assert.Equal(1f, Time.timeScale);
			// The dash restores normal time, clears the saved flag and hides the badge.
			Assert.Equal(0, PlayerPrefs.GetInt("FirstOppMissed"));
			Assert.False(Game.Active("HitBadge"));
			Ring();
			// Time is still at normal speed 1.5 s later, so the slowdown does not come back.
			Game.Wait(1.5f);
			Assert.Equal(1f, Time.timeScale);
			Game.NoExceptions();
		}

		[Fact]
		public void RidingPastTheBossPlaysTheMissSceneAndEndsTheRun()
		{
			Play(6);
			for (int n = 1; n <= 4; n++) Dash(n);
			var miss = Host.Find("Boss", true).GetComponent<MissedBossDashEffect>();
			string heard = Game.Heard(() =>
			{
				// A ring every fourth poll (every 2 s) keeps the energy up while waiting up to 20
				// s for the boss miss.
				for (int i = 0; i < 40 && !miss.missedFlag; i++) { Game.Wait(0.5f); if (i % 4 == 3) Ring(); }
			});
			Assert.True(miss.missedFlag);
			Assert.Matches("♪ MissOpp[1-4]", heard);
			Assert.True(Game.Active("CameraParent"));
			Game.Wait(4f);
			Assert.True(GameManager.instance.gameOverFlag);
			Assert.True(Game.Active("GameOverScreen"));
			Assert.False(Game.Active("LevelCompleteScreen"));
			Game.NoExceptions();

			// A run ended by the energy (two dashes, no ring) takes no ram at the boss either.
			Play(6);
			// Two hits with no ring between them empty the energy.
			Touch(Part("Opponent1", "OppBody"));
			Game.Wait(1f);
			Touch(Part("Opponent2", "OppBody"));
			// Waits up to 10 s for the run to end.
			for (int i = 0; i < 20 && !GameManager.instance.gameOverFlag; i++) Game.Wait(0.5f);
			Assert.True(GameManager.instance.gameOverFlag);
			int score = ScoreManager.getScore;
			// Rams after game over change nothing: no score, no completion, level and crown count
			// unchanged.
			for (int ram = 1; ram <= 3; ram++) { Touch(Part("Boss", "BossBody")); Game.Wait(1.8f); }
			Assert.Equal(score, ScoreManager.getScore);
			Assert.False(Game.Active("LevelCompleteScreen"));
			Assert.Equal(6, PlayerPrefs.GetInt("currentLevel"));
			Assert.Equal(0, PlayerPrefs.GetInt("AchievementCount"));
			Game.NoExceptions();
		}
	}
}
