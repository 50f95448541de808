using UnityEngine;

namespace Player
{
	/// <summary>
	/// The levels: one small room every playable scene shares (PlayableScene), built for each "Level*" scene, with the
	/// level's own pieces (coins, a hazard, a launch pad, a bumper, the exit). World units, y up, z 0; the camera shows
	/// x -13.6..13.6 and y -3..17 and does not move (its bounds hold it there):
	///   Floor     top y 0, x -12..4            WallLeft  face x -12, y -3..17     WallRight face x 12, y 4..17
	///   Ledge     top y 4, x 8..12             Exit      x 9..10, y 4..6 (on the ledge)
	///   pit       x 4..8, open below and under the ledge: falling in leaves the screen
	///   initPos   (-6, 3): the player warps in there and lands standing at (-6, 1.03)
	///   coins     y 1 at x -3 (5), -2 (25), -1 (50)       Spike (hazard) x -7..-5, y 11..12 (over initPos)
	///   Offblast  pad x -9.75..-8.25, y 0..0.3 (launch straight up)   Bumper x 1.5..2.5, y 5.5..6.5
	/// </summary>
	public static partial class Scenes
	{
		/// <summary>Story pieces placed in levels (Scenes.Tutorial.cs), after the level's own.</summary>
		static partial void LevelStory(string name);

		static partial void Level(string name)
		{
			PlayableScene(name);
			Coin(CoinType.coin, -3);
			Coin(CoinType.bag, -2);
			Coin(CoinType.bar, -1);
			var spike = Block("Spike", new Vector3(-6, 11.5f, 0), new Vector3(2, 1, 2), "Hazzard");
			spike.tag = "Spike";
			var pad = Block("Offblast", new Vector3(-9, 0.15f, 0), new Vector3(1.5f, 0.3f, 1), "Offblast");
			pad.collider.isTrigger = true;
			pad.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Offblast", color = new Color(0.2f, 0.3f, 0.4f, 1) };
			Add(pad, "OffblastTrigger");
			// the bumper acts by collision only: on a layer the player's rays skip, they do not stop the player before it.
			// Its speed is negative: Bumper keeps the velocity it is handed going the same way, as Unity hands it over after
			// its solver (already leaving); the stand-in sends the messages before its solver and hands over the incoming one,
			// so the sign turns it out.
			Add(Block("Bumper", new Vector3(2, 6, 0), Vector3.one, "Feet"), "Bumper", ("speed", -24f));
			LevelStory(name);
		}

		/// <summary>
		/// The common part of every playable scene: the managers (when the scene is entered without Logo), the room,
		/// the player, initPos, the Exit, the Main Camera with its "Boss Camera", Options, ScoreManager and the effects
		/// (Scenes.Effects.cs). Returns the player.
		/// </summary>
		public static GameObject PlayableScene(string name)
		{
			Managers();
			Block("Floor", new Vector3(-4, -0.5f, 0), new Vector3(16, 1, 2));
			Block("WallLeft", new Vector3(-12.5f, 7, 0), new Vector3(1, 20, 2));
			Block("WallRight", new Vector3(12.5f, 10.5f, 0), new Vector3(1, 13, 2));
			Block("Ledge", new Vector3(10, 3.5f, 0), new Vector3(4, 1, 2));
			var exit = Block("Exit", new Vector3(9.5f, 5, 0), new Vector3(1, 2, 1), "Exit");
			exit.tag = "Exit";
			exit.collider.isTrigger = true;
			new GameObject("initPos") { tag = "initPos" }.transform.position = new Vector3(-6, 3, 0);
			LevelCamera();
			Add(new GameObject("Options"), "Options");
			Add(new GameObject("ScoreManager"), "ScoreManager");
			Effects(name);
			return PlayerObject();
		}

		/// <summary>A solid block (BoxCollider on a scaled transform), tagged and layered "Level" unless given a layer.</summary>
		static GameObject Block(string name, Vector3 center, Vector3 size, string layer = "Level")
		{
			var go = new GameObject(name) { layer = LayerMask.NameToLayer(layer) };
			if (layer == "Level") go.tag = "Level";
			go.transform.position = center;
			go.transform.localScale = size;
			go.AddComponent<BoxCollider>();
			return go;
		}

		/// <summary>A trigger box on the Feet layer (the player's rays skip it, so only the trigger acts).</summary>
		static GameObject Trigger(string name, Vector3 center, Vector3 size)
		{
			var go = Block(name, center, size, "Feet");
			go.collider.isTrigger = true;
			return go;
		}

		/// <summary>A coin trigger at (x, 1).</summary>
		static void Coin(CoinType type, float x) => Add(Trigger("Coin" + type, new Vector3(x, 1, 0), Vector3.one), "CoinTrigger", ("type", type));

		/// <summary>The Main Camera (orthographic view 20 high) following the player inside the bounds UpLeft/DownRight.</summary>
		static void LevelCamera()
		{
			var up = new GameObject("UpLeft");
			up.transform.position = new Vector3(-13, 17, 0);
			var down = new GameObject("DownRight");
			down.transform.position = new Vector3(13, -3, 0);
			var upLeft = up.AddComponent<CameraVolume>();
			var downRight = down.AddComponent<CameraVolume>();
			var cam = MainCamera();
			cam.orthographicSize = 10;
			cam.transform.position = new Vector3(0, 7, -10);
			Add(cam.gameObject, "CameraControl", ("upLeft", upLeft), ("downRight", downRight), ("picktype", ControlType.FREEMODE));
			var boss = new GameObject("Boss Camera");
			boss.transform.parent = cam.transform;
			boss.transform.localPosition = Vector3.zero;
			Add(boss, "CameraBoss", ("upLeft", upLeft), ("downRight", downRight));
		}

		/// <summary>
		/// The player: Rigidbody, CapsuleCollider (radius 0.5, height 2), the tuning (SpeedStats, UpgradeStats by shop level
		/// 0-3), the state machine and its sensors, JoyInput (off: PlayerStateMaster turns it on when the pad is in use),
		/// and the model's parts the code looks up by name (TestOverrideTransform holds its body's local rotation).
		/// </summary>
		static GameObject PlayerObject()
		{
			var p = new GameObject("Player") { tag = "Player" };
			p.transform.position = new Vector3(-6, 3, 0);
			var body = p.AddComponent<Rigidbody>();
			body.mass = 2;
			body.constraints = RigidbodyConstraints.FreezeRotation;
			p.AddComponent<CapsuleCollider>();
			Add(p, "SpeedStats", ("minJumpSpeed", 10f), ("maxAirSpeed", 1f), ("wallJumpSpeedX", 12f), ("wallJumpSpeedY", 18f),
				("burstVelScale", 2f), ("idleSmooth", 10f), ("maxAirDiveSpeed", 20f), ("airDiveSpeed", new[] { 60f }),
				("offblastExplosion", 14f), ("offblastDuration", 0.5f), ("maxOffblast", 20f), ("wallGravity", -2f),
				("runMode", ForceMode.Acceleration), ("airMode", ForceMode.Acceleration), ("jumpMode", ForceMode.Impulse),
				("normalMaterial", new PhysicMaterial()), ("burstMaterial", new PhysicMaterial()));
			Add(p, "UpgradeStats", ("debugMode", false), ("speed", new[] { 10f, 12f, 14f, 16f }), ("burst", new[] { 4f, 3.5f, 3f, 2.5f }),
				("wallGrip", new[] { 1f, 1.5f, 2f, 2.5f }), ("jump", new[] { 20f, 25f, 30f, 35f }), ("airDive", new[] { true }),
				("thrustSpeed", new[] { 20f, 22f, 24f, 26f }), ("wallComboSpeed", new[] { 5f, 6f, 7f, 8f }));
			Add(p, "PlayerStateMaster", ("maxFloat", 1f));
			((Behaviour)Add(p, "JoyInput")).enabled = false;
			Add(p, "DetectFloor3", ("rayLenght", 0.6f), ("rayLenghtCeil", 0.52f), ("offset", 0.5f));
			Add(p, "DetectWall", ("rayLen", 0.6f), ("offset", 0.65f));
			Add(p, "BurstRays", ("rayLenght", 0.85f), ("straightRayLenght", 0.95f), ("straightOffset", 0.3f));
			Add(p, "ClingRays");
			var model = Part(p, "escapist", new Vector3(0, -1, 0));
			model.AddComponent<Animation>();
			Add(model, "TestOverrideTransform", ("tName", "Bip001"));
			var bip = Part(model, "Bip001", Vector3.zero);
			bip.AddComponent<MeshRenderer>();
			foreach (var bone in new[] { "Bip001 L Calf", "Bip001 R Calf", "Bip001 L Clavicle", "Bip001 R Clavicle" })
				Part(bip, bone, Vector3.zero);
			Part(p, "escapist@burst_ball", Vector3.zero).AddComponent<MeshRenderer>();
			return p;
		}

		static GameObject Part(GameObject parent, string name, Vector3 local)
		{
			var go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.transform.localPosition = local;
			return go;
		}
	}
}
