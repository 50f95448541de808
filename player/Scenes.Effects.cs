using System.Linq;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The effects. FxScripts gives the pool's effect prefabs (FxPrefab) the scripts the code uses them with:
	///   the player's (PlayerStateMaster and the burst take them)   ENERGYGATHER PEnergyGather, BURSTFLASH PBurstFlash with its
	///                 trail, BURSTGUST PBurstUpdate; WALKDIRT, WALLGRIP, BURSTPUFF, JUMPTRAIL, DEATHPUFF a PPlayerRun of that type
	///   the camera's (CameraControl, by scene name)   FIREFLY PFirefly, WARNINGFILTER ScreenFilter, WORLD1PARTICLES SystemTrail,
	///                 WORLD2DIRT PWorld2Dust
	///   the others    GLASS* PWindowBreak (TutorialFakeMansion turns their emission on), VAPORBRICK RecyclePVapor (the pool
	///                 entry turns itself off once played), BOSSBULLET PBulletLineUpdate, LOOSEFLOOR PDebrisDirt with three
	///                 debris systems (Desintegrator hands itself to it), PSEEKER PSeeker (Bullet turns it off on a hit), and
	///                 DestroyParticle on the one-shot effects GetFX leaves behind (WARP, CASH_B, CASH_C, FINAL_BOSS_BOOM)
	/// Effects places the pieces of the playable scenes (from PlayableScene):
	///   every one     what follows the player: BurstBar (it builds its four planes), PlayerParticleMaster with its two run
	///                 systems, Bouncy, PRunOnIce, PRunOnIceFlip, SpotLight
	///   every level   backG with one tile 10 x 20 three times for each world: stacked up from the camera bound DownRight, in a
	///                 row to the right in the boss level
	///   per world, where the code does not say which level: every level of the world has one
	///     Level1 (the lab)      PSpark, PElectricTrail, PElectricTrail2, PRealElectric, ParticleTrail, TurnOffParticle, DNA, DNAGroup
	///     Level2 (the dungeon)  PDripper, PWaterfall with its water (TextureUVMover), PBubble, PWoodsExit at the exit
	///     Level3 (the prison)   PSnowStorm, SpotLightFlicker with two "beamRed" beams
	///   SecretRoom    FireWorkTrigger over the floor at x 0 and the two PFireWork rockets it names
	/// Elsewhere: TestOverrideTransform on the player's model (Scenes.Level.cs), PSpark2 on the bullets (Scenes.Bosses.cs),
	/// RecoverTexture on the crosshair's rings (Resources.cs).
	/// </summary>
	public static partial class Scenes
	{
		static partial void FxScripts(GameObject fx, string name)
		{
			switch (name)
			{
				case "ENERGYGATHER":
					fx.AddComponent<ParticleEmitter>();
					fx.AddComponent<ParticleRenderer>();
					Add(fx, "PEnergyGather");
					break;
				case "BURSTFLASH": Add(fx, "PBurstFlash", ("trail", fx.AddComponent<TrailRenderer>()), ("maxTimer", 1f)); break;
				case "BURSTGUST":
					fx.AddComponent<ParticleEmitter>();
					Add(fx, "PBurstUpdate");
					break;
				case "WALKDIRT": Add(fx, "PPlayerRun", ("type", ParticleType.Run)); break;
				case "WALLGRIP": Add(fx, "PPlayerRun", ("type", ParticleType.Wall), ("offset", new Vector3(0.5f, 0, 0))); break;
				case "BURSTPUFF": Add(fx, "PPlayerRun", ("type", ParticleType.Burst)); break;
				case "JUMPTRAIL": Add(fx, "PPlayerRun", ("type", ParticleType.Jump), ("jumpTimer", 0.3f)); break;
				case "DEATHPUFF": Add(fx, "PPlayerRun", ("type", ParticleType.Death)); break;
				case "FIREFLY": Add(fx, "PFirefly"); break;
				case "WARNINGFILTER": Add(fx, "ScreenFilter", ("zPos", -5f)); break;
				case "WORLD1PARTICLES": Add(fx, "SystemTrail"); break;
				case "WORLD2DIRT":
					Add(fx, "PWorld2Dust", ("minBurstTimer", 1f), ("maxBurstTimer", 2f), ("minShutdownTimer", 1f), ("maxShutdownTimer", 3f),
						("camOffset", new Vector3(0, 0, 1)));
					break;
				case "GLASSA": case "GLASSB": case "GLASSC": case "GLASSFRAME": Add(fx, "PWindowBreak"); break;
				case "VAPORBRICK": Add(fx, "RecyclePVapor"); break;
				case "BOSSBULLET": Add(fx, "PBulletLineUpdate"); break;
				case "LOOSEFLOOR":
					var debris = new ParticleSystem[3];
					for (int i = 0; i < 3; i++) debris[i] = EngineHost.NewAsset("Debris" + i, fx.transform).AddComponent<ParticleSystem>();
					Add(fx, "PDebrisDirt", ("debris", debris));
					break;
				case "PSEEKER": Add(fx, "PSeeker"); break;
				case "WARP": case "CASH_B": case "CASH_C": case "FINAL_BOSS_BOOM": Add(fx, "DestroyParticle", ("deathTimer", 2f)); break;
			}
		}

		/// <summary>The effect pieces of a playable scene (above).</summary>
		static void Effects(string name)
		{
			Add(new GameObject("BurstBar"), "BurstBar", ("backObj", new GameObject[4]), ("setSize", Vector3.one), ("yOffSet", 2f));
			var run = new GameObject("PlayerParticles");
			Add(run, "PlayerParticleMaster", ("runParticleLeft", Part(run, "RunLeft", Vector3.zero).AddComponent<ParticleSystem>()),
				("runParticleRight", Part(run, "RunRight", Vector3.zero).AddComponent<ParticleSystem>()));
			Emitter("Bouncy", Vector3.zero);
			Emitter("PRunOnIce", Vector3.zero);
			Emitter("PRunOnIceFlip", Vector3.zero);
			var spot = new GameObject("SpotLight");
			spot.AddComponent<Light>();
			Add(spot, "SpotLight", ("minSpot", 30f), ("maxSpot", 60f), ("range", 20f), ("zPos", -5), ("lightScale", 20f), ("dimScale", 10f));
			if (name.StartsWith("Level"))
			{
				var tile = EngineHost.NewAsset("BackTile");
				tile.transform.localScale = new Vector3(10, 20, 1);
				tile.AddComponent<MeshRenderer>();
				var tiles = new[] { tile, tile, tile };
				Add(new GameObject("backG"), "backG", ("lab", tiles), ("dgn", tiles), ("prison", tiles), ("labData", new backG.LabData { mustScroll = true }),
					("dgnData", new backG.DgnData { mustScroll = true }), ("jailData", new backG.JailData { mustScroll = true }));
			}
			if (name.StartsWith("Level1"))
			{
				Emitter("PSpark", new Vector3(-2, 12, 1), ("radius", 1f), ("minTimer", 0.5f), ("maxTimer", 1f));
				Emitter("PElectricTrail", Vector3.zero);
				Emitter("PElectricTrail2", new Vector3(0, 12, 1), ("minStall", 0.5f), ("maxStall", 1f));
				Emitter("PRealElectric", new Vector3(2, 12, 1)).AddComponent<TrailRenderer>();
				Emitter("ParticleTrail", new Vector3(4, 12, 1));
				Emitter("TurnOffParticle", new Vector3(6, 12, 1));
				foreach (var (dna, z) in new[] { ("DNA", 5f), ("DNAGroup", 6f) })
					Emitter(dna, Vector3.zero, ("zPos", z), ("minStallTime", 1f), ("maxStallTime", 2f), ("MAXCOOL", 0.05f), ("alphaSpeed", 1f))
						.AddComponent<ParticleRenderer>().sharedMaterial = new Material { name = dna, mainTexture = new Texture2D(16, 16) };
			}
			else if (name.StartsWith("Level2"))
			{
				Emitter("PDripper", Vector3.zero, ("offSetY", -1f), ("zPos", 1f));
				var fall = Emitter("PWaterfall", Vector3.zero, ("offSetY", -2f));
				Add(fall, "TextureUVMover", ("go", Mesh(fall, "Water", Vector3.zero, "water")), ("valy", 0.5f));
				Emitter("PBubble", new Vector3(-9, 1, 1)).AddComponent<ParticleAnimator>();
				Emitter("PWoodsExit", new Vector3(9.5f, 5, 0), ("offSetY", 1f));
			}
			else if (name.StartsWith("Level3"))
			{
				Emitter("PSnowStorm", Vector3.zero);
				var beams = new GameObject("SpotLightFlicker");
				Mesh(beams, "BeamA", new Vector3(-4, 10, 2), "beamRed");
				Mesh(beams, "BeamB", new Vector3(4, 10, 2), "beamRed");
				Add(beams, "SpotLightFlicker");
			}
			else if (name == "SecretRoom")
			{
				var rockets = new[] { -4f, 4f }.Select(x => Emitter("PFireWork", new Vector3(x, 1, 1), ("speed", 5f), ("minRange", 5f), ("maxRange", 10f))).ToArray();
				Add(Trigger("FireWorkTrigger", new Vector3(0, 1, 0), new Vector3(1, 2, 1)), "FireWorkTrigger", ("fireArr", rockets));
			}
		}

		/// <summary>An object of the scene at the given place with a legacy particle emitter and the script of that name.</summary>
		static GameObject Emitter(string type, Vector3 at, params (string, object)[] values)
		{
			var go = new GameObject(type);
			go.transform.position = at;
			go.AddComponent<ParticleEmitter>();
			Add(go, type, values);
			return go;
		}
	}
}
