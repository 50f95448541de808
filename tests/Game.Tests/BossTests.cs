using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Game.Tests.Lv;

namespace Game.Tests
{
	/// <summary>
	/// Bosses, hazards and platforms, the burst ghost and the camera (issue 9), played from the menu: a save at the level
	/// (as an earlier run leaves it), the main menu's Play, the Loader, then typed input in the level.
	/// </summary>
	public class BossTests
	{
		/// <summary>Writes a save at the level (with the given upgrade in every shop tab), opens the main menu and presses Play.</summary>
		static Play Enter(int level, int upgrade = 0)
		{
			var p = new Play();
			Menu.WriteSave(p, level, tier: upgrade);
			p.Run(Menu.Open);
			p.Run("click Play");
			Until(p, () => Application.loadedLevel == level + 14, 200);
			return p;
		}

		/// <summary>Runs frames one at a time until the condition holds (at most max frames); returns the frames run.</summary>
		static int Until(Play p, Func<bool> done, int max)
		{
			int n = 0;
			for (; n < max && !done(); n++) p.Run("frames 1");
			Assert.True(done(), "condition not reached in " + max + " frames");
			return n;
		}

		/// <summary>A private field of a game object's script (its own state, read after driving it).</summary>
		static T F<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

		static bool Played(Play p, string clip) => p.Lines.Contains("play " + clip + " vol 1");

		/// <summary>The warp-in: the player stands at the start and takes input.</summary>
		static void Stand(Play p) => Until(p, () => State == PlayerStateMaster.IDLE, 150);

		[Fact]
		public void WallBossAdvancesBreaksAndItsExitEndsWorldOne()
		{
			using var p = Enter(17);
			Assert.Equal("scene 31 Level1-Boss", Menu.Scenes(p).Last());
			var wall = GameObject.Find("TheWall").GetComponent<TheWall>();
			Assert.Equal(-18, wall.transform.position.x);
			Stand(p);
			Assert.True(Played(p, "RUMBLE2"));                                       // the level rumbles before the wall comes
			// run ahead of the wall, past the point where it breaks
			p.Run("axis Horizontal 1");
			Until(p, () => Pos.x > 27, 200);
			p.Run("axis Horizontal 0");
			float x = wall.transform.position.x;
			p.Run("frames 10");
			Assert.True(wall.transform.position.x > x);                              // it advances
			Until(p, () => wall.transform.position.x > 10, 200);
			Assert.Null(GameObject.Find("LabProp"));                                 // its trigger at x 8 cleared the props
			Until(p, () => wall.transform.position.x > 15.5f, 50);
			p.Run("frames 1");
			Assert.NotNull(GameObject.Find("Brick").rigidbody);                      // the bricks at x 16 fly off as it comes
			Until(p, () => wall.deathAnim, 200);                                     // 2 short of its end point it shakes
			Assert.True(Played(p, "RUMBLE3"));
			Assert.True(GameObject.Find("Smoke1").active);
			Until(p, () => wall.deathRumble, 100);                                   // and breaks
			Assert.True(Played(p, "BOSS1EXPLOSION"));
			Assert.False(wall.idleObj.active);
			Assert.True(wall.deathObj.active);
			Assert.Equal(LayerMask.NameToLayer("Level"), wall.gameObject.layer);
			Assert.Null(wall.collider);
			Assert.NotNull(GameObject.Find("FakeDiamond(Clone)"));
			Assert.Equal(Color.white.g, F<Material>(wall, "bossMat").color.g);      // no longer flickering red
			Assert.Equal(PlayerStateMaster.IDLE, State);
			// on to the exit: the screen fades, world 1 is done
			p.Run("axis Horizontal 1");
			Until(p, () => PlayerStateMaster.sleepWalking, 150);
			p.Run("axis Horizontal 0");
			Until(p, () => Application.loadedLevelName == "Loader", 100);
			Assert.Equal(1, LevelLoader.currentWorld);                              // the next level's world
			Until(p, () => Application.loadedLevelName == "Level2-1", 100);
			Assert.Contains("Achievement stat BOSS1 = 1", p.Lines);
			Assert.Equal(new[] { "scene 2 Loader", "scene 32 Level2-1" }, Menu.Scenes(p).TakeLast(2));
			Assert.Equal(18, Menu.ReadSave(p).level);
		}

		/// <summary>Issue 14: the charge bar shows over the player while Fire1 is held; the backdrop tile the camera leaves behind goes to the row's far end; the lab's spark jitters about its place (issue 25).</summary>
		[Fact]
		public void TheChargeBarShowsWhileFire1IsHeldAndTheBackdropTileLeftBehindGoesToTheRowsEnd()
		{
			using var p = Enter(17);
			var bar = GameObject.Find("BurstBar").GetComponent<BurstBar>().backObj;
			var tile = GameObject.Find("BackTile(Clone)").transform;
			Assert.Equal(0, tile.position.x);                                         // the first of three 10 wide, from the camera's x
			Stand(p);
			Assert.False(bar[0].active);
			p.Run("axis Fire1 1", "frames 5");
			Assert.All(bar, b => Assert.True(b.active));
			Assert.Equal(Pos.x, bar[0].transform.position.x);                       // over the player
			Assert.Equal(Pos.y + 2, bar[0].transform.position.y, 3);
			p.Run("axis CancelBurst 1", "frames 1", "axis Fire1 0", "frames 1", "axis CancelBurst 0", "frames 1");
			Assert.False(bar[0].active);
			p.Run("axis Horizontal 1");
			Until(p, () => Camera.main.transform.position.x > 24, 200);
			Assert.Equal(30, tile.position.x);                                        // past the third
			Vector3 spark = GameObject.Find("PRealElectric").transform.position;     // placed at (2, 12)
			Assert.True(Mathf.Abs(spark.x - 2) <= 1 && Mathf.Abs(spark.y - 12) <= 1);   // it jitters about its place
		}

		[Fact]
		public void TheWallHoldsOverTheDeadPlayerAndTheLevelStartsAgain()
		{
			using var p = Enter(17);
			var wall = GameObject.Find("TheWall").GetComponent<TheWall>();
			Stand(p);
			Until(p, () => State == PlayerStateMaster.DEATH, 150);                  // standing still, the wall runs the player over
			Assert.True(Played(p, "THEWALLDRILL"));
			float x = wall.transform.position.x;
			Assert.True(x < -5);
			p.Run("frames 20");
			Assert.Equal(x, wall.transform.position.x);                              // it waits over the dead player
			Until(p, () => Menu.Scenes(p).Length == 5, 150);
			Assert.Equal("scene 31 Level1-Boss", Menu.Scenes(p).Last());
			Assert.Equal(-18, GameObject.Find("TheWall").transform.position.x);     // back at its start
		}

		[Fact]
		public void MandragoraRisesChompsScreamsAndSwallowsThePlayer()
		{
			using var p = Enter(32);
			Assert.Equal("scene 46 Level2-15", Menu.Scenes(p).Last());
			var man = GameObject.Find("Mandragora").GetComponent<Mandragora>();
			var blur = Camera.main.GetComponent<MotionBlur>();
			Assert.False(blur.enabled);
			// it waits under the room on its first chomp trigger and rises from there (even where the decimal separator is a comma)
			var culture = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try { p.Run("frames 2"); } finally { CultureInfo.CurrentCulture = culture; }
			Assert.True(Played(p, "BOSS2SCREAMV3"));
			Assert.Equal("0.2,3", GameObject.FindGameObjectWithTag("ChompTrigger").name);   // the other trigger, named "speed,dist"; this one is used up
			Assert.True(man.transform.position.y < -6);
			Until(p, () => Played(p, "BOSS2CHOMP"), 200);                           // up to 2.5 over the screen's bottom edge, and bites
			Assert.True(man.transform.position.y > -1);
			// it screams: the camera blurs and the player is stunned
			Until(p, () => blur.enabled, 300);
			Assert.True(Played(p, "MANDYSCREAM"));
			p.Run("frames 1");
			Assert.Equal(PlayerStateMaster.STUN, State);
			float amount = blur.blurAmount;
			p.Run("frames 3");
			Assert.NotEqual(amount, blur.blurAmount);                                // the blur shakes
			p.Run("axis Horizontal 1", "frames 10", "axis Horizontal 0");
			Assert.Equal(-6, Pos.x, 1);                                              // stunned: no running
			Until(p, () => State != PlayerStateMaster.STUN, 50);
			// over it to the floor's end, where it comes for the player
			p.Run("axis Horizontal 1", "frames 60", "axis Horizontal 0");
			Until(p, () => F<bool>(man, "manDeath"), 30);
			Assert.Equal(LayerMask.NameToLayer("Default"), man.gameObject.layer);
			Until(p, () => State == PlayerStateMaster.INACTIVE, 400);               // it dives, turns its jaws into the exit and swallows
			Assert.Equal(LayerMask.NameToLayer("Exit"), GameObject.Find("LeftJaw").layer);
			Assert.Equal(Vector3.zero, P.transform.localScale);
			Until(p, () => Application.loadedLevelName == "Level3-1", 300);
			Assert.Contains("Achievement stat BOSS2 = 1", p.Lines);
			Assert.Equal(new[] { "scene 2 Loader", "scene 47 Level3-1" }, Menu.Scenes(p).TakeLast(2));
			Assert.Equal(33, Menu.ReadSave(p).level);
		}

		/// <summary>Mist's anchor i: SetMatrix's screen points at depth 5 before the camera.</summary>
		static Vector3 Anchor(int i)
		{
			var s = new[] { (0.15f, 0.2f), (0.5f, 0.1f), (0.85f, 0.2f), (0.15f, 0.5f), (0.85f, 0.5f), (0.15f, 0.85f), (0.85f, 0.85f) }[i];
			return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * s.Item1, Screen.height * s.Item2, 5));
		}

		[Fact]
		public void MistFliesItsAnchorsShootsTheVaporTakesItsTriggersDiesAndItsExitLeadsToFinalCut()
		{
			using var p = Enter(47);
			Assert.Equal("scene 61 Level3-15", Menu.Scenes(p).Last());
			var mist = GameObject.Find("Mist").GetComponent<Mist>();
			var vapors = GameObject.FindObjectsOfType(typeof(VaporCollider)).Cast<VaporCollider>().ToArray();
			Assert.Equal(2, vapors.Length);
			Assert.Equal(1, mist.MaxBlast);
			p.Run("frames 2");
			// the intro: small, up out of the screen, in from the top left, down onto the first anchor, where its first trigger is
			Assert.Equal(1, mist.transform.localScale.x);                            // a third of its size
			Until(p, () => F<bool>(mist, "hasEntered"), 250);
			Assert.Equal(3, mist.transform.localScale.x);
			Assert.Equal(3, mist.MaxBlast);                                          // retuned by the trigger
			p.Run("frames 1");
			Assert.Equal(Anchor(0), mist.transform.position);
			// it loads (a click a shot), fires at the vapour floors on screen, and they go
			Until(p, () => Played(p, "BOSSBULLET"), 150);
			Assert.Contains("play LOADWEAPON vol 0.6", p.Lines);
			Until(p, () => vapors.All(v => !v.collider.enabled), 100);
			Assert.All(vapors, v => Assert.False(v.transform.GetChild(0).renderer.enabled));
			// it glides from anchor to anchor until it meets the death zone on the right, then sinks below the screen
			var seen = new System.Collections.Generic.HashSet<int>();
			Until(p, () =>
			{
				for (int i = 0; i < 7; i++) if (mist.transform.position == Anchor(i)) seen.Add(i);
				return F<bool>(mist, "deathMode");
			}, 1000);
			Assert.True(seen.Count >= 2);
			Until(p, () => mist.transform.position.y < -20, 100);
			// a burst over the pit onto the ledge: the player's trigger brings it up to its death point, where it blows up
			p.Run("axis Horizontal 1", "frames 50", "axis Horizontal 0", "frames 20", Mouse(9.5f, 6));
			p.Run(Burst());
			Until(p, () => mist.dieAlready, 100);
			Until(p, () => !mist.hoodyMesh.active, 100);
			Assert.Equal(new Vector3(0, 8, -5), mist.transform.position);
			Assert.NotNull(GameObject.Find("FakeDiamond(Clone)"));
			Until(p, () => Played(p, "SCRATCH"), 100);                              // the boss music stops once the death has played
			Assert.False(SoundManager.instance.IsMusicPlaying((int)SOUNDFX.BOSSMUSIC));
			// the final chomp came up in the pit a second after its trigger, and the exit (where the burst ended) leads to the final cut
			Assert.True(Played(p, "BOSS2CHOMP"));
			Assert.Equal(-2, GameObject.Find("FinalMandragora").transform.position.y, 3);
			Until(p, () => Application.loadedLevelName == "FinalCut", 500);
			Assert.Contains("Achievement stat BOSS3 = 1", p.Lines);
			Assert.Contains("Achievement stat UPGRADELESS = 1", p.Lines);
			Assert.Equal("scene 4 FinalCut", Menu.Scenes(p).Last());
		}

		[Fact]
		public void TheFinalExitNeedsNoDeadBossAndCountsUpgradelessOnlyWithoutUpgrades()
		{
			using var p = Enter(47, 1);
			var mist = GameObject.Find("Mist").GetComponent<Mist>();
			Stand(p);
			var box = Box(new Vector3(11, 7, 0));                                    // dropped into the exit, it does not set it off
			p.Run("frames 20");
			Assert.False(PlayerStateMaster.sleepWalking);
			UnityEngine.Object.Destroy(box);
			p.Run("axis Horizontal 1", "frames 50", "axis Horizontal 0", "frames 20", Mouse(9.5f, 6));
			p.Run(Burst());
			Until(p, () => Application.loadedLevelName == "FinalCut", 600);
			Assert.Contains("Achievement stat BOSS3 = 1", p.Lines);
			Assert.DoesNotContain("Achievement stat UPGRADELESS = 1", p.Lines);
			Assert.DoesNotContain("play SCRATCH vol 1", p.Lines);                    // Mist was still flying
		}

		[Fact]
		public void SawsElevatorCrumblingFloorBlinkingPlatformsAlphaBlocksAndBullets()
		{
			Material Look(string name) => GameObject.Find(name).GetComponentInChildren<Renderer>().sharedMaterial;
			using (var p = Enter(1))
			{
				Assert.Equal("scene 15 Level1-2", Menu.Scenes(p).Last());
				var lift = GameObject.Find("Elevator");
				var tile = GameObject.Find("DestructableFloor").GetComponent<Desintegrator>();
				// all along: the saw left of the start pops up out of the floor, cruises along it and sinks back; the
				// blinking platforms turn solid at full size and shrink to nothing to let things through
				var saw = GameObject.Find("Saw");
				var single = GameObject.Find("BlinkingPlatSingle");
				var blinker = GameObject.Find("BlinkingPlatA");
				float bottom = saw.transform.position.y, top = bottom, left = saw.transform.position.x, right = left;
				bool solid = false, passThrough = false, grown = false, shrunk = false;
				bool W(bool done)
				{
					bottom = Mathf.Min(bottom, saw.transform.position.y);
					top = Mathf.Max(top, saw.transform.position.y);
					left = Mathf.Min(left, saw.transform.position.x);
					right = Mathf.Max(right, saw.transform.position.x);
					solid |= !single.collider.isTrigger && single.transform.localScale.x >= 1;
					passThrough |= single.collider.isTrigger && single.transform.localScale.x <= 0;
					grown |= !blinker.collider.isTrigger && blinker.transform.localScale.x >= 1;
					shrunk |= blinker.collider.isTrigger && blinker.transform.localScale.x <= 0;
					return done;
				}
				Until(p, () => W(State == PlayerStateMaster.IDLE), 150);
				// the elevator waits at the bottom of the pit; on the way to it the foreground blocks fade while the player is behind them
				Assert.Equal(-0.25f, lift.transform.position.y, 3);
				p.Run("axis Horizontal 1");
				Until(p, () => W(Pos.x > -3.6f), 100);
				Assert.True(Look("AlphaBlock").color.a < 1);
				Until(p, () => W(Pos.x > 0), 50);
				Assert.True(Look("AlphaBlockArea").color.a < 1);
				Assert.Equal(0, Look("AlphaBlockAreaReverse").color.a);
				Until(p, () => W(Pos.x > 2.5f), 50);
				Assert.Equal(1, Look("AlphaBlockAreaReverse").color.a);             // the reverse one shows only then
				Assert.True(Look("AlphaBlock").color.a >= 1);                        // back once the player has passed
				// over the crumbling tile onto the elevator
				Until(p, () => W(Pos.x > 5.3f), 50);
				p.Run("axis Horizontal 0");
				Assert.Contains("play LOOSEFLOOR vol 0.5", p.Lines);
				Until(p, () => W(!tile.collider.enabled), 50);                      // it gives way half a second after the step
				Assert.False(tile.tile.enabled);
				Assert.NotNull(GameObject.Find("Pieces"));                          // its pieces fall
				Assert.Equal(1, Pos.y, 1);                                           // the player is on the elevator
				Until(p, () => W(lift.transform.position.y > 3.5f && lift.GetComponent<Elevator>().idleTimer > 0), 150);   // and rides it up to the ledge
				Assert.Equal(lift.transform.position.y + 0.25f + 1.03f, Pos.y, 1);
				Assert.Null(GameObject.Find("Pieces"));
				Assert.Equal(-1, bottom, 3);                                         // the saw hidden in the floor
				Assert.Equal(0.5f, top, 3);                                          // out on it
				Assert.True(left <= -10.9f && right >= -9);
				Assert.True(solid && passThrough && grown && shrunk);
				Assert.Contains("play BLINK vol 1", p.Lines);
				// off onto the ledge, where the music stops
				Assert.True(SoundManager.instance.IsMusicPlaying((int)SOUNDFX.WORLD1MUSIC));
				p.Run("axis Horizontal 1", "frames 25", "axis Horizontal 0", "frames 5");
				Assert.False(SoundManager.instance.IsMusicPlaying((int)SOUNDFX.WORLD1MUSIC));
				Assert.Null(GameObject.Find("MusicTrigger"));
			}
			// Level1-2 again: clinging under the single blinking platform over the start, the player drops as it goes off
			using (var p = Enter(1))
			{
				var single = GameObject.Find("BlinkingPlatSingle").collider;
				Stand(p);
				Until(p, () => single.isTrigger, 100);
				Until(p, () => !single.isTrigger, 100);                             // just back on: up under it
				p.Run(Mouse(-6, 8));
				p.Run(Burst());
				p.Run("axis Fire1 1");
				Until(p, () => State == PlayerStateMaster.CLING, 30);
				Until(p, () => single.isTrigger, 60);
				p.Run("frames 1");
				Assert.Equal(PlayerStateMaster.AIR, State);
			}
			// Level1-4: a straight shot crosses the room and breaks on the right wall; a seeker homes in on the player
			using (var p = Enter(3))
			{
				var shot = GameObject.Find("Bullet");
				var seeker = GameObject.Find("Seeker");
				Vector3 from = seeker.transform.position;
				p.Run("frames 40");
				Assert.Equal(14, shot.transform.position.y);
				Assert.Equal(-11 + 40 * 0.2f, shot.transform.position.x, 1);
				Vector3 to = (Pos - from).normalized, went = (seeker.transform.position - from).normalized;
				Assert.True(Vector3.Dot(to, went) > 0.9f);                           // straight at the player
				Until(p, () => shot == null, 150);
				Assert.Contains("play EXPLOSION1 vol 0.5", p.Lines);
				Until(p, () => State == PlayerStateMaster.DEATH, 100);
				Assert.True(seeker == null);
			}
		}

		[Fact]
		public void TheGhostFliesTheAimedBurstWhileFire1IsHeldAndTurnsRedOnAHazard()
		{
			using var p = Enter(0);
			var ghost = StuntStateMaster.instance;
			Stand(p);
			Assert.Equal(Pos, ghost.transform.position);                            // at rest on the player
			// aimed straight up at the spike over the start: the ghost flies there and dies on it, over and over
			p.Run(Mouse(-6, 12), "axis Fire1 1", "frames 5");
			Assert.Equal(StuntStateMaster.FLY, ghost.currentState.Name);
			Assert.True(ghost.currentState.direction.y > 0.99f);
			Assert.True(ghost.transform.position.y > Pos.y + 1);
			Assert.Equal(Pos, new Vector3(-6, Pos.y, 0));                             // the player only charges
			Until(p, () => ghost.hasDied, 40);
			Assert.True(ghost.transform.position.y > 9);
			p.Run("frames 5");
			Assert.True(ghost.hasDied);                                              // stays red while the next flight shows the same path
			Assert.True(ghost.transform.position.y < 5);
			// aimed left: it bounces off the wall (a wall combo), runs out of burst and turns green
			p.Run(Mouse(-12, 3));
			Until(p, () => StuntStateMaster.wallComboCount > 0, 60);
			Assert.True(ghost.currentState.direction.x > 0);
			Until(p, () => !ghost.hasDied, 60);
			Assert.Equal(StuntStateMaster.REST, ghost.currentState.Name);           // where the path ends
			// aimed at the launch pad: off the floor onto it, where the path ends early (the pad takes the burst), still green
			p.Run(Mouse(-9, 0.2f));
			Until(p, () => ghost.currentState.Name == StuntStateMaster.REST && StuntStateMaster.fakeBurst > 50, 80);
			Assert.False(ghost.hasDied);
			Assert.InRange(ghost.transform.position.x, -9.75f, -7.5f);
			// a right click cancels the burst and the projection
			p.Run("frames 5", "axis CancelBurst 1", "frames 2");
			Assert.Equal(Pos, ghost.transform.position);
			p.Run("axis Fire1 0", "axis CancelBurst 0", "frames 5");
			Assert.Equal(PlayerStateMaster.IDLE, State);
			Assert.Equal(Pos, ghost.transform.position);
			// its rays may sit on another object, as they cast from the ghost: it still dies on the spike
			var rays = new GameObject("Rays").AddComponent<StuntBurstRays>();
			(rays.rayLenght, rays.straightRayLenght, rays.straightOffset) = (0.85f, 0.95f, 0.3f);
			UnityEngine.Object.Destroy(ghost.GetComponent<StuntBurstRays>());
			p.Run(Mouse(-6, 12), "axis Fire1 1");
			Until(p, () => ghost.hasDied, 40);
			Assert.DoesNotContain(p.Lines, l => l.Contains("Exception"));
		}

		[Fact]
		public void CameraFollowsSwitchesModeOnItsTriggersKeepsInsideItsBoundsAndShakes()
		{
			using (var p = Enter(2))
			{
				var cam = Camera.main.transform;
				var control = cam.GetComponent<CameraControl>();
				Stand(p);
				Assert.Equal(new Vector3(0, 7, -10), cam.position);                 // held at the room's bottom bound, over the player at y 1
				// the pad launches the player up: the limit trigger opens the top bound, the camera follows up
				p.Run("axis Horizontal -1");
				Until(p, () => State == PlayerStateMaster.OFFBLAST, 80);
				p.Run("axis Horizontal 0");
				Until(p, () => Pos.y > 9, 50);
				Assert.Equal(40, GameObject.Find("UpLeft").transform.position.y);
				Assert.Equal(Pos.y, cam.position.y, 3);
				// the clamp trigger on the way: the camera keeps the highest point while the player drops back
				Until(p, () => P.rigidbody.velocity.y < 0, 50);
				float high = cam.position.y;
				p.Run("axis Horizontal 1", "frames 15", "axis Horizontal 0");
				Until(p, () => State == PlayerStateMaster.IDLE, 100);
				Assert.Equal(high, cam.position.y, 3);
				// the scroll trigger on the floor: it climbs on its own while the player moves, and holds while the player stands
				p.Run("axis Horizontal 1");
				Until(p, () => F<bool>(control, "continueY"), 60);
				p.Run("axis Horizontal 0");
				Until(p, () => State == PlayerStateMaster.IDLE, 50);
				float y = cam.position.y;
				p.Run("frames 10");
				Assert.Equal(y, cam.position.y);
				p.Run("axis Horizontal -1", "frames 10");
				Assert.Equal(y + 10 * 0.02f * 2, cam.position.y, 1);
				// it leaves the player behind: off the screen the player dies and the level starts again at once
				float bottom = 0, head = 0;
				Until(p, () =>
				{
					if (Menu.Scenes(p).Length == 5) return true;
					bottom = cam.position.y - 10;
					head = P.collider.bounds.max.y;
					return false;
				}, 100);
				Assert.True(bottom > head);
				Assert.True(PlayerStateMaster.outOfBounds);
				// the screen, over 1024 wide, is centred between the bounds, also when both lie right of x 0
				GameObject.Find("UpLeft").transform.position = new Vector3(2, 17, 0);
				GameObject.Find("DownRight").transform.position = new Vector3(28, -3, 0);
				p.Run("frames 1");
				Assert.Equal(15, Camera.main.transform.position.x, 3);
			}
			// Level1-Boss: the wall's rumble shakes the camera, which then follows in x inside its bounds
			using (var p = Enter(17))
			{
				var cam = Camera.main.transform;
				var shake = new System.Collections.Generic.HashSet<Vector3>();
				for (int i = 0; i < 20; i++) { p.Run("frames 1"); shake.Add(cam.position); }
				Assert.True(shake.Count > 10);
				Assert.All(shake, v => Assert.InRange(v.y, 7 - 0.31f, 7 + 0.41f));
				Stand(p);
				p.Run("frames 5");
				Assert.Equal(-13 + 13.57f, cam.position.x, 1);                      // held by the left bound, the player being at x -6
				p.Run("axis Horizontal 1");
				Until(p, () => Pos.x > 10, 150);
				Assert.Equal(Pos.x, cam.position.x, 3);
				Until(p, () => Pos.x > 37, 150);
				Assert.Equal(45 - 13.57f, cam.position.x, 1);                       // held by the right bound at x 45
			}
		}
	}
}
