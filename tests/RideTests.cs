/*
 * Rides whole runs through the Host and checks the riding rules by their visible effects. Play
 * starts the home screen with a chosen level and vehicle, taps Play and waits 1.1 s. Each test
 * then feeds input through touchpad drags, keyboard axes, Device.Touch collisions or Put, and
 * advances with Host.Step or Game.Wait. Asserts read rigidbody velocity, transform positions and
 * angles, animation states, UI text, statistics and PlayerPrefs. Signed makes Euler angles
 * comparable as signed numbers.
 */
using System;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

namespace Tests
{
	/// <summary>Jobs 6-9 (steering, riding, pickups and combo, energy) in the levels the start builds, after Play.</summary>
	public class RideTests : IDisposable
	{
		// A run leaves these statics set; the next Game.Start would not clear them before its level starts.
		public void Dispose() { GlobalValues.gameStarted = false; GlobalValues.isPaused = false; Time.timeScale = 1f; }

		/// <summary>
		/// Read on each use, so they follow the rider of the latest Game.Start.
		/// </summary>
		static MovementController Rider { get { return MovementController.instance; } }
		static Rigidbody Body { get { return Rider.playerRig; } }
		static Transform Part(string name) { return Host.Find(name, true).transform; }

		// The home screen, Play, then a second for the rider to drop from the start point onto the road.
		static void Play(int level = 1, int player = 0)
		{
			Game.Start(_ => { PlayerPrefs.SetInt("currentLevel", level); PlayerPrefs.SetInt("selectedPlayer", player); });
			Game.Tap("PlayButton");
			Game.Wait(1.1f);
		}

		/// <summary>
		/// Maps an angle into -180..180. For example 337.5 gives -22.5, and since C# % keeps the
		/// sign, -370 gives -10.
		/// </summary>
		static float Signed(float angle) { angle %= 360f; return angle > 180f ? angle - 360f : angle < -180f ? angle + 360f : angle; }

		/// <summary>
		/// One drag of dx pixels, then one step, per frame.
		/// </summary>
		static void Drag(Touchpad pad, float dx, int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				pad.OnDrag(new PointerEventData { delta = new Vector2(dx, 0f) });
				Host.Step();
			}
		}

		// The rider in the air (or on the road at y 0) at a place and speed of the test's choosing.
		static void Put(float y, float speed, float z = Level.StartZ)
		{
			// Only forward speed is set. Sideways and vertical velocity become 0.
			Rider.transform.position = new Vector3(0f, y, z);
			Body.velocity = new Vector3(0f, 0f, speed);
		}

		// The player picks up the k-th ring of the level (each under its own holder name).
		static void PickUp(int k)
		{
			// The holder is looked up among active objects only, so the lookup fails once it is
			// inactive.
			Device.Touch(Device.Player(), Host.Find("Collectable" + k, false).transform.GetChild(0).gameObject);
			Host.Step();
		}

		// ---- the jobs, as the start runs them ----

		[Fact]
		public void SteeringFollowsTheTouchpadWithinTheSideLimitsAndTheKeyboardAxis()
		{
			Play();
			Touchpad pad = Game.Find<Touchpad>("Touchpad");
			pad.OnPointerDown(new PointerEventData());
			Drag(pad, 4f);
			Assert.Equal(12f, Body.velocity.x, 3); // 4 px × speed 3
			Drag(pad, 40f);
			Assert.Equal(75f, Body.velocity.x, 3); // 120, clamped
			Host.Step();
			Assert.Equal(0f, Body.velocity.x, 3); // no drag this frame
			pad.OnPointerUp(new PointerEventData());
			// Placed past the right limit. One step must pull it back to 13.499.
			Rider.transform.position = new Vector3(20f, 0f, Rider.transform.position.z);
			Host.Step();
			Assert.Equal(13.499f, Rider.transform.position.x, 2);

			// Each plus or minus tap moves the pad speed 0.5 from 3: plus gives 3.5, then two
			// minuses give 2.5, which is saved as TouchpadValue.
			Game.Tap("TouchpadPlusButton");
			Assert.Equal(3.5f, pad.speed);
			Assert.Equal("3.5", Game.Text("TouchpadValueText"));
			Game.Tap("TouchpadMinusButton");
			Game.Tap("TouchpadMinusButton");
			Assert.Equal(2.5f, pad.speed);
			Assert.Equal(2.5f, PlayerPrefs.GetFloat("TouchpadValue"));
			Assert.Equal("2.5", Game.Text("TouchpadValueText"));

			Transform follower = Part("InputFollower"), tilt = Part("KeyboardTilt");
			Animation lean = Part("Character").GetComponent<Animation>();
			float followerX = follower.localPosition.x, tiltZ = tilt.localPosition.z;
			Host.SetAxis("Horizontal", 1f);
			Host.SetAxis("Vertical", 1f);
			// These asserts count six steps as 0.1 s of game time, so ground steering at 15 a
			// second moves the follower 1.5.
			Host.Step(6);
			Assert.Equal(15f * 0.1f, follower.localPosition.x - followerX, 2); // 15 a second on the ground
			// Signed reads a z angle of 337.5 as -22.5.
			Assert.Equal(-22.5f, Signed(tilt.eulerAngles.z), 2);
			Assert.Equal(0.1f, tilt.localPosition.z - tiltZ, 2);
			Assert.Equal(1f, lean["RIGHT"].normalizedTime);
			Assert.Equal(-1f, lean["LEFT"].normalizedTime);
			Host.SetAxis("Horizontal", 0f);
			Host.SetAxis("Vertical", 0f);
			// One step with both axes back at 0 must level the tilt.
			Host.Step();
			Assert.Equal(0f, Signed(tilt.eulerAngles.z), 2);
			Game.NoExceptions();
		}

		[Fact]
		public void RidingPushesAndSpinsOnTheGroundAndABoostPadLaunchesAFlip()
		{
			Play();
			Assert.True(Rider.isGrounded);
			Transform top = Part("Top"), rig = Part("CameraRig"), vehicle = Part("Vehicle"), target = Part("FollowTarget");
			float speed = Body.velocity.z;
			Quaternion spin = top.localRotation;
			// A single step already turns Top, and 0.2 s of riding must add forward speed.
			Host.Step();
			Assert.NotEqual(spin, top.localRotation);
			Game.Wait(0.2f);
			Assert.True(Body.velocity.z > speed);
			Transform wheel = Part("Wheel");
			Quaternion turn = wheel.localRotation;
			Host.Step();
			float roll = Body.velocity.z * Time.deltaTime * Mathf.Rad2Deg; // the road covered, for a wheel of radius 1
			Assert.InRange(Quaternion.Angle(turn, wheel.localRotation), roll * 0.5f, roll * 1.5f);
			// The camera rig stays 25 behind the follow target, here on the ground and again in
			// the air.
			Assert.Equal(target.position.z - 25f, rig.position.z, 2);
			Assert.True(Camera.main.fieldOfView > 75f); // widened from 60 toward 80

			// The boost must be handled, count one jump, and launch upward faster than 50 and
			// forward at 250 or more.
			string heard = Game.Heard(() => Assert.True(Device.Touch("boost")));
			Assert.Contains("♪ Jump", heard);
			Assert.Equal(1, GameStatistics.Jump_X_times);
			Assert.True(Body.velocity.y > 50f);
			Assert.True(Body.velocity.z >= 250f);
			// 0.8 s later the rider is airborne above 10.
			Game.Wait(0.8f);
			Assert.False(Rider.isGrounded);
			Assert.True(Rider.transform.position.y > 10f);
			Assert.True(Body.velocity.z <= 50f); // braked in the air
			Assert.True(Mathf.Abs(Signed(vehicle.localEulerAngles.x)) > 90f || Mathf.Abs(vehicle.localEulerAngles.y) > 90f); // mid-flip
			Assert.Equal(target.position.z - 25f, rig.position.z, 2);
			// Two more seconds bring a landing sound, ground contact and an upright vehicle. The
			// jump count stays 1.
			heard = Game.Heard(() => Game.Wait(2f));
			Assert.Contains("♪ landing", heard);
			Assert.True(Rider.isGrounded);
			Assert.Equal(0f, Signed(vehicle.localEulerAngles.x), 1); // the flip came round
			Assert.Equal(1, GameStatistics.Jump_X_times);
			Game.NoExceptions();
		}

		[Fact]
		public void PickupsScoreByLevelAndMultiplierWhichRisesEveryTwoAndResetsAfterFiveSeconds()
		{
			// Level 2 doubles every ring's pay. By this point energy has drained below 1.
			Play(2);
			Transform energy = Game.Find<EnergyLevel>("Timer").scalePointTimer;
			Assert.True(energy.localScale.x < 1f);
			Assert.Contains("♪ GreenRingPickup", Game.Heard(() => PickUp(1)));
			Host.Step();
			Assert.Equal(1f, energy.localScale.x, 2); // refilled
			Assert.Equal("$2", Game.Text("BonusText(Clone)")); // 1 × level 2 × x1
			Assert.Equal(2, ScoreManager.getScore);
			// Over twelve rings the multiplier runs 1, 2, 2, 3, 3 and so on up to 7. Each ring
			// pays 2 × its multiplier, 96 in all. Passing x3, x5 and x7 counts each once.
			for (int k = 2; k <= 12; k++) PickUp(k);
			Assert.Equal(7, ScoreManager.instance.multiplier);
			Assert.Equal("x7", Game.Text("MultiplierText"));
			Assert.Equal(2 * (1 + 2 + 2 + 3 + 3 + 4 + 4 + 5 + 5 + 6 + 6 + 7), ScoreManager.getScore);
			Assert.Equal(1, GameStatistics.Reach_X3_Speed_X_Times);
			Assert.Equal(1, GameStatistics.Reach_X5_Speed_X_Times);
			Assert.Equal(1, GameStatistics.Reach_X7_Speed_X_Times);
			// Ring 13 adds 2 × 7 = 14 once, for 110. Picking it again or staying inside must add
			// nothing.
			PickUp(13);
			PickUp(13); // the same ring again
			Device.Touch(Rider.character, Host.Find("Collectable13", true).transform.GetChild(0).gameObject, "Stay");
			Host.Step();
			Assert.True(Rider.character.activeSelf); // staying in a ring is no crash
			Assert.Equal(7, ScoreManager.instance.multiplier);
			Assert.Equal(2 * (1 + 2 + 2 + 3 + 3 + 4 + 4 + 5 + 5 + 6 + 6 + 7 + 7), ScoreManager.getScore);
			// 4.8 s after the last ring the multiplier holds. At 5 s it falls to 1 and the bar
			// empties to 0.1.
			Game.Wait(4.8f);
			Assert.Equal(7, ScoreManager.instance.multiplier);
			Game.Wait(0.2f);
			Assert.Equal(1, ScoreManager.instance.multiplier);
			Assert.Equal(0.1f, Game.Find<Image>("MultiplierFillBar").fillAmount);
			Assert.Equal("$" + ScoreManager.getScore, Game.Text("ScoreText"));
			Game.NoExceptions();
		}

		[Fact]
		public void EnergyDrainsOnTheGroundHalvesOnARollOnAndEndsTheRun()
		{
			Play();
			EnergyLevel energy = Game.Find<EnergyLevel>("Timer");
			Transform fill = energy.scalePointTimer;
			float full = fill.localScale.x;
			// Half a second on the ground takes 0.05 off the fill.
			Game.Wait(0.5f);
			Assert.Equal(full - 0.05f, fill.localScale.x, 2); // a tenth a second
			float before = fill.localScale.x;
			// Rolling onto an opponent halves what is left.
			Device.Touch("Opponent");
			Host.Step();
			Assert.Equal(before / 2f, fill.localScale.x, 2);
			energy.energyTimer = 0.5f; // drains faster
			// Up to 60 steps for the faster drain to run out. The fill then sits at 0.1 or below.
			for (int i = 0; i < 60 && !EnergyLevel.energyTimeOut; i++) Host.Step();
			Assert.True(EnergyLevel.energyTimeOut);
			Assert.True(fill.localScale.x <= 0.1f);
			// The end shows as the death effect on Top and gameOverFlag. The game-over screen must
			// appear between 3.9 and 4.1 s later.
			Assert.True(Part("Top").GetComponent<LattuPlayerDeathEffect>().enabled);
			Assert.True(GameManager.instance.gameOverFlag);
			Game.Wait(3.9f);
			Assert.False(Game.Active("GameOverScreen"));
			Game.Wait(0.2f);
			Assert.True(Game.Active("GameOverScreen"));
			Game.Wait(2f);
			Assert.True(Rider.distanceCovered > GameManager.instance.levelDistance); // ridden on past the end: still no win
			Assert.False(Game.Active("LevelCompleteScreen"));
			// The lost run leaves currentLevel at 1.
			Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
			Game.NoExceptions();
		}

		// ---- the rules they rest on ----

		[Fact]
		public void TheGroundPushComesInSpeedBandsOfTopSpeed()
		{
			Play();
			// 4× below a quarter of topSpeed 200, 3× to a third, 2× to a half, 1× above 1/1.8 (a push is 50 × n × 0.02).
			foreach (var (speed, push) in new[] { (20f, 4f), (60f, 3f), (80f, 2f), (150f, 1f) })
			{
				// Worked bands for topSpeed 200: 20 is under 50, so 4×; 60 lies between 50 and
				// 66.7, so 3×; 80 lies between 66.7 and 100, so 2×; 150 is above 111.1, so 1×.
				// Putting twice around eight steps clears any push already under way, and up to
				// three steps wait for the next push.
				Put(0f, speed);
				Host.Step(8);
				Put(0f, speed);
				for (int i = 0; i < 3 && Body.velocity.z == speed; i++) Host.Step();
				Assert.Equal(speed + push, Body.velocity.z, 3);
			}
			Game.NoExceptions();
		}

		[Fact]
		public void InTheAirGravityGrowsWithHeightAndTheBrakeStopsAtAQuarterOfTopSpeed()
		{
			Play();
			Put(40f, 200f);
			Host.Step(8); // the pushes started on the ground are spent
			Put(40f, 200f);
			Host.Step(2);
			Assert.False(Rider.isGrounded);
			// At height 40, gravity is -9.8 - 26 = -35.8, checked to whole units.
			Assert.Equal(-9.8f - 0.65f * 40f, Physics.gravity.y, 0);
			Assert.True(Body.velocity.z <= 180.01f); // a tenth off each physics step
			// 45 is under a quarter of 200, which is 50, so the brake leaves it alone.
			Put(40f, 45f);
			Host.Step(2);
			Assert.Equal(45f, Body.velocity.z, 3);
			Transform follower = Part("InputFollower");
			float x = follower.localPosition.x;
			// Six steps of full left input: air steering at 25 a second moves the follower 2.5,
			// against 1.5 on the ground.
			Host.SetAxis("Horizontal", -1f);
			Host.Step(6);
			Host.SetAxis("Horizontal", 0f);
			Assert.Equal(-25f * 0.1f, follower.localPosition.x - x, 2); // faster in the air
			Game.NoExceptions();
		}

		[Fact]
		public void SlowMotionWidensTheSteeringClampAndTheLeftLimitHolds()
		{
			Play();
			Touchpad pad = Game.Find<Touchpad>("Touchpad");
			// At half time scale, ten drags of -100 reach -150, which is 75 / 0.5.
			Time.timeScale = 0.5f;
			Drag(pad, -100f, 10);
			Assert.Equal(-150f, Body.velocity.x, 0);
			Time.timeScale = 1f;
			// The mirror of the right limit: -20 is pulled to -13.499 in one step.
			Rider.transform.position = new Vector3(-20f, 0f, Rider.transform.position.z);
			Host.Step();
			Assert.Equal(-13.499f, Rider.transform.position.x, 2);
			Game.NoExceptions();
		}

		[Fact]
		public void SideBoostsPushAndPropsScatter()
		{
			Play();
			float z = Body.velocity.z;
			// The left boost sets sideways speed 20 and takes 1 off forward speed. The right
			// boost, touched as Stay, sets -20.
			Device.Touch("leftBoost");
			Assert.Equal(new Vector3(20f, Body.velocity.y, z - 1f), Body.velocity);
			Device.Touch("rightBoost", "Stay");
			Assert.Equal(-20f, Body.velocity.x);

			// Each prop touch changes one named body: Crate3 to mass 0.2, Rock2 to mass 2, and
			// Barrel1 sent forward at 80. 1.6 s later both prop groups are gone.
			Device.Touch("prop");
			Assert.Equal(0.2f, Part("Crate3").GetComponent<Rigidbody>().mass);
			Device.Touch("prop2");
			Assert.Equal(2f, Part("Rock2").GetComponent<Rigidbody>().mass);
			Device.Touch("propTrigger");
			Assert.Equal(80f, Part("Barrel1").GetComponent<Rigidbody>().velocity.z, 3);
			Game.Wait(1.6f);
			Assert.Null(Host.Find("Crates", true));
			Assert.Null(Host.Find("Rocks", true));
			Game.NoExceptions();
		}

		[Theory]
		[InlineData(1, "Lean", 2)]          // top: the body tilts about z
		[InlineData(2, "FrontHandle", 1)]   // bike: the handle turns
		[InlineData(3, "SteeringWheel", 2)] // car: the steering wheel turns
		[InlineData(4, "FrontHandle", 1)]   // tricycle
		public void EachVehicleLeansWithTheSidewaysSpeed(int player, string part, int axis)
		{
			// player picks the vehicle. Axis 1 reads the part's y angle and 2 its z angle.
			Play(1, player);
			Touchpad pad = Game.Find<Touchpad>("Touchpad");
			Transform leaned = Part(part);
			// Forty frames of 3 px drags hold the lean at 20 degrees, with the rider's x lean
			// between 18 and 20. 1.2 s without drags brings the part back to 0.
			Drag(pad, 3f, 40);
			Assert.Equal(20f, Mathf.Abs(Signed(axis == 1 ? leaned.localEulerAngles.y : leaned.localEulerAngles.z)), 0);
			Assert.InRange(Part("Character").eulerAngles.x, 18f, 20f); // the rider leans too, toward 20
			Game.Wait(1.2f);
			Assert.Equal(0f, Signed(axis == 1 ? leaned.localEulerAngles.y : leaned.localEulerAngles.z), 0);
			Game.NoExceptions();
		}

		[Fact]
		public void OnTheHomeScreenTheDemoRideSwaysAndTheStartingRoadsLoop()
		{
			// Without Play, the demo ride steers left by itself and the help hand follows it past
			// -20 within 3.5 s.
			Game.Start();
			Transform hand = Part("HelpHand"), road1 = Part("StartingRoad1"), road2 = Part("StartingRoad2");
			Game.Wait(3.5f);
			Assert.True(Body.velocity.x < -5f);
			Assert.True(hand.localPosition.x < -20f);
			Assert.Equal(4000f, road1.position.z);
			// A road-spawn touch moves StartingRoad1 656.5 past StartingRoad2. A second touch at
			// once leaves it there.
			Device.Touch("roadSpawn");
			Assert.Equal(road2.position.z + 656.5f, road1.position.z);
			Device.Touch("roadSpawn");
			Assert.Equal(road2.position.z + 656.5f, road1.position.z); // once per 2 s
			Game.NoExceptions();
		}

		[Fact]
		public void EffectsPulseTheBloomSwingTheGlowAndLightTheRoad()
		{
			Game.Start();
			// At launch the bloom is above 0.5 with a yellow threshold. After 2 s it sits at 0.5,
			// white, with BloomLerp off.
			Assert.True(Bloom.instance.bloomIntensity > 0.5f);
			Assert.Equal(Color.yellow, Bloom.instance.bloomThresholdColor);
			Renderer arch = Part("Arch").GetComponent<Renderer>();
			Color glow = arch.material.GetColor("_MKGlowTexColor");
			Game.Wait(2f);
			Assert.Equal(0.5f, Bloom.instance.bloomIntensity);
			Assert.False(Part("BloomPulse").GetComponent<BloomLerp>().enabled);
			Assert.Equal(Color.white, Bloom.instance.bloomThresholdColor);
			Assert.NotEqual(glow, arch.material.GetColor("_MKGlowTexColor"));

			Game.Tap("PlayButton");
			Game.Wait(1.1f);
			Material road = Part("RoadGlow").GetComponent<MatColorChangeScript>().roadMat;
			// A boost turns the road glow yellow within 0.2 s and cyan again by 1.9 s.
			Device.Touch("boost");
			Game.Wait(0.2f);
			Assert.Equal(Color.yellow, road.GetColor("_MKGlowTexColor"));
			Game.Wait(1.7f);
			Assert.Equal(Color.cyan, road.GetColor("_MKGlowTexColor"));

			Renderer brick = Part("Brick2").GetComponent<Renderer>();
			// A touched brick glows yellow at once and cyan again 1.4 s later.
			Device.Touch(Device.Player(), brick.gameObject);
			Assert.Equal(Color.yellow, brick.material.GetColor("_MKGlowTexColor"));
			Game.Wait(1.4f);
			Assert.Equal(Color.cyan, brick.material.GetColor("_MKGlowTexColor"));

			Transform camera = Camera.main.transform, body = Part("OppBody");
			// Both triggers must be handled: the shake rocks the camera left first, and the
			// opponent starts flickering and wobbling.
			Assert.True(Device.Touch("CameraShake"));
			Assert.True(Device.Touch("StartMovement"));
			Assert.True(body.GetComponent<LattuFlickeringEffect>().enabled);
			Game.Wait(0.15f);
			Assert.True(camera.localPosition.x < -0.01f); // rocked to the left first
			Assert.NotEqual(0f, Signed(body.eulerAngles.z), 1); // the opponent wobbles
			Game.NoExceptions();
		}

		[Fact]
		public void TheComboBarFillsByHalvesAndTheMultiplierLightsItsEffect()
		{
			Play();
			Image bar = Game.Find<Image>("MultiplierFillBar");
			// Each ring adds 0.5 to the bar from 0.1, so one ring shows 0.6 and the second fills
			// it, raising the multiplier to 2.
			PickUp(1);
			Assert.Equal(0.6f, bar.fillAmount, 3);
			Assert.False(Game.Active("MultiplierBlast"));
			PickUp(2);
			Assert.Equal(2, ScoreManager.instance.multiplier);
			Assert.True(Game.Active("MultiplierBlast"));
			Assert.True(Game.Active("MultiplierEffectX2"));
			Assert.False(Game.Active("MultiplierEffectX3"));
			// One second later the bar is back at 0.1 and the blast is hidden.
			Game.Wait(1f);
			Assert.Equal(0.1f, bar.fillAmount, 3);
			Assert.False(Game.Active("MultiplierBlast"));
			PickUp(3);
			PickUp(4);
			Game.Wait(0.5f);
			Assert.True(Game.Active("MultiplierEffectX3"));
			Assert.True(Game.Find<Text>("MultiplierText").color.b < 0.5f); // turning yellow
			Assert.Equal(1, GameStatistics.Reach_X3_Speed_X_Times);
			// After 5 s the combo has ended. Four rings climb to x3 again and the count rises to
			// 2.
			Game.Wait(5f);
			for (int k = 5; k <= 8; k++) PickUp(k);
			Assert.Equal(2, GameStatistics.Reach_X3_Speed_X_Times); // a new combo counts again
			Game.NoExceptions();
		}

		[Fact]
		public void EnergyHoldsInTheAirAndARollOnCutsOnceASecond()
		{
			Play();
			Transform fill = Game.Find<EnergyLevel>("Timer").scalePointTimer;
			// Lifted to 40 where it stands, at forward speed 40.
			Put(40f, 40f, Rider.transform.position.z);
			Host.Step(2);
			float air = fill.localScale.x;
			// 0.3 s in the air leaves the fill unchanged.
			Game.Wait(0.3f);
			Assert.Equal(air, fill.localScale.x);
			Device.Touch("Opponent");
			Host.Step();
			// The roll-on halves the fill, and twenty more steps must not halve it again.
			Assert.Equal(air / 2f, fill.localScale.x, 3);
			Host.Step(20); // the roll-on flag stays up 0.7 s
			Assert.Equal(air / 2f, fill.localScale.x, 3);
			Game.NoExceptions();
		}
	}
}
