using UnityEngine;

namespace Player
{
	/// <summary>
	/// The bosses, the set pieces and the burst ghost, added to the shared level room (Scenes.Level.cs) after Level(name):
	///   every level   the burst ghost "Stunt" (StuntStateMaster with its rays, PStuntTrail, PGhostFlash)
	///   Level1-2      the platform course: a pop-up saw left of the start, a crumbling floor (DestructableFloor) over the
	///                 pit's left half and an elevator in its right half up to the ledge, blinking platforms (one
	///                 BlinkingPlatSingle, a BlinkingGroup of two under a BlinkingPlatManager), AlphaBlock,
	///                 AlphaBlockArea and AlphaBlockAreaReverse over the floor, a MusicTrigger on the ledge
	///   Level1-3      the camera: a SetLimitPos and a CameraTrigger (CLAMP) over the launch pad, a CameraTrigger
	///                 (CONTINUE UP) on the floor; the top bound starts at the room's top, the spike is over the ledge
	///   Level1-4      enemy bullets: a Standart one crossing the room high up, a Seeker homing on the player, each with a
	///                 spark of the kind Bullet declares (PSpark2)
	///   Level1-Boss   TheWall chasing along one long floor to x 44, the camera following in x (FREEMODEX), a
	///                 WallTrigger with two DestroyObj props, WallDestroyedBrick bricks, the boss smoke, LabBossExit
	///   Level2-15     (level 32) the Mandragora rising under the room with its ChompTrigger objects, CallManDeath at
	///                 the floor's end, ManSpikeKill (inactive: nothing in the code switches it on, and live it swaps the
	///                 player to DEATH every step from about 6 s into the level, so the fight could never end), MotionBlur
	///                 on the camera
	///   Level3-15     (the last level) Mist with its bullets and MistTrigger zones, VaporFloor blocks over the pit,
	///                 MistFinalTrigger, the final chomp's trigger and FinalBossExit on the ledge, FinalMandragora in the pit
	/// The room's Exit object becomes the boss exit (LabBossExit, CallManDeath, FinalBossExit) in the boss levels, on the
	/// "Feet" layer like the other triggers, so the player's rays pass through it and it does not end the level as a goal.
	/// </summary>
	public static partial class Scenes
	{
		static partial void Bosses(string name)
		{
			Ghost();
			if (name == "Level1-2") PlatformCourse();
			else if (name == "Level1-3") CameraCourse();
			else if (name == "Level1-4") Bullets();
			else if (name == "Level1-Boss") WallBoss();
			else if (name == "Level2-15") MandragoraBoss();
			else if (name == "Level3-15") MistBoss();
		}

		static int L(string layer) => LayerMask.NameToLayer(layer);

		/// <summary>A child with a blank renderer (its material named as given).</summary>
		static GameObject Mesh(GameObject parent, string name, Vector3 local, string material = "mesh")
		{
			var go = Part(parent, name, local);
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = material };
			return go;
		}

		/// <summary>The room's Exit turned into a boss exit trigger at the given place.</summary>
		static GameObject BossExit(Vector3 center)
		{
			var exit = GameObject.Find("Exit");
			exit.layer = L("Feet");
			exit.transform.position = center;
			return exit;
		}

		/// <summary>
		/// The burst ghost: a body without collider on the Stunt layer (every ray skips it) that flies the aimed burst.
		/// Its rays have the player's burst lengths.
		/// </summary>
		static void Ghost()
		{
			var ghost = new GameObject("Stunt") { layer = L("Stunt") };
			ghost.transform.position = new Vector3(-6, 3, 0);
			ghost.AddComponent<Rigidbody>();
			Add(ghost, "StuntStateMaster");
			Add(ghost, "StuntBurstRays", ("rayLenght", 0.85f), ("straightRayLenght", 0.95f), ("straightOffset", 0.3f));
			Add(ghost, "StuntDetectFloor", ("rayLenght", 0.5f), ("rayLenghtCeil", 0.5f));
			Add(ghost, "StuntDetectWall", ("rayLen", 0.6f), ("offset", 0.3f));
			var trail = new GameObject("StuntTrail") { layer = L("Stunt") };
			trail.AddComponent<ParticleSystem>();
			Add(trail, "PStuntTrail");
			var flash = new GameObject("GhostFlash") { layer = L("Stunt") };
			flash.AddComponent<ParticleSystem>();
			Add(flash, "PGhostFlash");
		}

		// ---------------- set pieces ----------------

		static void PlatformCourse()
		{
			// a saw popping up from the floor left of the start at x -10, cruising to -9 and sinking back into it by -8
			var saw = Block("Saw", new Vector3(-11, 0.5f, 0), Vector3.one, "Hazzard");
			saw.tag = "Saw";
			Mesh(saw, "realSaw", Vector3.zero);
			Add(saw, "SawUpdate", ("offSet", new Vector3(0, -1, 0)), ("apearSpeed", 2f), ("cruiseSpeed", 1f), ("maxTimer", 1f),
				("distToCover", new Vector3(2, 0, 0)), ("pop", Popin.FromBelow), ("rotSpeed", 360f));

			// the pit (x 4..8): a crumbling tile on its left half, an elevator on its right half up to the ledge (top 4)
			var tile = Block("DestructableFloor", new Vector3(5, -0.25f, 0), new Vector3(2, 0.5f, 2));
			var look = Mesh(tile, "Tile", Vector3.zero);
			var pieces = Part(tile, "Pieces", Vector3.zero);
			Add(pieces, "DesintegratorParticles", ("minKillTimer", 1f), ("maxKillTimer", 1.5f));
			Mesh(pieces, "PieceA", new Vector3(-0.25f, 0, 0));
			Mesh(pieces, "PieceB", new Vector3(0.25f, 0, 0));
			Add(tile, "Desintegrator", ("vanishTimer", 0.5f), ("tile", look.renderer));

			var lift = new GameObject("Elevator") { layer = L("Level"), tag = "Level" };
			lift.transform.position = new Vector3(7, -0.25f, 0);
			lift.AddComponent<BoxCollider>().size = new Vector3(2, 0.5f, 2);
			Mesh(lift, "Platform", Vector3.zero);
			var grinder = Mesh(lift, "Grinder", new Vector3(0, -1.5f, 0));
			grinder.layer = L("Hazzard");
			grinder.tag = "MoveKillerFloor";
			grinder.AddComponent<BoxCollider>();
			Add(lift, "Elevator", ("offSet", new Vector3(0, 4, 0)), ("speed", 1f), ("stopOnStart", true), ("stopOnEnd", true),
				("maxTime", 5f), ("rotSpeed", 180f));

			// blinking platforms above the room
			var single = Blinker("BlinkingPlatSingle", new Vector3(-6, 6, 0));
			Add(single, "BlinkingPlatSingle", ("vanishTimer", 1f), ("MaxReturnTimer", 1f));
			var a = (BlinkingPlat)Add(Blinker("BlinkingPlatA", new Vector3(6, 8, 0)), "BlinkingPlat");
			var b = (BlinkingPlat)Add(Blinker("BlinkingPlatB", new Vector3(9, 10, 0)), "BlinkingPlat");
			var group = Add(new GameObject("BlinkingGroup"), "BlinkingGroup", ("offTimer", 1f), ("blinkers", new[] { a, b }));
			Add(new GameObject("BlinkingPlatManager"), "BlinkingPlatManager", ("cooldownTimer", 1f), ("blinkGroup", new[] { (BlinkingGroup)group }));

			// foreground blocks the player walks behind
			Add(Fade("AlphaBlock", -4), "AlphaBlock", ("speed", 4f));
			Add(Fade("AlphaBlockArea", -0.5f), "AlphaBlockArea", ("speed", 4f));
			Add(Fade("AlphaBlockAreaReverse", 2.5f), "AlphaBlockAreaReverse");

			// the music stops on the ledge
			Add(Trigger("MusicTrigger", new Vector3(9, 5, 0), new Vector3(1, 2, 1)), "MusicTrigger");
		}

		/// <summary>A platform (2 x 0.5) whose mesh is a child; the blinking scripts scale the platform itself.</summary>
		static GameObject Blinker(string name, Vector3 center)
		{
			var go = new GameObject(name) { layer = L("Level"), tag = "Level" };
			go.transform.position = center;
			go.AddComponent<BoxCollider>().size = new Vector3(2, 0.5f, 2);
			Mesh(go, "Mesh", Vector3.zero);
			return go;
		}

		/// <summary>A foreground block over the floor at x (2 wide, 3 high), a trigger with a child renderer.</summary>
		static GameObject Fade(string name, float x)
		{
			var go = Trigger(name, new Vector3(x, 1.5f, -1), new Vector3(2, 3, 3));
			Mesh(go, "Mesh", Vector3.zero, name);
			return go;
		}

		static void CameraCourse()
		{
			// the pad launches the player up through the limit trigger (the camera's top bound opens) and the clamp trigger;
			// the room's spike moves from over the start to over the ledge, out of the launch's way
			GameObject.Find("Spike").transform.position = new Vector3(10, 14, 0);
			Add(Trigger("LimitTrigger", new Vector3(-9, 5, 0), new Vector3(2, 1, 1)), "SetLimitPos",
				("limit", GameObject.Find("UpLeft")), ("finalPos", new Vector3(-13, 40, 0)));
			Add(Trigger("ClampTrigger", new Vector3(-9, 9, 0), new Vector3(2, 1, 1)), "CameraTrigger", ("controlType", ControlType.CLAMP));
			Add(Trigger("ScrollTrigger", new Vector3(-1, 1, 0), new Vector3(1, 2, 1)), "CameraTrigger",
				("controlType", ControlType.CONTINUE), ("dirType", DirectionType.UP), ("speed", 2f));
		}

		static void Bullets()
		{
			// a straight shot along +x high up, into the right wall; a seeker in the top left corner
			var shot = Bullet("Bullet", new Vector3(-11, 14, 0), BulletType.Standart, 0.2f);
			shot.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
			Bullet("Seeker", new Vector3(-11, 16, 0), BulletType.Seeker, 0.1f);
		}

		static GameObject Bullet(string name, Vector3 pos, BulletType type, float speed)
		{
			var go = new GameObject(name) { layer = L("Hazzard") };
			go.transform.position = pos;
			go.AddComponent<Rigidbody>().useGravity = false;
			go.AddComponent<BoxCollider>().isTrigger = true;
			go.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			Mesh(go, "Tiled_Mesh", Vector3.zero);
			var spark = Part(go, "Spark", Vector3.zero);
			spark.AddComponent<ParticleSystem>();
			Add(spark, "PSpark2", ("maxSparkTimer", 0.2f));
			Add(go, "Bullet", ("type", type), ("speed", speed), ("mode", ForceMode.VelocityChange));
			return go;
		}

		// ---------------- bosses ----------------

		/// <summary>
		/// Level1-Boss: one long floor to the right wall at x 44 (the pit filled), the camera following in x between the
		/// bounds x -13 and 45; the wall starts off screen at x -18 and stops at x 20, the exit is on the floor at x 38.
		/// </summary>
		static void WallBoss()
		{
			Block("FloorChase", new Vector3(24, -0.5f, 0), new Vector3(40, 1, 2));
			GameObject.Find("WallRight").transform.position = new Vector3(44.5f, 6.5f, 0);
			GameObject.Find("DownRight").transform.position = new Vector3(45, -3, 0);
			GameObject.Find("Main Camera").GetComponent<CameraControl>().picktype = ControlType.FREEMODEX;
			var exit = BossExit(new Vector3(38.5f, 1.5f, 0));
			exit.transform.localScale = new Vector3(1, 3, 1);
			Add(exit, "LabBossExit", ("alphaSpeed", 1f));

			var wall = new GameObject("TheWall") { tag = "TheWall", layer = L("Hazzard") };
			wall.transform.position = new Vector3(-18, 7, 0);
			wall.AddComponent<Rigidbody>().isKinematic = true;
			wall.AddComponent<BoxCollider>().size = new Vector3(2, 25, 3);
			var idle = Mesh(wall, "Drill", Vector3.zero, "boss1_map");
			idle.AddComponent<Animation>();
			var broken = Mesh(wall, "Broken", Vector3.zero, "boss1_broken");
			broken.active = false;
			var smoke = Part(wall, "Smoke", Vector3.zero);
			var spark = Part(smoke, "Spark", Vector3.zero).AddComponent<ParticleSystem>();
			var puffs = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				puffs[i] = Part(smoke, "Smoke" + (i + 1), new Vector3(0, 4 * i - 4, 0));
				puffs[i].AddComponent<ParticleSystem>();
				Add(puffs[i], "World1BossDeathSmoke");
				puffs[i].active = false;
			}
			Add(smoke, "World1BossSmokeStart", ("smoke", puffs), ("spark", spark));
			Add(wall, "TheWall", ("speed", 8f), ("endPoint", new Vector3(20, 0, 0)), ("initTimer", 2f), ("maxLvRumbleLerp", 0.3f),
				("lvRumbleSpeed", 0.2f), ("rumbleScale", 1f), ("redColor", Color.red), ("maxFlicker", 0.2f), ("flickerScale", 5f),
				("idleObj", idle), ("deathObj", broken));

			// lab props the wall's passage at x 8 clears (the trigger is made first: DestroyObj looks it up in Awake)
			Add(Trigger("WallTrigger", new Vector3(8, 7, 0), new Vector3(1, 20, 1)), "WallTrigger");
			foreach (var x in new[] { 10f, 13f })
			{
				var prop = new GameObject("LabProp");
				prop.transform.position = new Vector3(x, 6, 2);
				prop.AddComponent<MeshRenderer>();
				Add(prop, "DestroyObj");
			}
			// a column of bricks at x 16 that flies off as the wall reaches it
			for (int i = 0; i < 3; i++)
			{
				var brick = new GameObject("WallBrick");
				brick.transform.position = new Vector3(16, 6 + 2 * i, 1);
				Mesh(brick, "Brick", Vector3.zero);
				Add(brick, "WallDestroyedBrick");
			}
		}

		/// <summary>
		/// Level 32: the Mandragora waits under the room, below the camera's bottom edge; the first ChompTrigger lies where
		/// it waits, so it rises at once; a second one off to the right is taken when it moves there. CallManDeath (the
		/// room's exit) is at the floor's end before the pit.
		/// </summary>
		static void MandragoraBoss()
		{
			var cam = GameObject.Find("Main Camera");
			cam.AddComponent<MotionBlur>().enabled = false;

			var man = new GameObject("Mandragora") { layer = L("Hazzard") };
			man.transform.position = new Vector3(0, -8, 0);
			var rb = man.AddComponent<Rigidbody>();
			rb.isKinematic = true;
			rb.useGravity = false;
			man.AddComponent<BoxCollider>().size = new Vector3(4, 5, 2);
			man.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "mandragora" };
			Part(man, "Model", Vector3.zero).AddComponent<Animation>();
			foreach (var (jaw, x) in new[] { ("LeftJaw", -1.5f), ("RightJaw", 1.5f) })
			{
				var j = Part(man, jaw, new Vector3(x, 2, 0));
				j.layer = L("Hazzard");
				j.AddComponent<BoxCollider>();
			}
			Add(man, "Mandragora", ("minScreamTime", 0.5f), ("maxScreamTime", 1f), ("chompSpeed", 0.1f), ("rumbleTime", 0.5f),
				("minChompTime", 1f), ("maxChompTime", 2f), ("MinChomp", 1f), ("MaxChomp", 2f), ("initOffsetY", 4f),
				("ScreamPercent", 70), ("ChompPercent", 71), ("minIdleSwapTimer", 10f), ("maxIdleSwapTimer", 12f),
				("maxXoffset", 8f), ("idleHideOffset", 3f), ("alphaSpeed", 1f), ("maxOsilation", 0.2f), ("OsilationSpeed", 1f));

			Chomp(new Vector3(0, -7, 0), 0.05f, 2.5f);
			Chomp(new Vector3(8, -3, 0), 0.2f, 3f);

			var end = BossExit(new Vector3(3.5f, 1.5f, 0));
			end.transform.localScale = new Vector3(1, 3, 1);
			Add(end, "CallManDeath");
			var spike = new GameObject("ManSpike");
			spike.active = false;
			Add(spike, "ManSpikeKill");
		}

		static void Chomp(Vector3 at, float speed, float dist)
		{
			var t = Trigger("ChompTrigger", at, new Vector3(2, 1, 2));
			t.tag = "ChompTrigger";
			Add(t, "ChompTrigger", ("chompSpeed", speed), ("chompDist", dist));
		}

		/// <summary>
		/// The last level: Mist flies in from its place above the room and takes the screen anchors (the camera stays put);
		/// the first MistTrigger lies on the first anchor (bottom left, where the intro ends), the death one on the right
		/// anchors' column over the ledge. VaporFloor blocks bridge the pit; MistFinalTrigger, the final chomp's trigger and
		/// FinalBossExit follow each other on the ledge under the death zone, past the pit, where the final chomp comes up.
		/// </summary>
		static void MistBoss()
		{
			var bullet = EngineHost.NewAsset("BossBullet");
			bullet.AddComponent<MeshRenderer>();

			var deathPos = new GameObject("MistDeathPos");
			deathPos.transform.position = new Vector3(0, 8, -5);

			var mist = new GameObject("Mist");
			mist.transform.position = new Vector3(9.5f, 10, 0);
			mist.transform.localScale = new Vector3(3, 3, 3);
			var rb = mist.AddComponent<Rigidbody>();
			rb.isKinematic = true;
			rb.useGravity = false;
			mist.AddComponent<BoxCollider>();
			foreach (var n in new[] { "BulletTransform", "PuffTransform", "RightEngine", "LeftEngine" }) Part(mist, n, Vector3.zero);
			var model = Part(mist, "Model", Vector3.zero).AddComponent<Animation>();
			model["death"].wrapMode = WrapMode.ClampForever;
			var hoody = Mesh(mist, "Hoody", Vector3.zero);
			var sphere = Mesh(mist, "Sphere", Vector3.zero);
			Add(mist, "Mist", ("minBlastTime", 1f), ("maxBlastTime", 2f), ("minPosStall", 0.2f), ("maxPosStall", 0.5f),
				("lazerSpeed", 0.5f), ("bossBullet", bullet), ("deathPos", deathPos), ("hoodyMesh", hoody), ("sphereMesh", sphere));

			MistZone(new Vector3(-9.5f, 1, 0), new Vector3(4, 4, 40), 0.5f, 1f, 1, 3, false);
			MistZone(new Vector3(9.5f, 10.5f, 0), new Vector3(5, 10, 40), 1f, 2f, 1, 2, true);

			foreach (var x in new[] { 5f, 7f })
			{
				var vapor = Block("VaporFloor", new Vector3(x, -0.25f, 0), new Vector3(2, 0.5f, 2));
				vapor.tag = "VaporFloor";
				Mesh(vapor, "Vapor", Vector3.zero);
				Add(vapor, "VaporCollider");
			}

			Add(Trigger("MistFinalTrigger", new Vector3(8.5f, 5.5f, 0), new Vector3(1, 3, 1)), "MistFinalTrigger", ("Boss3", mist));
			var chomper = new GameObject("FinalMandragora") { layer = L("Hazzard") };
			chomper.transform.position = new Vector3(6, -8, 0);
			chomper.AddComponent<BoxCollider>().size = new Vector3(3, 4, 2);
			Part(chomper, "Model", Vector3.zero).AddComponent<Animation>();
			var finalChomp = (FinalMandragora)Add(chomper, "FinalMandragora", ("chompOffset", new Vector3(0, 6, 0)));
			Add(Trigger("FinalMandragoraChompTrigger", new Vector3(9.5f, 5.5f, 0), new Vector3(1, 3, 1)), "FinalMandragoraChompTrigger",
				("specialGuest", finalChomp));

			var exit = BossExit(new Vector3(11, 5.5f, 0));
			exit.transform.localScale = new Vector3(1, 3, 1);
			Add(exit, "FinalBossExit");
		}

		static void MistZone(Vector3 center, Vector3 size, float minTimer, float maxTimer, int minBlast, int maxBlast, bool beginDeath)
		{
			var zone = Trigger("MistTrigger", center, size);
			zone.tag = "MistTrigger";
			Add(zone, "MistTrigger", ("minTimer", minTimer), ("maxTimer", maxTimer), ("minBlast", minBlast), ("maxBlast", maxBlast),
				("beginDeath", beginDeath));
		}
	}
}
