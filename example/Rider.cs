// The player prefabs of a level: one rider per character of PlayerList, as SelectedPlayerInitializer.playerPrefabs
// holds them. Every rider carries the scripts the spawner and the level expect; the vehicle part (and its lean
// script) differs by character: 0 top, 1 bike, 2 car, 3 tricycle, then again.
using UnityEngine;
using B = Example.Build;

namespace Example
{
	public static class Rider
	{
		// Prefabs are assets: built once and shared by every level load (rebuilt after Host.Reset destroys them).
		static GameObject[] prefabs;

		public static GameObject[] Prefabs()
		{
			if (prefabs != null && prefabs[0] != null) return prefabs;
			GameObject scoreEffect = Host.Prefab("ScoreEffect");
			scoreEffect.AddComponent<KillParticleEffect>().timeToKill = 1;
			prefabs = new GameObject[FirstScene.CharacterCount];
			for (int i = 0; i < prefabs.Length; i++) prefabs[i] = Build(i, FirstScene.CharacterNames[i], scoreEffect);
			return prefabs;
		}

		// Tagged "Player" (CustomSmoothFollow, BossFight, the opponent triggers look for it); the rigidbody is heavy so that
		// MovementController's air-brake impulse (-10 × velocity per fixed step) brakes instead of reversing the ride.
		static GameObject Build(int index, string name, GameObject scoreEffect)
		{
			GameObject root = Host.Prefab(name);
			root.tag = "Player";
			Rigidbody body = root.AddComponent<Rigidbody>();
			body.mass = 100f;
			body.constraints = RigidbodyConstraints.FreezeRotation;
			root.AddComponent<SphereCollider>();
			MovementController move = root.AddComponent<MovementController>();
			root.AddComponent<LattuCollision>();
			root.AddComponent<WheelCollision>(); // the rolling ball's own collider meets trigger obstacles tagged "dead"
			root.AddComponent<SartingRoadsLooper>();
			root.AddComponent<AutomatedBikeMovementScript>().enabled = false; // off so EnergyLevel stays on; the home screen turns it on
			root.AddComponent<OpponentCollision>(); // it acts only on the object tagged "Player"
			Transform t = root.transform;

			GameObject character = B.Obj("Character", t);
			B.Renderer<MeshRenderer>(character, "Rider" + index);
			character.AddComponent<Animation>(); // RIDING, LEFT, RIGHT
			character.AddComponent<AnimationHandling>().leftRightAnimation = index % 2 == 0;
			character.AddComponent<Bodymovement>().player = body;
			character.AddComponent<BoxCollider>().isTrigger = true;
			character.AddComponent<CharacterCollision>();
			root.AddComponent<PlayerFuseEffect>().playerModel = character;

			GameObject dummy = B.Obj("Dummy", t, false);
			dummy.AddComponent<Rigidbody>();

			// The vehicle flips on a boost (LattuPlayerRot); Lean carries the body-lean script; Top spins with the speed.
			GameObject vehicle = B.Obj("Vehicle", t);
			vehicle.AddComponent<MeshCollider>().enabled = false;
			Animator bikeAnimator = vehicle.AddComponent<Animator>();
			GameObject lean = B.Obj("Lean", vehicle.transform);
			GameObject top = B.Obj("Top", lean.transform);
			B.Renderer<MeshRenderer>(top, "Top" + index);
			top.AddComponent<LattuPlayerDeathEffect>().enabled = false;
			vehicle.AddComponent<LattuPlayerRot>().lattuObj = top.transform;
			B.Obj("Wheel", vehicle.transform).AddComponent<WheelControl>();
			Vehicle(index % 4, root, lean, character, dummy, vehicle);

			GameObject hand1 = B.Obj("HandAnim1", t), hand2 = B.Obj("HandAnim2", t);
			hand1.AddComponent<Animation>(); // HandAnim
			hand2.AddComponent<Animation>();
			GameObject namePlate = B.Obj("NamePlate", t, new Vector3(0f, 3f, 0f));
			B.Obj("FollowTarget", t, new Vector3(0f, 0f, 5f)).tag = "followTarget";
			GameObject cameraPoint = B.Obj("CameraPoint", t, new Vector3(0f, 8f, -25f));

			// The energy bar: named "Timer" (MissedOppDashEffect hides it by that name); a prefab cannot point at the scene's
			// camera, so it faces the camera's place behind the rider.
			EnergyLevel energy = B.Add<EnergyLevel>("Timer", t);
			energy.mainCamera = cameraPoint.transform;
			energy.scalePointTimer = B.Obj("TimerFill", energy.transform).transform;
			energy.LattuDeathEffectObj = top.transform;

			GameObject follower = B.Obj("InputFollower", t);
			follower.AddComponent<CharacterController>();
			follower.AddComponent<InputFollowerScript>();
			B.Add<RotationaLattuKeyboard>("KeyboardTilt", t);

			move.character = character;
			move.dummy = dummy;
			move.bike = vehicle;
			move.bikeAnimator = bikeAnimator;
			move.scoreEffect = scoreEffect;
			move.animObject = hand1;
			move.animObject2 = hand2;
			move.namePosPlane = namePlate;
			move.handAnimParticle = B.Obj("HandParticle", t);
			return root;
		}

		static void Vehicle(int kind, GameObject root, GameObject lean, GameObject character, GameObject dummy, GameObject vehicle)
		{
			Rigidbody body = root.GetComponent<Rigidbody>();
			Transform v = vehicle.transform;
			if (kind == 0)
			{
				lean.AddComponent<bodyController2>().player = body;
			}
			else if (kind == 1)
			{
				BikeBodyMovement bike = lean.AddComponent<BikeBodyMovement>();
				bike.player = body;
				bike.frontTyre = B.Obj("FrontTyre", v);
				bike.frontHandle = B.Obj("FrontHandle", v);
				BodyController wheelie = root.AddComponent<BodyController>(); // arrow keys tip the bike about its pivots
				wheelie.character = character;
				wheelie.dummy = dummy;
				wheelie.bike = vehicle;
				wheelie.frontPivot = B.Obj("FrontPivot", v).transform;
				wheelie.rearPivot = B.Obj("RearPivot", v).transform;
				root.AddComponent<BikeMovement>();
			}
			else if (kind == 2)
			{
				CarBodyMovement car = lean.AddComponent<CarBodyMovement>();
				car.player = body;
				car.steeringWheel = B.Obj("SteeringWheel", v).transform;
				car.FLTyre = B.Obj("FrontLeftTyre", v);
				car.FRTyre = B.Obj("FrontRightTyre", v);
			}
			else
			{
				TriBikeBodyMovement tri = lean.AddComponent<TriBikeBodyMovement>();
				tri.player = body;
				tri.frontTyre = B.Obj("FrontTyre", v);
				tri.frontHandle = B.Obj("FrontHandle", v);
			}
		}
	}
}
