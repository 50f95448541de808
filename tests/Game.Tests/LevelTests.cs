using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Helpers for playing a level of the shared layout (player/Scenes.Level.cs): the player stands at (-6, 1.03) on a
	/// floor whose top is y 0, the left wall's face is x -12, the exit is on the ledge at x 9..10, y 4..6.
	/// </summary>
	static class Lv
	{
		/// <summary>Logo, then Splash (GameGUI draws nothing before the splash was shown once).</summary>
		public static readonly string[] ToSplash = { "frames 2", "key Return down", "frames 1", "key Return up", "frames 1" };

		/// <summary>
		/// Enters level n the way the Loader scene does (LevelLoader.LoadSelected), after the commands given, and
		/// runs until the player stands (warp-in and fall take about 110 frames) unless stand is false.
		/// </summary>
		public static Play Enter(int level = 0, bool stand = true, params string[] before)
		{
			var p = new Play();
			p.Run(ToSplash);
			p.Run(before);
			LevelLoader.Instance.SelectLevel(level);
			LevelLoader.Instance.LoadSelected();
			p.Run("frames 1");
			if (stand) p.Run("frames 110");
			return p;
		}

		public static PlayerStateMaster P => PlayerStateMaster.instance;
		public static int State => P.currentState.Name;
		public static Vector3 Pos => P.transform.position;
		public static Vector3 Vel => P.rigidbody.velocity;

		/// <summary>The command that puts the mouse on the screen point of a world point.</summary>
		public static string Mouse(float x, float y)
		{
			Vector3 s = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
			return $"mouse {s.x:0.##} {s.y:0.##}";
		}

		/// <summary>Runs frames one at a time and returns the highest y the player reached.</summary>
		public static float Apex(Play p, int frames)
		{
			float top = Pos.y;
			for (int i = 0; i < frames; i++) { p.Run("frames 1"); top = Mathf.Max(top, Pos.y); }
			return top;
		}

		/// <summary>A loose box, a body that is not the player, dropped at the given point.</summary>
		public static GameObject Box(Vector3 at)
		{
			var box = new GameObject("Box");
			box.transform.position = at;
			box.AddComponent<BoxCollider>();
			box.AddComponent<Rigidbody>();
			return box;
		}

		/// <summary>A click on Fire1 (held for the given frames), which bursts toward the mouse.</summary>
		public static string[] Burst(int hold = 3) => new[] { "axis Fire1 1", $"frames {hold}", "axis Fire1 0", "frames 1" };

		/// <summary>From the start: run right (taking the three coins), stop near x 3, burst onto the exit, wait for the goal menu.</summary>
		public static void ReachExit(Play p)
		{
			p.Run("axis Horizontal 1", "frames 50", "axis Horizontal 0", "frames 20", Mouse(9.5f, 6));
			p.Run(Burst());
			p.Run("frames 120");
		}

		public static EngineHost.GuiRecord Gui(string text) => EngineHost.Gui.FirstOrDefault(r => r.Text == text);

		/// <summary>Whether a burst puff (Burst and Offblast each keep a copy) is emitting.</summary>
		public static bool PuffEmits() => Object.FindObjectsOfType(typeof(PPlayerRun)).Cast<PPlayerRun>().Any(r => r.type == ParticleType.Burst && r.particleSystem.enableEmission);
	}

	/// <summary>Playing a level (issue 7): each job from the player's typed input, then the rules they rest on.</summary>
	public class LevelTests
	{
		[Fact]
		public void LevelStartWarpsInSlidesTheNameInAndOutThenTakesInput()
		{
			using var p = Lv.Enter(stand: false);
			Assert.Equal("scene 14 Level1-1", p.Lines.Last(l => l.StartsWith("scene")));
			p.Run("frames 1");
			Assert.Equal(PlayerStateMaster.WARP, Lv.State);
			Assert.Equal(new Vector3(-6, 3, 0), Lv.Pos);
			Assert.Equal(Vector3.zero, Lv.P.transform.localScale);
			p.Run("axis Horizontal 1", "frames 20");
			Assert.True(Lv.P.transform.localScale.x > 0 && Lv.P.transform.localScale.x < 1);   // growing, held in place
			Assert.Equal(-6, Lv.Pos.x);
			float first = Lv.Gui("Level1-1").Rect.x;
			p.Run("frames 40");
			float mid = Lv.Gui("Level1-1").Rect.x;
			Assert.True(first > mid && mid > 0 && mid < 1042);                      // slid in from the right
			Assert.Equal(-6, Lv.Pos.x);                                              // still no input taken
			p.Run("frames 30");
			Assert.Equal(Vector3.one, Lv.P.transform.localScale);
			Assert.True(Lv.Pos.x > -6);                                              // warp over: input steers the fall
			p.Run("axis Horizontal 0", "frames 150");
			Assert.Equal(PlayerStateMaster.IDLE, Lv.State);
			Assert.Equal(1.03f, Lv.Pos.y, 3);
			Assert.False(Menu.Shows("Level1-1"));                                      // slid out to the left
		}

		[Fact]
		public void RunSkidsOnASharpTurnThenIdles()
		{
			using var p = Lv.Enter();
			p.Run("axis Horizontal 1", "frames 40");
			Assert.Equal(PlayerStateMaster.RUN, Lv.State);
			Assert.True(Lv.Vel.x > 5);
			Assert.Equal(1, Lv.P.modelTransform.localScale.z);
			Assert.DoesNotContain("play SKID vol 0.4", p.Lines);
			p.Run("axis Horizontal -1", "frames 1");
			Assert.Contains("play SKID vol 0.4", p.Lines);
			Assert.Equal(-1, Lv.P.modelTransform.localScale.z);
			p.Run("frames 30", "axis Horizontal 0", "frames 2");
			Assert.Equal(PlayerStateMaster.IDLE, Lv.State);
			p.Run("frames 40");
			Assert.Equal(0, Lv.Vel.x, 1);
		}

		[Fact]
		public void JumpIsHigherWhileHeldThenWallSlideAndWallJump()
		{
			using var p = Lv.Enter();
			p.Run("axis Jump 1", "frames 1", "axis Jump 0");
			Assert.Equal("play JUMP vol 1", p.Lines.Last());
			float tap = Lv.Apex(p, 80);
			p.Run("axis Jump 1");
			float held = Lv.Apex(p, 110);
			Assert.True(held > tap + 1, $"held {held} tap {tap}");
			Assert.Equal(PlayerStateMaster.IDLE, Lv.State);
			p.Run("axis Jump 0", "frames 1", "axis Jump 1", "frames 5", "axis Horizontal -1", "frames 70");
			Assert.Equal(PlayerStateMaster.WALL, Lv.State);
			Assert.Equal(-12 + 0.59f, Lv.Pos.x, 2);                                  // beside the wall's face
			Assert.Contains("play SLIDE vol 0.15", p.Lines);
			p.Run("axis Horizontal 0", "axis Jump 0", "frames 40");
			Assert.Equal(PlayerStateMaster.WALL, Lv.State);
			Assert.Equal(-2, Lv.Vel.y, 2);                                           // slides at wallGravity
			p.Run("axis Jump 1", "frames 2");
			Assert.Equal(PlayerStateMaster.AIR, Lv.State);
			Assert.True(Lv.Vel.x > 5 && Lv.Vel.y > 5);                               // pushed off, away from the wall
		}

		[Fact]
		public void BurstChargesTowardTheMouseBouncesOffAWallAndCancels()
		{
			using var p = Lv.Enter();
			var cross = GameGUI.instance.crossHair.transform;
			Transform Ring(string n) => cross.GetComponentsInChildren<Transform>().First(t => t.name == n);
			p.Run(Lv.Mouse(-12, 5), "axis Fire1 1", "frames 3", "axis CancelBurst 1", "frames 1", "axis Fire1 0", "frames 1", "axis CancelBurst 0", "frames 5");
			Assert.Equal(PlayerStateMaster.IDLE, Lv.State);                         // a cancelled charge does not burst
			Assert.False(PlayerStateMaster.chargeBurst);
			p.Run("axis Fire1 1", "frames 5");
			Assert.Equal(new Vector3(-12, 5, -5), cross.position);                   // the crosshair follows the mouse
			Assert.Equal(1.3f, Ring("outerRing").localScale.x, 3);                   // and shrinks while Fire1 is held
			Assert.False(Ring("midRing").renderer.enabled);
			Assert.True(PlayerStateMaster.chargeBurst);
			Assert.Equal(PlayerStateMaster.IDLE, Lv.State);
			p.Run("axis Fire1 0", "frames 1");
			Assert.Equal(PlayerStateMaster.BURST, Lv.State);
			Assert.Contains("play BURST vol 1", p.Lines);
			Vector3 aim = new Vector3(-6, 3.97f, 0).normalized;                      // from (-6, 1.03) to (-12, 5)
			Assert.Equal(aim.x * 20, Lv.Vel.x, 1);
			Assert.Equal(aim.y * 20, Lv.Vel.y, 1);
			Assert.True(Lv.P.burstRender.enabled && !Lv.P.render.enabled);
			p.Run("frames 20");
			Assert.Equal(PlayerStateMaster.BURST, Lv.State);
			Assert.Equal(-aim.x, Lv.P.currentState.direction.x, 2);                  // reflected off the wall
			Assert.Equal(aim.y, Lv.P.currentState.direction.y, 2);
			Assert.True(PlayerStateMaster.wallCombo);
			Assert.True(Lv.Vel.magnitude > 20.5f);                                  // the wall combo speeds it up
			Assert.Contains(p.Lines, l => l.StartsWith("play BOUNCE"));
			p.Run("axis CancelBurst 1", "frames 1", "axis CancelBurst 0", "frames 2");
			Assert.Equal(PlayerStateMaster.AIR, Lv.State);                          // CancelBurst ends the burst
			Assert.True(Ring("outerRing").localScale.x > 1.3f);
			Assert.Equal(1, p.Lines.Count(l => l == "play BURST vol 1"));
			Assert.False(Lv.PuffEmits());                                            // the burst puff stops
		}

		[Fact]
		public void AirSteersDivesAndFloats()
		{
			using var p = Lv.Enter();
			p.Run(Lv.Mouse(0, 6), "axis Fire1 1", "frames 3", "axis CancelBurst 1", "frames 1", "axis CancelBurst 0", "axis Jump 1", "frames 1", "axis Jump 0", "frames 40");
			Assert.False(Lv.P.rigidbody.useGravity);                                 // a cancelled charge still floats
			p.Run("axis Fire1 0", "frames 1");
			Assert.Equal(PlayerStateMaster.AIR, Lv.State);                          // letting go ends the float, with no burst
			Assert.True(Lv.P.rigidbody.useGravity);
			Assert.Equal(Vector3.zero, Lv.P.transform.localEulerAngles);             // and its aim pose
			p.Run("frames 60");
			p.Run("axis Jump 1", "frames 1", "axis Jump 0", "axis Horizontal 1", "frames 10");
			Assert.Equal(PlayerStateMaster.AIR, Lv.State);
			Assert.InRange(Lv.Vel.x, 1.5f, 2);                                       // steered at up to speed 10 / s²
			p.Run("axis Horizontal 0", "frames 25");
			float vy = Lv.Vel.y;
			p.Run("axis Vertical -1", "frames 5", "axis Vertical 0");
			Assert.Equal(vy - 5 * 0.02f * (9.81f + 30), Lv.Vel.y, 1);               // the dive adds 60 / mass 2
			p.Run("frames 60", "axis Jump 1", "frames 1", "axis Jump 0", "frames 30", "axis Fire1 1", "frames 10");
			Assert.Equal(PlayerStateMaster.AIR, Lv.State);
			Assert.False(Lv.P.rigidbody.useGravity);                                 // floating at the top of the jump
			Assert.Equal(1, Lv.Vel.magnitude, 2);
			Assert.True(PlayerStateMaster.canFloat < 1);
			p.Run("frames 55");
			Assert.True(Lv.P.rigidbody.useGravity);                                  // the float lasts maxFloat
			p.Run("axis Fire1 0", "frames 1");
			Assert.Equal(PlayerStateMaster.BURST, Lv.State);                         // releasing bursts
		}

		[Fact]
		public void ClingsToAWallDuringABurstAndLeavesIt()
		{
			using var p = Lv.Enter();
			p.Run(Lv.Mouse(-12, 5));
			p.Run(Lv.Burst());
			p.Run("axis Fire1 1", "frames 20");
			Assert.Equal(PlayerStateMaster.CLING, Lv.State);
			Assert.Equal(new Vector2(1, 0), PlayerStateMaster.clingDir);            // on the left wall
			Vector3 at = Lv.Pos;
			p.Run("frames 20");
			Assert.Equal(at, Lv.Pos);                                                // pinned (wall grip 1 s)
			Assert.Equal(Vector3.zero, Lv.Vel);
			p.Run("axis Jump 1", "frames 3");
			Assert.Equal(PlayerStateMaster.AIR, Lv.State);                          // left with a jump off the wall
			Assert.True(Lv.Vel.x > 5 && Lv.Vel.y > 5);
			p.Run("axis CancelBurst 1", "frames 1", "axis Fire1 0", "axis Jump 0", "frames 1", "axis CancelBurst 0", "frames 40", Lv.Mouse(-12, 5));
			p.Run(Lv.Burst());
			p.Run("axis Fire1 1", "frames 30");
			Assert.Equal(PlayerStateMaster.CLING, Lv.State);
			p.Run("frames 50");
			Assert.Equal(PlayerStateMaster.WALL, Lv.State);                         // the grip (1 s) ran out: it slides down
			Assert.True(Lv.Vel.y < 0);
			p.Run("frames 150");
			Assert.Equal(PlayerStateMaster.IDLE, Lv.State);                         // down to the floor, at the wall's face
			Assert.InRange(Lv.Pos.x, -11.5f, -11.3f);
			Assert.Single(p.Lines, l => l.StartsWith("scene 14"));                   // never reloaded
		}

		[Fact]
		public void OffblastPadLaunchesAndTheBumperBouncesBack()
		{
			using var p = Lv.Enter();
			var pad = GameObject.Find("Offblast").renderer.material;
			Color before = pad.color;
			int i = 0;
			for (p.Run("axis Horizontal -1"); Lv.State != PlayerStateMaster.OFFBLAST && i < 60; i++) p.Run("frames 1");
			Assert.Equal(PlayerStateMaster.OFFBLAST, Lv.State);
			Assert.Equal("play BUMPER3 vol 1", p.Lines.Last());
			Assert.Equal(before.r + 0.5f, pad.color.r, 3);                          // the pad flashes
			p.Run("axis Horizontal 0", "frames 1");
			Assert.True(Lv.Vel.y > 13);                                              // launched along the pad's up at 14
			p.Run("frames 30");
			Assert.Equal(PlayerStateMaster.AIR, Lv.State);                          // after offblastDuration
			Assert.Equal(before.r, pad.color.r, 3);
			Assert.False(Lv.PuffEmits());                                            // the burst puff stops
			// the bumper above x 2: jump into it from below and come back down at its speed (24 / mass 2)
			for (p.Run("axis Horizontal 1"); Lv.Pos.x < 1.2f || Lv.Pos.y > 1.1f; ) p.Run("frames 1");
			p.Run("axis Horizontal 0", "frames 40", "axis Jump 1");
			float vy = 0;
			for (i = 0; i < 40 && vy >= 0; i++) { p.Run("frames 1"); vy = Lv.Vel.y; }
			Assert.True(Lv.Pos.y > 4.5f);
			Assert.Equal(-12, vy, 1);
			p.Run("frames 10");
			Assert.True(Lv.Pos.y < 3.5f);                                            // out of it at once, going down
		}

		[Fact]
		public void DeathOnAHazardOrOffScreenReloadsAndLosesTheCoins()
		{
			using var p = Lv.Enter();
			p.Run(Lv.Mouse(-6, 11.5f));
			p.Run(Lv.Burst());
			p.Run("axis Vertical 1", "frames 1", "axis Vertical -1", "frames 3", "axis Vertical 0");
			Assert.InRange(Lv.P.currentState.direction.y, 0.97f, 0.99f);             // steered back from the limit
			p.Run("frames 26");
			Assert.Equal(PlayerStateMaster.DEATH, Lv.State);                        // burst up into the spike
			Assert.Contains("play SPIKE vol 1", p.Lines);
			p.Run("frames 80");
			Assert.Equal(2, p.Lines.Count(l => l == "scene 14 Level1-1"));           // the level reloads
			p.Run("frames 30");
			Assert.Equal(PlayerStateMaster.WARP, Lv.State);
			Assert.Null(Lv.Gui("Level1-1"));                                         // with no name banner
			p.Run("frames 80", "axis Horizontal 1", "frames 60");
			Assert.Equal(80, ScoreManager.score);
			p.Run("frames 60");                                                      // into the pit at x 4
			Assert.Equal(3, p.Lines.Count(l => l == "scene 14 Level1-1"));
			Assert.Equal(0, ScoreManager.score);                                     // the attempt's coins are lost
			Assert.NotNull(GameObject.Find("Coinbar"));
		}

		[Fact]
		public void CoinsAddTheirValueAComboBonusAndShowOnTheHud()
		{
			using var p = Lv.Enter();
			for (p.Run("axis Horizontal 1"); ScoreManager.score == 0; ) p.Run("frames 1");
			p.Run("axis Horizontal 0", "frames 60");
			Assert.Equal(5, ScoreManager.score);                                     // one coin: no combo bonus
			Assert.Matches("play SCOIN([1-9]|1[0-3]) vol 0.", p.Lines.Last());
			Assert.False(PlayerStateMaster.comboActive);
			var scores = new List<int>();
			for (p.Run("axis Horizontal 1"); ScoreManager.score < 80; p.Run("frames 1"))
				if (scores.LastOrDefault() != ScoreManager.score) scores.Add(ScoreManager.score);
			p.Run("axis Horizontal 0", "frames 1");
			Assert.Equal(new[] { 5, 30 }, scores);                                  // bag 25, bar 50
			Assert.Equal(2, PlayerStateMaster.comboHits);
			Assert.True(Menu.Shows(" + 75 x 10 %"));
			Assert.True(Menu.Shows("80"));
			p.Run("frames 60");
			Assert.Equal(88, ScoreManager.score);                                    // 10 % of the combo (7.5) added
			Assert.Equal(new Rect(20, 20, 150, 40), Lv.Gui("88").Rect);
			Assert.Null(GameObject.Find("Coinbar"));
		}

		[Fact]
		public void GoalMenuRetryShopAndMenuCommitAndSaveTheMoney()
		{
			using var p = Lv.Enter(4);                                               // Level1-5, build scene 18
			Lv.ReachExit(p);
			Assert.Equal(PlayerStateMaster.INACTIVE, Lv.State);
			Assert.Contains("play LEVELPASSED vol 1", p.Lines);
			Assert.True(Menu.Shows(" You Collect:  $    88"));
			Assert.True(Menu.Shows("Next : Level1-6   ( 1 - 6 )"));
			Assert.Contains(EngineHost.Gui, r => r.Text.StartsWith(" TIP : "));
			p.Run("click goalRetryTxt", "frames 1");
			Assert.Equal(2, p.Lines.Count(l => l == "scene 18 Level1-5"));
			Assert.Equal(88, ScoreManager.score);                                    // committed: kept on retry
			Assert.Equal(88, GameDataXml.LoadPlayerStats() ? ScoreManager.score : -1); // and saved
			p.Run("frames 110");
			Lv.ReachExit(p);
			p.Run("click Menu", "frames 1");
			Assert.Equal("Splash", Application.loadedLevelName);
			ScoreManager.score = 0;
			Assert.True(GameDataXml.LoadPlayerStats());
			Assert.Equal(176, ScoreManager.score);
			LevelLoader.Instance.SelectLevel(4);
			LevelLoader.Instance.LoadSelected();
			p.Run("frames 111");
			Lv.ReachExit(p);
			p.Run("click Shop", "frames 1");
			Assert.Equal("Shop", Application.loadedLevelName);
			Assert.Equal(264, ScoreManager.score);
		}

		[Fact]
		public void ContinueGoesThroughTheLoaderToTheNextLevel()
		{
			using var p = Lv.Enter(4);
			Lv.ReachExit(p);
			var trail = ParticleManager.instance.CallPoolTypeFXWithCopy(FXID.PSEEKER, Lv.Pos);   // a pooled effect still in use
			p.Run("click goalContTxt", "frames 2");
			Assert.Equal(new[] { "scene 2 Loader", "scene 19 Level1-6" }, p.Lines.Where(l => l.StartsWith("scene")).TakeLast(2));
			Assert.False(trail.active);                                              // the pool is free again
			Assert.All(ParticleManager.particleSystemPool, s => Assert.True(s.gameObject.active));   // the coins' effects still play
			Assert.Equal(5, LevelLoader.Instance.getCurrent());
			Assert.Equal(0, LevelLoader.currentWorld);
			Assert.Equal(88, ScoreManager.score);
			p.Run("frames 20");
			Assert.True(Menu.Shows("Level1-6"));                                       // the new level's banner
			LevelLoader.Instance.SetCurrent(0);
			Assert.True(GameDataXml.LoadPlayerStats());
			Assert.Equal(5, LevelLoader.Instance.getCurrent());                      // saved where it goes on
		}

		[Fact]
		public void PauseStopsTimeAndItsMenuResumesRetriesMutesAndLeaves()
		{
			using var p = Lv.Enter();
			p.Run("axis Pause 1", "frames 1", "axis Pause 0", "axis Horizontal 1", "frames 20");
			Assert.True(Options.OnPause);
			Assert.Equal(0, Time.timeScale);
			Assert.Equal(-6, Lv.Pos.x);                                              // nothing moves
			Assert.False(GameGUI.instance.crossHair.active);
			foreach (var b in new[] { "Resume Game", "Main Menu", "Retry", "Mute", "Level1-1", "Level  1 - 1" }) Assert.True(Menu.Shows(b), b);
			Assert.Contains(EngineHost.Gui, r => r.Kind == "Slider");
			p.Run("click Mute");
			Assert.True(SoundManager.instance.GetMasterMute());
			p.Run("click Mute", "slider #0 0.3");
			Assert.False(SoundManager.instance.GetMasterMute());
			Assert.Equal(0.3f, SoundManager.instance.GetMasterVolume());
			p.Run("axis Horizontal 0", "click Resume Game", "frames 1");
			Assert.False(Options.OnPause);
			Assert.Equal(1, Time.timeScale);
			Assert.Contains("play BUTTONBACK vol 0.3", p.Lines);
			p.Run("axis Horizontal 1", "frames 40", "axis Horizontal 0", "axis Pause 1", "frames 1", "axis Pause 0");
			Assert.True(ScoreManager.score > 0);
			p.Run("click Retry", "frames 1");
			Assert.Equal(2, p.Lines.Count(l => l == "scene 14 Level1-1"));
			Assert.Equal(0, ScoreManager.score);                                     // the attempt's coins are lost
			p.Run("frames 110", "axis Pause 1", "frames 1", "axis Pause 0", "click Main Menu", "frames 1");
			Assert.Equal("Splash", Application.loadedLevelName);
			Assert.Equal(1, Time.timeScale);
		}

		[Fact]
		public void GamepadRunsJumpsAndBurstsWithTheStickAndUnpluggingItGivesTheKeyboardBack()
		{
			using var p = Lv.Enter(0, true, "joystick on", "mousebutton 0 down", "frames 1", "mousebutton 0 up", "frames 60", "click Options", "click Mouse&Keys");
			Assert.True(GameGUI.joyPad);
			Assert.True(PlayerStateMaster.JoyOn && Lv.P.GetComponent<JoyInput>().enabled);
			Assert.False(GameGUI.instance.crossHair.active);
			p.Run("axis JoyHorizontal 1", "frames 20");
			Assert.Equal(PlayerStateMaster.RUN, Lv.State);
			Assert.True(Lv.Vel.x > 3);
			p.Run("axis JoyHorizontal 0", "frames 30", "axis JoyJump 1", "frames 2");
			Assert.Equal(PlayerStateMaster.JUMP, Lv.State);
			p.Run("frames 4");
			Assert.True(Lv.Vel.y > 5);
			p.Run("axis JoyJump 0", "frames 100", "axis JoyBurst 1", "frames 3", "axis AnaX -1", "axis AnaY 1", "axis JoyBurst 0", "frames 2");
			Assert.Equal(PlayerStateMaster.BURST, Lv.State);
			Assert.Equal(new Vector3(-20, 20, 0), Lv.Vel);                           // along the stick (AnaX, AnaY)
			p.Run("axis AnaX 0", "axis AnaY 0", "axis JoyHorizontal 1", "frames 3", "axis JoyHorizontal 0");
			Assert.Equal(-0.97f, Lv.P.currentState.direction.x, 2);                  // steered back from the limit
			p.Run("axis JoyCancelBurst 1", "frames 2");
			Assert.Equal(PlayerStateMaster.AIR, Lv.State);
			p.Run("axis JoyCancelBurst 0", "axis JoyBurst 1", "frames 3", "axis JoyCancelBurst 1", "frames 1", "axis JoyBurst 0", "frames 1");
			Assert.False(PlayerStateMaster.cancelBurst);                             // a cancelled charge let go with no direction
			// unplugged mid-level: the keyboard takes over again (a wall jump, on the left wall)
			p.Run("joystick off", "frames 20", "axis Jump 1", "frames 2");
			Assert.False(PlayerStateMaster.JoyOn);
			Assert.Equal("play JUMP vol 1", p.Lines.Last());
			p.Run("axis Jump 0", "frames 100", Lv.Mouse(5, 6));                   // and the keyboard's burst fires (issue 18)
			int seen = p.Lines.Count;
			p.Run(Lv.Burst());
			Assert.Contains("play BURST vol 1", p.Lines.Skip(seen));
		}

		/// <summary>Issue 14: a pooled effect stops once played for its duration, so coins taken one after another, more than the 20 of CASH_A's pool, each show theirs.</summary>
		[Fact]
		public void EachCoinShowsItsEffectWhenMoreAreTakenThanThePoolHolds()
		{
			using var p = Lv.Enter();
			var coin = GameObject.Find("Coincoin");
			for (int i = 0; i < 25; i++)
			{
				float y = 0.5f + i * 0.05f;
				Object.Instantiate(coin, new Vector3(-6, y, 0), Quaternion.identity);      // a coin where the player stands
				p.Run("frames 15");
				Assert.Contains(ParticleManager.particleSystemPool, s => s.tag == "CASH_A" && s.isPlaying && s.transform.position.y == y);
			}
		}

		/// <summary>Slip 10.1: the goal screen's tip is drawn from every tip, the last one (index 23) too.</summary>
		[Fact]
		public void GoalTipsIncludeTheLastTip()
		{
			using var p = Lv.Enter();
			Lv.ReachExit(p);
			var seen = new List<string>();
			for (int i = 0; i < 150; i++)
			{
				GameGUI.SetGoal(true);                                               // what the goal does at each level's end
				p.Run("frames 1");
				seen.Add(EngineHost.Gui.First(r => r.Text.StartsWith(" TIP : ")).Text);
			}
			Assert.Contains(" TIP : This probably is a good time to go to the bathroom", seen);
			Assert.All(Enumerable.Range(1, seen.Count - 1), i => Assert.NotEqual(seen[i - 1], seen[i]));   // never the same twice
		}

		/// <summary>Slip 10.3: finishing the level before the boss names the boss level as such, on the goal screen and in the shop.</summary>
		[Fact]
		public void TheLevelBeforeTheBossNamesTheBoss()
		{
			using var p = Lv.Enter(16);                                              // Level1-17
			Lv.ReachExit(p);
			Assert.True(Menu.Shows("B O S S : Level1-Boss   ( B O S S )"));
			p.Run("click Shop", "frames 2");
			Assert.True(Menu.Shows("B O S S : Level1-Boss 1 - 18"));
		}
	}
}
