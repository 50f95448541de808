/*
 * Starts the build and then drives it one text command at a time. Boot creates the data folder and
 * hands EngineHost the scene list and Scenes.Build before loading scene 0. Run splits a line into
 * words and sends the first word to an EngineHost input or query call. Bad input is printed as a
 * message instead of being thrown.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The player's host side: boots the build (build list, scene builder, data path, scene 0) and runs
	/// one command line at a time. Output goes to EngineHost.Lines (and the console while EngineHost.Echo).
	/// </summary>
	public static class Shell
	{
		/// <summary>
		/// A scene's index is its place in this list, 62 scenes in all; Logo is index 0, so Boot's
		/// Load(0) opens it.
		/// </summary>
		public static readonly string[] BuildList = MakeBuildList();

		static string[] MakeBuildList()
		{
			var list = new System.Collections.Generic.List<string> { "Logo", "Splash", "Loader", "Shop", "FinalCut", "SecretRoom" };
			for (int i = 1; i <= 8; i++) list.Add("Tutorial" + i);
			for (int i = 1; i <= 17; i++) list.Add("Level1-" + i);
			list.Add("Level1-Boss");
			for (int w = 2; w <= 3; w++)
				for (int i = 1; i <= 15; i++) list.Add("Level" + w + "-" + i);
			return list.ToArray();
		}

		public static void Boot(string dataDir)
		{
			Directory.CreateDirectory(dataDir);
			EngineHost.DataPath = Path.GetFullPath(dataDir);
			EngineHost.Scenes = BuildList;
			EngineHost.SceneBuilder = Scenes.Build;
			Assets.Register();
			EngineHost.Load(0);
		}

		static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);
		static bool Down(string s) => s == "down" || s == "on" ? true : s == "up" || s == "off" ? false : throw new FormatException("expected down or up, got " + s);

		public static void Run(string line)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return;
			// rest keeps any inner spaces, so click can name a label made of several words.
			string rest = line.Trim().Substring(w[0].Length).Trim();
			try
			{
				switch (w[0])
				{
					case "frames": EngineHost.Frames(int.Parse(w[1])); break;
					// click and slider step one frame so the GUI sees the change; key, axis and
					// mouse only set the state for later frames.
					case "click": EngineHost.Click(rest); EngineHost.Step(); break;
					// The slider index may be written as "#2" or "2".
					case "slider": EngineHost.SetSlider(int.Parse(w[1].TrimStart('#')), Num(w[2])); EngineHost.Step(); break;
					case "key": EngineHost.SetKey(Enum.Parse<KeyCode>(w[1], true), Down(w[2])); break;
					case "axis": EngineHost.SetAxis(w[1], Num(w[2])); break;
					case "mouse": EngineHost.SetMouse(Num(w[1]), Num(w[2])); break;
					case "mousebutton": EngineHost.SetMouseButton(int.Parse(w[1]), Down(w[2])); break;
					case "joystick": EngineHost.SetJoystick(Down(w[1])); break;
					case "gui": foreach (var r in EngineHost.Gui) EngineHost.Print(r.ToString()); break;
					case "scene": EngineHost.Print($"scene {Application.loadedLevel} {Application.loadedLevelName}"); break;
					case "quit": Application.Quit(); break;
					default: EngineHost.Print("unknown command: " + w[0]); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is OverflowException)
			{
				// A missing argument (IndexOutOfRangeException) ends up here too; any other
				// exception type is not caught.
				EngineHost.Print($"bad command '{line.Trim()}': {e.Message}");
			}
		}
	}
}
