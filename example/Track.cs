// One of each track script of src/ (obstacles and effects), placed along the road of a level.
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace Example
{
	/// <summary>
	/// The road's obstacles and effects, one piece every Step along z from First, standing on the road surface at
	/// height Surface. Deadly parts are tagged "dead" with solid colliders (the rider's LattuCollision takes the
	/// collision); a piece the player sets off has a trigger across the road just before it, tagged as its script
	/// checks, so Device.Touch(tag) sets it off. Turning directions alternate with the level number. Needs from the
	/// level: the camera tagged "MainCamera" built before Track.Build (CamShakeEffect.cam, ThrowObstacles.mainCam;
	/// LookAtScript and TriggerEvent's shake find it themselves) and a GameManager (AxisRotationScript); a Bloom is
	/// made here only if none exists yet.
	/// </summary>
	public static class Track
	{
		public const float First = -150f, Step = 30f, Width = 27f, Surface = 0.5f;
		/// <summary>The z just past the last piece.</summary>
		public static float End { get; private set; }

		static Transform root;
		static float z;

		public static void Build(Transform road, int level)
		{
			root = road != null ? road : Example.Build.Obj("Track").transform;
			z = First;
			bool left = level % 2 == 1;
			GameObject cam = Camera.main != null ? Camera.main.gameObject : null;

			// Effects: bricks that flash when ridden over (MovementController, "MatObjects"), the road glow that the
			// boost pad turns yellow, a glowing arch, one bloom pulse.
			Transform p = Piece("GroundBricks");
			p.gameObject.AddComponent<ColorRefGroundBricks>();
			for (int i = 0; i < 5; i++)
				Part("Brick" + i, p, new Vector3(5.4f * i - 10.8f, 0f, 0f), new Vector3(5.4f, 0.2f, 5f), "MatObjects").GetComponent<BoxCollider>().isTrigger = true;

			p = Piece("RoadGlow");
			MatColorChangeScript glow = p.gameObject.AddComponent<MatColorChangeScript>();
			glow.fromMat = Example.Build.Material("RoadGlow");
			glow.toMat = Example.Build.Material("RoadGlowJump");
			Visual("StripLeft", p, new Vector3(-13.5f, 0f, 0f), new Vector3(0.5f, 0.1f, Step)).sharedMaterial = glow.fromMat;
			Visual("StripRight", p, new Vector3(13.5f, 0f, 0f), new Vector3(0.5f, 0.1f, Step)).sharedMaterial = glow.fromMat;

			p = Piece("GlowArch");
			Visual("Arch", p, new Vector3(0f, 12f, 0f), new Vector3(Width, 1f, 1f)).gameObject.AddComponent<GlowColorLerp>();

			p = Piece("BloomPulse");
			if (UnityEngine.Object.FindObjectOfType<Bloom>() == null) Example.Build.Add<Bloom>("Bloom", root);
			BloomLerp bloom = p.gameObject.AddComponent<BloomLerp>();
			bloom.minRange = 0.5f;
			bloom.maxRange = 1.5f;
			BloomThresholdLerp threshold = p.gameObject.AddComponent<BloomThresholdLerp>();
			threshold.minRange = 0.25f;
			threshold.maxRange = 0.75f;
			threshold.toColour = Color.yellow;

			// Obstacles set off by their trigger (MoveCubeTrigger, by the trigger's tag).
			p = Piece("DroppingCube");
			Mover(p, "Hurdles", Part("DropCube", p, new Vector3(0f, 15f, 0f), new Vector3(8f, 4f, 4f))).yRange = p.position.y + 2f;

			p = Piece("BouncingCube");
			MoveCubeTrigger bounce = Mover(p, "Hurdles", Part("BounceCube", p, new Vector3(0f, 12f, 0f), new Vector3(8f, 4f, 4f)));
			bounce.newArrangement = bounce.usePingPong = true;
			bounce.yRange = 2f;
			bounce.effectType = iTween.EaseType.easeInOutSine;

			p = Piece("RotatingCannons");
			RotatingCannons cannons = Add<RotatingCannons>("CannonTower", p, new Vector3(0f, 3f, 0f));
			cannons.enabled = false;
			cannons.rotateLeft = left;
			cannons.rotateRight = !left;
			cannons.rotatingCube = Part("RotatingCube", cannons.transform, Vector3.zero, new Vector3(3f, 3f, 3f));
			cannons.cannonHandle = Part("CannonHandle", cannons.transform, new Vector3(0f, 3f, 0f), new Vector3(16f, 1f, 1f));
			Mover(p, "RotatingCannons", cannons.transform);

			p = Piece("SwingingCannon");
			RotatingCannonsCoroutine swing = Add<RotatingCannonsCoroutine>("SwingCannon", p, new Vector3(0f, 2f, 0f));
			swing.enabled = false;
			swing.LeftRotation = left;
			swing.RightRotation = !left;
			Part("SwingCannonBarrel", swing.transform, new Vector3(0f, 0f, 4f), new Vector3(1.5f, 1.5f, 8f));
			Mover(p, "CustomizedRotatingCannons", swing.transform).cannonMotion = true;

			p = Piece("HammerCannon");
			HammerCannons spin = Add<HammerCannons>("HammerCannonBase", p, Vector3.zero);
			spin.enabled = false;
			spin.rotateLeft = left;
			spin.rotateRight = !left;
			spin.cannonHandle = Arm("HammerCannonHandle", spin.transform, new Vector3(0f, 9f, 0f), new Vector3(0f, -7f, 0f));
			Mover(p, "180RC", spin.transform);

			p = Piece("Hammer");
			HammerEffect hammer = Add<HammerEffect>("HammerBase", p, Vector3.zero);
			hammer.enabled = false;
			hammer.rotateLeft = left;
			hammer.rotateRight = !left;
			hammer.handle = Arm("HammerHandle", hammer.transform, new Vector3(0f, 10f, 0f), new Vector3(0f, -8f, 0f));
			Mover(p, "HammerCannons", hammer.transform);

			p = Piece("RollingGauge");
			RotatingRollingGuage gauge = Part("Gauge", p, new Vector3(-8f, 2f, 0f), new Vector3(8f, 4f, 4f)).gameObject.AddComponent<RotatingRollingGuage>();
			gauge.rotateLeft = left;
			gauge.rotateRight = !left;
			Mover(p, "RollingGuage", gauge.transform).xRange = p.position.x + 8f;

			p = Piece("SlidingCylinder");
			Mover(p, "MovingCylinders", Part("SlideCylinder", p, new Vector3(-8f, 2f, 0f), new Vector3(4f, 4f, 4f))).xRange = p.position.x + 8f;

			p = Piece("SwingingCylinder");
			MoveCubeTrigger cylinder = Mover(p, "MovingCylinders", Part("SwingCylinder", p, new Vector3(0f, 2f, 0f), new Vector3(4f, 4f, 4f)));
			cylinder.cylinderMotion = true;
			cylinder.xRangeLeft = p.position.x + 8.5f;
			cylinder.xRangeRight = p.position.x - 8.5f;

			// Obstacles that move from the start.
			p = Piece("TurningCannon");
			NewRotatingCannons turn = Add<NewRotatingCannons>("TurnCannon", p, new Vector3(0f, 2f, 0f));
			turn.clockWiseDirection = left;
			turn.antiClockWiseDirection = !left;
			Part("TurnCannonBarrel", turn.transform, new Vector3(0f, 0f, 4f), new Vector3(1.5f, 1.5f, 8f));

			p = Piece("SwingingHammers");
			NewHammerEffect swingHammer = Arm("SwingHammer", p, new Vector3(-6f, 10f, 0f), new Vector3(0f, -8f, 0f)).gameObject.AddComponent<NewHammerEffect>();
			swingHammer.rotateLeft = left;
			swingHammer.rotateRight = !left;
			Arm("PingPongHammer", p, new Vector3(6f, 10f, 0f), new Vector3(0f, -8f, 0f)).gameObject.AddComponent<NewHammerEffect>().pingPong = true;

			p = Piece("RotatingHammer");
			RotatingHammer rotating = Add<RotatingHammer>("RotatingHammerBase", p, Vector3.zero);
			rotating.rotateLeft = left;
			rotating.rotateRight = !left;
			rotating.cannonHandle = Arm("RotatingHammerHandle", rotating.transform, new Vector3(0f, 8f, 0f), new Vector3(0f, -6f, 0f));

			p = Piece("SideRoller");
			SideRolling roller = Part("Roller", p, new Vector3(0f, 2f, 0f), new Vector3(4f, 4f, 4f)).gameObject.AddComponent<SideRolling>();
			roller.leftRange = p.position.x - 8f;
			roller.rightRange = p.position.x + 8f;

			p = Piece("SlidingDoors");
			Part("DoorLeft", p, new Vector3(-9f, 4f, 0f), new Vector3(4f, 8f, 1f)).gameObject.AddComponent<SlidingDoorEffect>().scaleX = 9f;
			Part("DoorRight", p, new Vector3(9f, 4f, 0f), new Vector3(4f, 8f, 1f)).gameObject.AddComponent<SlidingDoorEffect>().scaleX = 9f;

			p = Piece("RotatingBar");
			RotationScript bar = Part("Bar", p, new Vector3(0f, 1.5f, 0f), new Vector3(20f, 1f, 1f)).gameObject.AddComponent<RotationScript>();
			bar.clockWiseDirection = left;
			bar.antiClockWiseDirection = !left;

			p = Piece("Windmill");
			AxisRotationScript mill = Add<AxisRotationScript>("WindmillHub", p, new Vector3(0f, 12f, 0f));
			mill.rotateInZ = true;
			mill.clockWiseDirection = left;
			mill.antiClockWiseDirection = !left;
			Part("BladeA", mill.transform, Vector3.zero, new Vector3(22f, 2f, 1f));
			Part("BladeB", mill.transform, Vector3.zero, new Vector3(2f, 22f, 1f));

			p = Piece("RollingTop");
			LattuRotPos top = Add<LattuRotPos>("DriftingTop", p, new Vector3(left ? -4f : 4f, 1f, 0f));
			top.tag = "dead";
			top.gameObject.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
			foreach (string part in new[] { "TopBody", "TopFace", "TopName", "TopLattu" }) Visual(part, top.transform, Vector3.zero, Vector3.one);

			// Triggered pieces with their own scripts.
			p = Piece("HideAndSeek");
			HideAndSeek seek = Trigger<HideAndSeek>(p, "HideAndSeek");
			seek.object1 = Arm("Flap1", p, new Vector3(-9f, 0f, 0f), new Vector3(0f, 3f, 0f));
			seek.object2 = Arm("Flap2", p, Vector3.zero, new Vector3(0f, 3f, 0f));
			seek.object3 = Arm("Flap3", p, new Vector3(9f, 0f, 0f), new Vector3(0f, 3f, 0f));
			seek.object1.rotation = seek.object3.rotation = Quaternion.Euler(0f, 0f, 90f);
			seek.obj2RotZ = 90f;

			p = Piece("HorrorTrees");
			TriggerChecker checker = Trigger<TriggerChecker>(p, "HorrorTree");
			checker.horrorTrees = new Transform[2];
			for (int i = 0; i < 2; i++)
			{
				HorrorTreeEffect tree = Part("Tree" + i, p, new Vector3(i == 0 ? -7f : 7f, 30f, 0f), new Vector3(3f, 12f, 3f)).gameObject.AddComponent<HorrorTreeEffect>();
				tree.enabled = false;
				tree.yRange = p.position.y + 6f;
				checker.horrorTrees[i] = tree.transform;
			}

			p = Piece("PeacockFeathers");
			PeacockFeathersEffect fan = Add<PeacockFeathersEffect>("Feathers", p, Vector3.zero);
			fan.leftToRight = left;
			fan.rightToLeft = !left;
			fan.cardObjects = new Transform[7];
			for (int i = 0; i < 7; i++) fan.cardObjects[i] = Arm("Card" + i, fan.transform, new Vector3(3f * i - 9f, 0f, 0f), new Vector3(0f, 5f, 0f));
			fan.gameObject.AddComponent<Animation>().clip = new AnimationClip { name = "CardAnim" };
			Trigger<TriggerAnimationScript>(p, "TriggerAnimation").animObject = fan.gameObject;

			p = Piece("RockDrop");
			SpawnObjectScript spawn = Trigger<SpawnObjectScript>(p, "SpawnObject");
			GameObject rock = Host.Prefab("FallingRock");
			rock.transform.localScale = new Vector3(4f, 4f, 4f);
			Example.Build.Renderer<MeshRenderer>(rock, "FallingRock");
			spawn.spawnObjectsPrefab = rock.transform;
			spawn.ZSpacing = new Vector3(0f, 40f, 30f);
			spawn.DropEffect = spawn.RotateObjFlag = true;

			p = Piece("CrateStack");
			TriggerEvent crates = Event(p, TriggerEvent.SelectFeature.addPhysics, null);
			crates._applyPhysics.physicsObjects = new GameObject[3];
			for (int i = 0; i < 3; i++) crates._applyPhysics.physicsObjects[i] = Part("PhysicsCrate" + i, p, new Vector3(4f * i - 4f, 1.5f, 0f), new Vector3(3f, 3f, 3f)).gameObject;
			crates._applyPhysics.physicsDelay = 0.2f;
			crates._particleEffect.particelEffect = Example.Build.Obj("Dust", p, false);
			crates._particleEffect.particelEffect.AddComponent<KillParticleEffect>();
			crates._particleEffect.particleDelay = 0.1f;
			crates.cameraShake = true;

			p = Piece("AnimatedGate");
			Transform gate = Part("Gate", p, new Vector3(0f, 4f, 0f), new Vector3(Width, 8f, 1f));
			gate.gameObject.AddComponent<Animation>().clip = new AnimationClip { name = "Take 001" };
			Event(p, TriggerEvent.SelectFeature.playAnimation, gate);

			p = Piece("VanishingWall");
			Event(p, TriggerEvent.SelectFeature.HideGameObject, Part("Wall", p, new Vector3(0f, 4f, 0f), new Vector3(Width, 8f, 1f)))._hideObject.hide_delay = 0.3f;

			p = Piece("CameraShake");
			Trigger<CamShakeEffect>(p, "CameraShake").cam = cam;

			// Pieces that act without the player: a thrower (mouse click), a billboard facing the camera once the
			// game runs, markers whose meshes turn off, and the road sets spawned at z 0 and 487 (plain surfaces, not
			// "ground", so the level's collapsing stretch still gives way).
			p = Piece("ObstacleThrower");
			Add<ThrowObstacles>("Thrower", p, new Vector3(0f, 6f, 0f)).mainCam = cam != null ? cam.transform : null;

			p = Piece("Billboard");
			Visual("Board", p, new Vector3(0f, 12f, 0f), new Vector3(8.7f, 9.5f, 1f)).gameObject.AddComponent<LookAtScript>();

			p = Piece("HiddenMarkers");
			p.gameObject.AddComponent<MeshOffInHeirarchy>();
			for (int i = 0; i < 3; i++) Visual("Marker" + i, p, new Vector3(6f * i - 6f, 0.1f, 0f), new Vector3(2f, 0.1f, 2f));

			p = Piece("RoadSpawner");
			SetSpawner spawner = p.gameObject.AddComponent<SetSpawner>();
			spawner.RoadParent = root;
			spawner.roads = new Transform[2];
			for (int i = 0; i < 2; i++)
			{
				spawner.roads[i] = Host.Prefab("RoadSet" + i).transform;
				Visual("RoadSurface", spawner.roads[i], Vector3.zero, new Vector3(Width, 1f, 487f));
			}
			End = z;
		}

		// The next piece's root, Step further along the road.
		static Transform Piece(string name)
		{
			Transform piece = Example.Build.Obj(name, root, new Vector3(0f, Surface, z)).transform;
			z += Step;
			return piece;
		}

		static T Add<T>(string name, Transform parent, Vector3 at) where T : Component
		{
			return Example.Build.Obj(name, parent, at).AddComponent<T>();
		}

		// A visible block (a renderer with its own placeholder material).
		static Renderer Visual(string name, Transform parent, Vector3 at, Vector3 size)
		{
			GameObject go = Example.Build.Obj(name, parent, at);
			go.transform.localScale = size;
			return Example.Build.Renderer<MeshRenderer>(go, name);
		}

		// A solid block with the tag, "dead" by default: touching it ends the run.
		static Transform Part(string name, Transform parent, Vector3 at, Vector3 size, string tag = "dead")
		{
			GameObject go = Visual(name, parent, at, size).gameObject;
			go.tag = tag;
			go.AddComponent<BoxCollider>();
			return go.transform;
		}

		// A pivot at `at` with a deadly head at `reach` from it, so turning the pivot swings the head.
		static Transform Arm(string name, Transform parent, Vector3 at, Vector3 reach)
		{
			Transform pivot = Example.Build.Obj(name, parent, at).transform;
			Part(name + "Head", pivot, reach, new Vector3(3f, 3f, 3f));
			return pivot;
		}

		// A trigger across the road just before the piece, tagged as the script on it checks.
		static T Trigger<T>(Transform piece, string tag) where T : Component
		{
			GameObject go = Example.Build.Obj(piece.name + "Trigger", piece, new Vector3(0f, 0f, -10f));
			go.tag = tag;
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(Width, 10f, 2f);
			return go.AddComponent<T>();
		}

		static MoveCubeTrigger Mover(Transform piece, string tag, Transform moved)
		{
			MoveCubeTrigger trigger = Trigger<MoveCubeTrigger>(piece, tag);
			trigger.droppingCube = moved;
			return trigger;
		}

		// A TriggerEvent with its serialized parts made, as the Inspector makes them.
		static TriggerEvent Event(Transform piece, TriggerEvent.SelectFeature feature, Transform target)
		{
			TriggerEvent e = Trigger<TriggerEvent>(piece, "TriggerEvent");
			e.selectFeature = feature;
			e.target = target;
			e._hideObject = new HideObject();
			e._particleEffect = new ParticleEffect();
			e._applyPhysics = new ApplyPhysics { physicsObjects = new GameObject[0] };
			e._playAnimation = new PlayAnimation { animation = new AnimationHelper[0] };
			return e;
		}
	}
}
