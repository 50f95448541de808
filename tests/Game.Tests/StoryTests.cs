using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The story (issue 8): tutorials, cutscenes, the final cut, the secret room, the fake ending, achievements.</summary>
	public class StoryTests
	{
		/// <summary>The warp-in of a playable scene, until the player stands at (-6, 1) and takes input.</summary>
		const string Warp = "frames 100";

		/// <summary>From the standing start: run right, jump from the floor's edge over the pit onto the ledge into the Exit.</summary>
		static readonly string[] ToExit = { "axis Horizontal 1", "frames 70", "axis Jump 1", "frames 50", "axis Jump 0", "axis Horizontal 0", "frames 60" };

		/// <summary>From the standing start: run right onto the door triggers at x 3 (or on into the pit).</summary>
		static string[] RunRight(int frames) => new[] { "axis Horizontal 1", "frames " + frames, "axis Horizontal 0" };

		/// <summary>In Tutorial1 from the menu: the page's SKIP ends the cutscene, then the intro burst runs out.</summary>
		static readonly string[] EndIntro = { "frames 2", "click SKIP", "frames 80" };

		static int Count(Play p, string line) => p.Lines.Count(l => l == line);

		static string[] Skips(int n) => Enumerable.Repeat(new[] { "click SKIP", "frames 1" }, n).SelectMany(x => x).ToArray();

		[Fact]
		public void TutorialsChainByExitOrSkipAndTheLastGoesToTheFirstLevelWithoutASave()
		{
			using var p = new Play();
			p.Run(Menu.Open);
			p.Run("click Tutorial");
			p.Run(EndIntro);
			p.Run("click SKIP", "frames 1", Warp);
			p.Run(ToExit);                                  // Tutorial2 by its exit
			Assert.Contains("play LEVELPASSED vol 1", p.Lines);
			p.Run(Skips(6));                                // Tutorial3 .. Tutorial8
			Assert.Equal(new[] { "scene 0 Logo", "scene 1 Splash", "scene 6 Tutorial1", "scene 7 Tutorial2", "scene 8 Tutorial3",
				"scene 9 Tutorial4", "scene 10 Tutorial5", "scene 11 Tutorial6", "scene 12 Tutorial7", "scene 13 Tutorial8", "scene 14 Level1-1" }, Menu.Scenes(p));
			Assert.Equal(0, LevelLoader.Instance.getCurrent());
			Assert.False(File.Exists(Menu.SaveFile(p)));
		}

		/// <summary>Issue 19: with Burst 3 bought the intro's burst is longest; it and its glide still end on Tutorial1's floor, and control comes back.</summary>
		[Fact]
		public void WithBurst3BoughtTheIntroEndsOnTheFloorAndGivesControlBack()
		{
			using var p = new Play();
			Menu.WriteSave(p, 4, tier: 3);
			p.Run(Menu.Open);
			p.Run("click Tutorial");
			p.Run(EndIntro);
			p.Run("frames 120");
			Assert.Equal(PlayerStateMaster.IDLE, Lv.State);
			Assert.False(PlayerStateMaster.sleepWalking);
			p.Run("axis Jump 1", "frames 2");
			Assert.Equal("play JUMP vol 1", p.Lines.Last());
			Assert.Equal(1, Count(p, "scene 6 Tutorial1"));
		}

		/// <summary>
		/// With a save, Tutorial8's exit goes back to Splash, and so does its SKIP when the tutorial was entered from the
		/// menu (the final cut's test has the SKIP of a tutorial entered otherwise).
		/// </summary>
		[Fact]
		public void WithASaveTutorial8ReturnsToSplashByExitOrByASkipFromTheMenu()
		{
			using var p = new Play();
			Menu.WriteSave(p, 5);
			p.Run(Menu.Open);
			p.Run("click Tutorial");
			p.Run(EndIntro);
			p.Run(Skips(7));
			Assert.Equal("scene 13 Tutorial8", Menu.Scenes(p).Last());
			p.Run("click SKIP", "frames 1");
			Assert.Equal("scene 1 Splash", Menu.Scenes(p).Last());
			p.Run("click Tutorial");
			p.Run(EndIntro);
			p.Run(Skips(7));
			p.Run(Warp);
			p.Run(ToExit);
			Assert.Equal(new[] { "scene 13 Tutorial8", "scene 1 Splash" }, Menu.Scenes(p).TakeLast(2));
		}

		[Fact]
		public void CutsceneSlidesItsPanelsInThenSkipFadesItOutAndTheLevelMusicStarts()
		{
			using var p = new Play();
			p.Run(Menu.Open);
			p.Run("click Tutorial", "frames 10");
			Assert.Equal(0, Time.timeScale);
			Assert.True(PlayerStateMaster.sleepWalking);
			float x = EngineHost.Gui.Single(r => r.Text == "Intro1").Rect.x;
			Assert.InRange(x, 61, 1041);                    // sliding in from the right edge to x 60
			Assert.Equal("play RUMBLE vol 1", p.Lines.Last());
			p.Run("frames 60");
			Assert.Equal(60, EngineHost.Gui.Single(r => r.Text == "Intro1").Rect.x);
			Assert.Equal("play ALARM vol 1", p.Lines.Last());
			Assert.True(EngineHost.Gui.Single(r => r.Text == "Intro2").Rect.x < 1042);
			p.Run("click SKIP", "frames 12");               // the page's own SKIP
			var page = GameObject.Find("PageIntro(Clone)").GetComponent<CutPage>();
			Assert.True(page.fadeout);
			Assert.InRange(page.GetComponent<GUITexture>().color.a, 0.2f, 0.8f);
			Assert.DoesNotContain("play TUTORIALMUSIC vol 1", p.Lines);
			p.Run("frames 70");
			Assert.False(page.enabled);
			Assert.False(CutScene.instance.enabled);
			Assert.Equal(1, Time.timeScale);
			Assert.Contains("play TUTORIALMUSIC vol 1", p.Lines);
			Assert.Contains(EngineHost.Gui, r => r.Text == "SKIP" && r.Rect.y == 700);   // now the tutorial's SKIP
			p.Run("frames 80", "axis Pause 1", "frames 1", "axis Pause 0", "click Retry", "frames 2");
			Assert.Equal(new[] { "scene 6 Tutorial1", "scene 6 Tutorial1" }, Menu.Scenes(p).TakeLast(2));
			Assert.False(CutScene.instance.enabled);         // played on the first entry only
			Assert.Equal(1, Time.timeScale);
		}

		/// <summary>
		/// With the pad in use, Escape (or JoyJump, JoyPause) ends the cutscene as SKIP does; it is read in Update, as the
		/// camera resets the input before OnGUI until it has settled, which the frozen cutscene keeps it from doing.
		/// </summary>
		[Fact]
		public void WithThePadEscapeEndsTheCutscene()
		{
			using var p = new Play();
			Menu.WriteSave(p, 0, joy: true);
			p.Run(Menu.OpenPad);
			p.Run(Menu.Tap("JoyVertical -1", "JoyVertical -1", "JoyVertical -1", "JoyJump"));   // Tutorial
			Assert.Equal("scene 6 Tutorial1", Menu.Scenes(p).Last());
			Assert.Equal(0, Time.timeScale);
			p.Run("key Escape down", "frames 1", "key Escape up", "frames 80");
			Assert.False(CutScene.instance.enabled);
			Assert.Equal(1, Time.timeScale);
			Assert.Contains("play TUTORIALMUSIC vol 1", p.Lines);
		}

		/// <summary>FinalCut cannot be skipped; it plays its pages and goes to Tutorial1. A finished game's tutorial, not entered from the menu, ends at the first level.</summary>
		[Fact]
		public void FinalCutPlaysToItsEndThenTheTutorialStartsAgain()
		{
			using var p = new Play();
			Menu.WriteSave(p, 0);
			p.Run(Menu.Open);
			LevelLoader.Instance.FinalCut();                // as the last level's exit does
			p.Run("frames 1", "key Escape down", "frames 3", "key Escape up", "frames 20");
			Assert.Equal("scene 4 FinalCut", Menu.Scenes(p).Last());
			Assert.DoesNotContain(EngineHost.Gui, r => r.Text == "SKIP");
			Assert.Contains("play FINALPIANO vol 1", p.Lines);
			p.Run("frames 100");
			Assert.Equal("scene 4 FinalCut", Menu.Scenes(p).Last());
			Assert.Contains("play PRISONDOOR vol 1", p.Lines);
			p.Run("frames 100");
			Assert.Equal("scene 6 Tutorial1", Menu.Scenes(p).Last());
			Assert.Equal(0, Time.timeScale);                // Tutorial1's own cutscene
			p.Run(EndIntro);
			p.Run(Skips(8));
			Assert.Equal("scene 14 Level1-1", Menu.Scenes(p).Last());
		}

		[Fact]
		public void SecretDoorLeadsToTheImaginariumWhoseDoorLeadsBackToLevel2_3()
		{
			using var p = new Play();
			Menu.WriteSave(p, 20);
			p.Run(Menu.Open);
			p.Run("click Play", "frames 60");
			Assert.Equal("scene 34 Level2-3", Menu.Scenes(p).Last());
			p.Run(Warp);
			p.Run(RunRight(80));
			Assert.Equal(1, AchievementManager.stats["SECRETLEVEL"]);
			Assert.Equal("scene 5 SecretRoom", Menu.Scenes(p).Last());
			Assert.Equal(80, ScoreManager.score);           // the level's coins are kept
			p.Run(Warp, "axis Pause 1", "frames 1", "axis Pause 0", "frames 1");
			Assert.Contains(EngineHost.Gui, r => r.Text == "Imaginarium");
			Assert.Contains(EngineHost.Gui, r => r.Text == "Level ? ? ?");
			p.Run("click Resume Game");
			p.Run(RunRight(80));
			p.Run("frames 60");
			Assert.Equal("scene 34 Level2-3", Menu.Scenes(p).Last());
		}

		/// <summary>The fake ending keeps the save's progress; UPGRADELESS only comes with no upgrade bought.</summary>
		[Fact]
		public void FakeEndingSendsThePlayerBackToTheFirstLevel()
		{
			foreach (int tier in new[] { 0, 1 })
			{
				using var p = new Play();
				Menu.WriteSave(p, 44, tier: tier);
				p.Run(Menu.Open);
				p.Run("click Play", "frames 60", Warp);
				Assert.Equal("scene 58 Level3-12", Menu.Scenes(p).Last());
				var box = Lv.Box(new Vector3(3, 3, 0));         // dropped into the door, it does not set it off
				p.Run("frames 20");
				Assert.False(PlayerStateMaster.sleepWalking);
				Object.Destroy(box);
				p.Run(RunRight(80));
				p.Run("frames 60");
				Assert.Equal("scene 14 Level1-1", Menu.Scenes(p).Last());
				Assert.Equal(0, LevelLoader.Instance.getCurrent());
				Assert.Equal(1, AchievementManager.stats["FAKEENDING"]);
				if (tier == 0) Assert.Equal(1, AchievementManager.stats["UPGRADELESS"]);
				else Assert.False(AchievementManager.stats.ContainsKey("UPGRADELESS"));
				Assert.Equal(1, Count(p, "Achievement stat FAKEENDING = 1"));
				Assert.Equal(44, Menu.ReadSave(p).level);
			}
		}

		/// <summary>
		/// The hooks of the hoody, the tutorial and the levels. One-off stats are reported every frame but change (and print)
		/// once; MONEY adds each level's coins. SECRETLEVEL, FAKEENDING and UPGRADELESS are in the tests above, FIRSTUPGRADE
		/// in the front end's shop test.
		/// </summary>
		[Fact]
		public void AchievementHooksRecordTheirStats()
		{
			using var p = new Play();
			Menu.WriteSave(p, 41);
			p.Run(Menu.Open);
			for (int i = 1; i <= 6; i++) AchievementManager.stats["HOODY" + i] = 1;   // found in earlier runs
			p.Run("click Level", "frames 1", "click #18", "click #15", "click 9", "frames 60");   // the prison's level 9
			Assert.Equal("scene 55 Level3-9", Menu.Scenes(p).Last());
			p.Run("frames 200");
			Assert.Equal(1, AchievementManager.stats["HOODY7"]);
			Assert.Equal(1, Count(p, "Achievement: all hoodies found"));

			p.Run("axis Pause 1", "frames 1", "axis Pause 0", "click Main Menu", "frames 1", "click Tutorial");
			p.Run(EndIntro);
			p.Run("click SKIP", "frames 1", Warp);
			p.Run(RunRight(120));                               // into the pit
			p.Run("frames 30");
			Assert.Equal(new[] { "scene 7 Tutorial2", "scene 7 Tutorial2" }, Menu.Scenes(p).TakeLast(2));
			Assert.Equal(1, AchievementManager.stats["TUTORIALDEATH"]);

			p.Run(Skips(7));                                    // Tutorial8's SKIP: back to the menu
			p.Run("click Level", "frames 1", "click 1", "frames 60", Warp);
			Assert.Equal("scene 14 Level1-1", Menu.Scenes(p).Last());
			p.Run(ToExit);                                      // every coin on the way
			Assert.Equal(1, Count(p, "Achievement stat RISKANDREWARD = 1"));
			Assert.Equal(88, AchievementManager.stats["MONEY"]);    // 80 and the combo's 10 %
			p.Run("click goalRetryTxt", "frames 1", Warp);
			Assert.Equal(new[] { "scene 14 Level1-1", "scene 14 Level1-1" }, Menu.Scenes(p).TakeLast(2));
			p.Run(ToExit);
			Assert.Equal(176, AchievementManager.stats["MONEY"]);
			Assert.Equal(1, Count(p, "Achievement stat RISKANDREWARD = 1"));
		}

		[Fact]
		public void AllUpgradesIsRecordedWhenTheShopHasEveryTabAtItsTopTier()
		{
			using var p = new Play();
			Menu.WriteSave(p, 0, tier: 3);
			p.Run(Menu.Open);
			p.Run("frames 5");
			Assert.False(AchievementManager.stats.ContainsKey("ALLUPGRADES"));    // the shop page is not open
			p.Run("click Shop", "frames 5", "click #4");
			Assert.Equal(1, AchievementManager.stats["ALLUPGRADES"]);
			Assert.Equal(1, Count(p, "Achievement stat ALLUPGRADES = 1"));
		}

		[Fact]
		public void TutorialPiecesShowHintsBlinkTypeAndBreak()
		{
			using var p = new Play();
			p.Run(Menu.Open);
			p.Run("click Tutorial");
			p.Run(EndIntro);
			p.Run("click SKIP", "frames 1", Warp);
			Assert.InRange(GameObject.Find("KeyboardHint").renderer.sharedMaterial.color.a, 0.9f, 1f);
			Assert.Equal(0, GameObject.Find("PadHint").renderer.sharedMaterial.color.a);

			p.Run("click SKIP", "frames 1", Warp);              // Tutorial3: burst, and jump while bursting
			var a = GameObject.Find("BankA").renderer.sharedMaterial;
			var b = GameObject.Find("BankB").renderer.sharedMaterial;
			Assert.Equal((1f, 0f), (a.color.a, b.color.a));
			p.Run("mouse 1000 500", "axis Fire1 1", "frames 10", "axis Fire1 0", "frames 2");
			Assert.Equal(0, a.color.a);
			p.Run("axis Jump 1", "frames 2", "axis Jump 0");
			Assert.Equal(1, b.color.a);
			p.Run("frames 60");
			Assert.Equal(0, b.color.a);
			Assert.False(GameObject.Find("TutorialBlink").GetComponent<TutorialBlink>().enabled);
			var plat = GameObject.Find("BlinkingPlat").transform;  // flat (2 x 0.5): it shrinks to nothing and grows back to that shape
			float low = 1, high = 0;
			for (int i = 0; i < 200; i++) { p.Run("frames 1"); low = Mathf.Min(low, plat.localScale.y); high = Mathf.Max(high, plat.localScale.y); }
			Assert.Equal((0f, 0.5f), (low, high));

			p.Run("click SKIP", "frames 1", Warp);              // Tutorial4: the trigger starts the typing
			p.Run(RunRight(40));
			p.Run("frames 160");
			Assert.Equal("Hold the mouse button to charge a burst,\nlet go to burst where it points.\n",
				GameObject.Find("TextTyper").GetComponent<TextMesh>().text);

			p.Run("click SKIP", "frames 1", Warp);              // Tutorial5: the glass breaks
			var mansion = GameObject.Find("FakeMansion");
			p.Run(RunRight(40));
			Assert.False(mansion.active);
			Assert.Contains("play GLASSBREAK vol 1", p.Lines);

			p.Run("click SKIP", "frames 1", Warp);              // Tutorial6: the fake wall goes
			var wall = GameObject.Find("FakeWall");
			p.Run(RunRight(60));
			Assert.False(wall.active);
			Assert.True(PlayerStateMaster.instance.transform.position.x > 0);
		}
	}
}
