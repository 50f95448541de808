using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Steps and readings the front end's tests share.</summary>
	static class Menu
	{
		/// <summary>Skips the logo with a key and reveals the main menu with the first mouse release, then lets the buttons fade in.</summary>
		public static readonly string[] Open = { "key Return down", "frames 1", "key Return up", "mousebutton 0 down", "frames 1", "mousebutton 0 up", "frames 60" };

		/// <summary>The same with a pad: any pad button reveals the menu.</summary>
		public static readonly string[] OpenPad = { "joystick on", "key Return down", "frames 1", "key Return up", "key JoystickButton0 down", "frames 1", "key JoystickButton0 up", "frames 60" };

		/// <summary>Each press ("AXIS" or "AXIS VALUE") pushes an axis or presses a pad button for one frame, then waits out the menus' repeat delay.</summary>
		public static string[] Tap(params string[] presses) => presses.SelectMany(a =>
		{
			var w = a.Split(' ');
			return new[] { $"axis {w[0]} {(w.Length > 1 ? w[1] : "1")}", "frames 1", $"axis {w[0]} 0", "frames 30" };
		}).ToArray();

		/// <summary>The Splash page shown (SplashGUI's one active page).</summary>
		public static int Page() => Array.FindIndex(SplashGUI.instance.pages, g => g.active);

		/// <summary>The text drawn on the pad-focused button (JoystickButton draws the "hover" state art, then its label).</summary>
		public static string Focus()
		{
			var gui = EngineHost.Gui;
			int i = gui.ToList().FindIndex(r => r.Kind == "Texture" && r.Text == "hover");
			return i < 0 ? null : gui[i + 1].Text;
		}

		public static bool Shows(string text) => EngineHost.Gui.Any(r => r.Text == text);

		public static string SaveFile(Play p) => Path.Combine(p.Data, "GameData.xml");

		public static string[] Scenes(Play p) => p.Lines.Where(l => l.StartsWith("scene ")).ToArray();

		/// <summary>A save as an earlier run leaves it, with the given shop tier bought in every tab.</summary>
		public static void WriteSave(Play p, int level, int money = 0, bool joy = false, float volume = 1, int tier = 0)
		{
			var d = new UserData.DemoData { level = level, world = level <= 17 ? 0 : level <= 32 ? 1 : 2, money = money, joyInput = joy, volume = volume,
				shopSpeed = tier, shopBurst = tier, shopWallGrip = tier, shopJump = tier };
			using var w = new StreamWriter(SaveFile(p));
			new XmlSerializer(typeof(UserData.DemoData)).Serialize(w, d);
		}

		public static UserData.DemoData ReadSave(Play p)
		{
			using var r = new StreamReader(SaveFile(p));
			return (UserData.DemoData)new XmlSerializer(typeof(UserData.DemoData)).Deserialize(r);
		}

		/// <summary>The goal menu of a finished level, as Goal opens it (the level scenes come from another part).</summary>
		public static void FinishLevel(Play p) { GameGUI.SetGoal(true); p.Run("frames 1"); }
	}

	/// <summary>The front end (issue 6): logo, main menu, play, level select, loader, shop, options, pad menus.</summary>
	public class FrontEndTests
	{
		[Fact]
		public void LogoFadesInAndOutThenSplashLoadsAndAClickSkips()
		{
			using (var p = new Play())
			{
				p.Run("frames 25");
				var logo = GameObject.Find("MainBG(Clone)").renderer.sharedMaterial;
				Assert.InRange(logo.color.a, 0.4f, 0.6f);
				Assert.False(Screen.showCursor);
				p.Run("frames 100");
				Assert.True(logo.color.a >= 1);
				p.Run("frames 55");
				Assert.InRange(logo.color.a, 0.4f, 0.6f);
				p.Run("frames 30");
				Assert.True(logo.color.a <= 0);
				Assert.True(Menu.Shows("joystickEnable"));
				p.Run("frames 140");
				Assert.Equal(0, Application.loadedLevel);
				p.Run("frames 20");
				Assert.Equal("Splash", Application.loadedLevelName);
			}
			using (var p = new Play())
			{
				p.Run("frames 5", "mousebutton 1 down", "frames 1");
				Assert.Equal("scene 1 Splash", p.Lines.Last());
			}
		}

		[Fact]
		public void MainMenuFirstClickRevealsItPagesSwapTutorialLoadsQuitEnds()
		{
			using (var p = new Play())
			{
				p.Run("key Return down", "frames 1", "key Return up", "frames 5");
				Assert.False(Menu.Shows("Play"));
				p.Run("mousebutton 0 down", "frames 1");
				Assert.False(Menu.Shows("Play"));
				p.Run("mousebutton 0 up", "frames 1", "click Level");
				Assert.Equal(0, Menu.Page());           // still fading in: ignored
				p.Run("frames 60", "click Level");
				Assert.Equal(1, Menu.Page());
				Assert.Equal("play BUTTONSELECT vol 1", p.Lines.Last());
				p.Run("click #20", "frames 1");         // level select's back button
				Assert.Equal(0, Menu.Page());
				p.Run("click Shop");
				Assert.Equal(2, Menu.Page());
				p.Run("click #4");                      // the shop's back button
				Assert.Equal(0, Menu.Page());
				p.Run("click Options");
				Assert.Equal(3, Menu.Page());
				p.Run("click #1", "frames 1");          // the options' back button
				Assert.Equal(0, Menu.Page());
				p.Run("click Tutorial", "frames 1");
				Assert.Equal("Tutorial1", Application.loadedLevelName);
			}
			using (var p = new Play())
			{
				p.Run(Menu.Open);
				p.Run("click Quit", "frames 5");
				Assert.Equal(new[] { "play BUTTONSELECT vol 1", "Quit" }, p.Lines.TakeLast(2));
				Assert.True(EngineHost.QuitRequested);
			}
		}

		[Fact]
		public void PlayContinuesTheSavedLevelThroughLoaderOrStartsTheTutorial()
		{
			using (var p = new Play())
			{
				p.Run(Menu.Open);
				p.Run("click Play", "click Level", "frames 40");
				Assert.Equal(0, Menu.Page());           // once Play is pressed the others are ignored
				Assert.Equal("Splash", Application.loadedLevelName);   // waits for the start sound
				p.Run("frames 15");
				Assert.Equal("Tutorial1", Application.loadedLevelName);
				Assert.False(SoundManager.instance.IsMusicPlaying((int)SOUNDFX.SPLASHMUSIC));
			}
			using (var p = new Play())
			{
				Menu.WriteSave(p, 4);
				p.Run(Menu.Open);
				p.Run("click Play", "frames 55");
				Assert.Equal(new[] { "scene 2 Loader", "scene 18 Level1-5" }, p.Lines.Where(l => l.StartsWith("scene")).Skip(2));
				Assert.Equal(4, LevelLoader.Instance.getCurrent());
			}
		}

		[Fact]
		public void LevelSelectLoadsUnlockedLevelsIgnoresLockedOnesAndSwitchesWorlds()
		{
			using var p = new Play();
			Menu.WriteSave(p, 4);                       // level 4 finished: levels 0-5 open
			p.Run(Menu.Open);
			p.Run("click Level", "frames 1");
			var select = GameObject.Find("LevelSelection").GetComponent<LevelSelection>();
			Assert.True(Menu.Shows("6"));
			Assert.False(Menu.Shows("7"));
			int lines = p.Lines.Count;
			p.Run("click #6", "frames 2");              // level 7's button: locked
			Assert.Equal(lines, p.Lines.Count);
			Assert.Equal(1, Menu.Page());
			p.Run("click #18", "frames 1");             // next world
			Assert.Equal(1, select.currentWorld);
			Assert.True(Menu.Shows("DgnTxt"));
			Assert.False(Menu.Shows("1"));              // the dungeon is all locked
			p.Run("click #16", "click #19");            // previous, previous (the dungeon grid is 15 long)
			Assert.Equal(2, select.currentWorld);       // wraps to the prison
			p.Run("click #17", "frames 1");             // back
			Assert.Equal(0, Menu.Page());
			p.Run("click Level", "key Escape down", "frames 2", "key Escape up");
			Assert.Equal(0, Menu.Page());
			p.Run("click Level", "frames 1", "click #15");   // next: from the prison to the lab
			p.Run("click 6", "frames 2");
			Assert.Equal(new[] { "scene 2 Loader", "scene 19 Level1-6" }, p.Lines.Where(l => l.StartsWith("scene")).Skip(2));
		}

		[Fact]
		public void LoaderShowsLoadingThenLoadsLevelIAsBuildIndexIPlus14()
		{
			using var p = new Play();
			Menu.WriteSave(p, 40);                      // prison level 8 finished: 9 open
			p.Run(Menu.Open);
			p.Run("click Level", "frames 1", "click #19", "click 9");
			Assert.Equal("Loader", Application.loadedLevelName);
			p.Run("frames 1", "gui");
			Assert.Contains("Label \"Loading\" (371, 334, 300, 100)", p.Lines);
			Assert.Equal(41 + 14, Application.loadedLevel);
			Assert.Equal("Level3-9", Application.loadedLevelName);
			Assert.Equal(41, LevelLoader.Instance.getCurrent());
			Assert.Equal(2, LevelLoader.currentWorld);
			Assert.DoesNotContain(p.Lines, l => l.Contains("Exception"));   // the Loader's camera, and no player yet
		}

		[Fact]
		public void SplashShopBuysAnUpgradeAndSavesNoAndEscapeCancel()
		{
			using var p = new Play();
			Menu.WriteSave(p, 0, money: 300);
			p.Run(Menu.Open);
			p.Run("click Shop", "click #0", "frames 1");   // the Speed tab
			Assert.True(Menu.Shows("Speed 1") && Menu.Shows("Price :  $ 100") && Menu.Shows("300"));
			p.Run("click #5");                          // buy
			Assert.True(Menu.Shows(" Purchase ?"));
			p.Run("click No", "frames 1");
			Assert.Equal("play CLICKERROR vol 1", p.Lines.Last());
			Assert.False(Menu.Shows(" Purchase ?"));
			p.Run("click #5", "key Escape down", "frames 2");
			Assert.Equal("play CLICKERROR vol 1", p.Lines.Last());
			Assert.False(Menu.Shows(" Purchase ?"));
			Assert.Equal(300, ScoreManager.score);
			Assert.Equal(0, SceneShop.currentValue[(int)Upgrades.Speed]);
			p.Run("key Escape up", "click Shop", "click #0", "click #5", "click Yes", "frames 6");
			Assert.Contains("play MONEYCASHIN vol 1", p.Lines);
			Assert.Equal(200, ScoreManager.score);
			Assert.Equal(1, SceneShop.currentValue[(int)Upgrades.Speed]);
			Assert.True(Menu.Shows("Speed 2") && Menu.Shows("Price :  $ 250") && Menu.Shows("200"));
			var save = Menu.ReadSave(p);
			Assert.Equal((200.0, 1), (save.money, save.shopSpeed));
			Assert.Equal(1, AchievementManager.stats["FIRSTUPGRADE"]);
		}

		/// <summary>Slip 10.4: Yes with too little money used to move the shop on to the next tier.</summary>
		[Fact]
		public void RefusedPurchasePlaysClickErrorAndKeepsTheSameTier()
		{
			using var p = new Play();
			Menu.WriteSave(p, 0, money: 50);
			p.Run(Menu.Open);
			p.Run("click Shop", "click #1", "click #5", "click Yes", "frames 6");   // Burst 1 costs 100
			Assert.Contains("play CLICKERROR vol 1", p.Lines);
			Assert.Equal(50, ScoreManager.score);
			Assert.Equal(0, SceneShop.currentValue[(int)Upgrades.Burst]);
			Assert.True(Menu.Shows("Burst 1"));
			Assert.False(Menu.Shows("Burst 2"));
			Assert.Equal(0, Menu.ReadSave(p).shopBurst);
		}

		[Fact]
		public void ShopSceneAfterALevelBuysThenContinueGoesOnAndMenuGoesToSplash()
		{
			using var p = new Play();
			Menu.WriteSave(p, 4, money: 300);
			p.Run(Menu.Open);
			p.Run("click Level", "click 5", "frames 2");       // level 4 (Level1-5)
			Menu.FinishLevel(p);
			p.Run("click Shop", "frames 1");
			Assert.Equal("Shop", Application.loadedLevelName);
			Assert.Equal(5, Menu.ReadSave(p).level);          // the goal menu saved the next level
			Assert.True(Menu.Shows("Next : Level1-6 1 - 6"));
			p.Run("click #3", "click #6", "click Yes", "frames 6");   // Jump tab, buy
			Assert.Equal(1, SceneShop.currentValue[(int)Upgrades.Jump]);
			var save = Menu.ReadSave(p);
			Assert.Equal((200.0, 1, 5), (save.money, save.shopJump, save.level));
			p.Run("click continueTxt", "frames 2");
			Assert.Equal("Level1-6", Application.loadedLevelName);
			Assert.Equal(5, LevelLoader.Instance.getCurrent());
			Menu.FinishLevel(p);
			p.Run("click Shop", "frames 1", "click Menu", "frames 1");
			Assert.Equal("Splash", Application.loadedLevelName);
			Assert.Equal(6, Menu.ReadSave(p).level);
		}

		[Fact]
		public void OptionsSetControllerMuteVolumeClearDataAndBackSaves()
		{
			using var p = new Play();
			Menu.WriteSave(p, 10, money: 300, tier: 2);
			p.Run(Menu.Open);
			p.Run("click Options", "click Mouse&Keys");
			Assert.False(GameGUI.joyPad);                        // no pad connected: only the click sound
			Assert.Equal("play BUTTONSELECT vol 1", p.Lines.Last());
			p.Run("click Mute", "slider #0 0.5");
			Assert.True(SoundManager.instance.GetMasterMute());
			Assert.Equal(0.5f, SoundManager.instance.GetMasterVolume());
			p.Run("click Clear Data", "click No");
			Assert.True(File.Exists(Menu.SaveFile(p)));
			p.Run("click Clear Data", "key Escape down", "frames 1", "key Escape up", "frames 1");
			Assert.Equal(3, Menu.Page());                        // Escape does not leave while asking
			p.Run("click Yes");
			Assert.False(File.Exists(Menu.SaveFile(p)));
			Assert.Equal((0, 0, 0), (ScoreManager.score, LevelLoader.lastLevel, SceneShop.currentValue[0]));
			p.Run("click #1", "frames 1");                       // back
			Assert.Equal(0, Menu.Page());
			var save = Menu.ReadSave(p);
			Assert.Equal((0, 0.0, 0.5f, true, false), (save.level, save.money, save.volume, save.mute, save.joyInput));
			p.Run("joystick on", "click Options", "click Mouse&Keys", "frames 1");
			Assert.True(GameGUI.joyPad);
			Assert.True(Menu.ReadSave(p).joyInput);
			Assert.Equal("Joystick", Menu.Focus());              // the page now takes the pad
			p.Run("joystick off", "frames 1", "click #1", "frames 1", "click Tutorial", "frames 1");
			Assert.Equal(0, ScoreManager.score);                 // the new game after Clear Data starts with no money
		}

		[Fact]
		public void PadMovesTheFocusAndPressesInEachMenu()
		{
			using var p = new Play();
			Menu.WriteSave(p, 4, money: 300, joy: true);
			p.Run(Menu.OpenPad);
			Assert.Equal("Play", Menu.Focus());
			p.Run(Menu.Tap("JoyVertical -1"));
			Assert.Equal("Level", Menu.Focus());
			p.Run(Menu.Tap("JoyJump"));
			Assert.Equal(1, Menu.Page());
			Assert.Equal("1", Menu.Focus());                     // the grid, on the first level
			p.Run(Menu.Tap("JoyHorizontal"));
			Assert.Equal("2", Menu.Focus());
			p.Run(Menu.Tap("JoyVertical -1", "JoyJump"));  // down: level 8 is locked, so to Back
			Assert.Equal(0, Menu.Page());

			p.Run(Menu.Tap("JoyVertical -1", "JoyJump"));  // Shop
			Assert.Equal(2, Menu.Page());
			p.Run(Menu.Tap("JoyHorizontal"));                    // next tab: its page opens
			int tab = SceneShop.instance.GetCurrentPage();
			p.Run(Menu.Tap("JoyVertical -1", "JoyJump"));  // down to buy, press: No is focused
			Assert.Equal("No", Menu.Focus());
			p.Run(Menu.Tap("JoyHorizontal", "JoyJump"));    // Yes
			Assert.Equal(1, SceneShop.currentValue[tab]);
			Assert.Equal(200, ScoreManager.score);
			p.Run(Menu.Tap("JoyVertical -1", "JoyJump"));  // down to back
			Assert.Equal(0, Menu.Page());

			p.Run(Menu.Tap("JoyVertical -1", "JoyVertical -1", "JoyJump"));   // Options
			Assert.Equal(3, Menu.Page());
			p.Run(Menu.Tap("JoyVertical -1", "JoyJump"));  // Mute
			Assert.True(SoundManager.instance.GetMasterMute());
			p.Run(Menu.Tap("JoyVertical -1"));
			p.Run("axis JoyHorizontal -1", "frames 40", "axis JoyHorizontal 0");
			Assert.InRange(SoundManager.instance.GetMasterVolume(), 0.45f, 0.55f);   // 1/80 a frame
			p.Run(Menu.Tap("JoyVertical -1", "JoyJump"));  // Clear Data asks, No is focused
			Assert.Equal("No", Menu.Focus());
			p.Run(Menu.Tap("JoyJump"));
			Assert.True(File.Exists(Menu.SaveFile(p)));
			p.Run(Menu.Tap("JoyVertical -1", "JoyJump"));  // back saves
			Assert.Equal(0, Menu.Page());
			Assert.True(Menu.ReadSave(p).mute);
		}

		[Fact]
		public void PadDrivesTheGoalMenuAndTheShopSceneToMenu()
		{
			using var p = new Play();
			Menu.WriteSave(p, 4, joy: true);
			p.Run(Menu.OpenPad);
			p.Run(Menu.Tap("JoyVertical -1", "JoyJump", "JoyJump"));   // Level, then the focused level 1
			Assert.Equal("Level1-1", Application.loadedLevelName);
			Menu.FinishLevel(p);
			p.Run(Menu.Tap("JoyHorizontal", "JoyHorizontal", "JoyJump"));   // the goal menu's Shop
			Assert.Equal("Shop", Application.loadedLevelName);
			p.Run(Menu.Tap("JoyVertical -1", "JoyVertical -1", "JoyHorizontal"));   // past the buy button to Continue, then Menu
			Assert.Equal("Menu", Menu.Focus());
			p.Run(Menu.Tap("JoyJump"));
			Assert.Equal("Splash", Application.loadedLevelName);
		}

		/// <summary>Slip 10.2: the prison grid's search for an open level started past the end of the locks.</summary>
		[Fact]
		public void PadGridOnALockedLevelFocusesTheLastOpenOne()
		{
			using var p = new Play();
			Menu.WriteSave(p, 35, joy: true);                   // prison levels 1-4 open
			p.Run(Menu.OpenPad);
			p.Run(Menu.Tap("JoyVertical -1", "JoyJump"));  // Level
			p.Run(Menu.Tap("JoyVertical 1", "JoyJump"));   // up to the arrows, previous: the prison
			p.Run(Menu.Tap("JoyVertical -1"));
			Assert.Equal("1", Menu.Focus());
			p.Run(Menu.Tap("JoyHorizontal -1"));              // left wraps to 15, locked
			Assert.Equal("4", Menu.Focus());
			Assert.DoesNotContain(p.Lines, l => l.Contains("Exception"));
			p.Run(Menu.Tap("JoyJump"));
			Assert.Equal("Level3-4", Application.loadedLevelName);
		}
	}
}
