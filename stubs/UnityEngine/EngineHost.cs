// Stands in for part of the Unity engine: the host side of Unity's player (what the engine does outside the scripts),
// for the console player and the tests. These are the only members that are not Unity's.
//   Scenes                  the build list (scene names by index)
//   SceneBuilder            (index, name) => creates the objects of the scene being loaded (Awake runs after it returns)
//   DataPath                Application.dataPath
//   Load(index)             loads a build scene now, as a LoadLevel request does at the end of a frame
//   Build(action)           runs object creation with Awake/OnEnable held back until it ends
//   NewAsset(name, parent)  a GameObject that is an asset (prefab template): no messages, not found by Find; children made under it too
//   AddResource(path, obj)  registers obj for Resources.Load(path); a GameObject becomes an asset
//   NewClip(name, length)   an AudioClip
//   Step(), Frames(n)       run one frame / n frames (0.02 s each; Frames stops once Quit was asked)
//   SetKey(key, down), SetAxis(name, value), SetMouse(x, y) (screen, y up), SetMouseButton(n, down), SetJoystick(on)
//   Click(text or "#N")     pending click for the next OnGUI pass: the first button with that text, or the Nth button drawn
//   SetSlider(n, value)     value the Nth HorizontalSlider returns in the next frame
//   Gui                     controls drawn in the last frame (Kind, Text, Rect, Index among buttons or sliders, else -1)
//   Lines, Echo, Print(s)   output lines (also written to the Console while Echo is true)
//   QuitRequested           set by Application.Quit
//   Reset()                 destroys everything (kept objects too), clears resources, build list, input, time, GUI, output
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		public record GuiRecord(string Kind, string Text, Rect Rect, int Index)
		{
			public override string ToString() => $"{(Index >= 0 ? "#" + Index + " " : "")}{Kind} \"{Text}\" {Rect}";
		}

		public static string[] Scenes { get; set; } = new string[0];
		public static Action<int, string> SceneBuilder { get; set; }
		public static string DataPath { get; set; } = "";
		public static List<string> Lines { get; } = new List<string>();
		public static bool Echo { get; set; } = true;
		public static bool QuitRequested { get; set; }
		public static IReadOnlyList<GuiRecord> Gui => GUI.records;

		public static void Print(string line)
		{
			Lines.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		public static void Load(int index) => Engine.Load(index);
		public static void Build(Action action) => Engine.Build(action);

		public static GameObject NewAsset(string name, Transform parent = null)
		{
			Engine.makingAsset = true;
			try
			{
				var go = new GameObject(name);
				if (parent != null) { go.transform.parentT = parent; parent.children.Add(go.transform); }
				return go;
			}
			finally { Engine.makingAsset = false; }
		}

		public static void AddResource(string path, Object obj)
		{
			if (obj is GameObject g && !g.asset) Engine.MakeAsset(g);
			Engine.resources[path] = obj;
		}

		public static AudioClip NewClip(string name, float length) => new AudioClip { name = name, length = length };

		public static void Step() => Engine.Frame();
		public static void Frames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Engine.Frame(); }

		public static void SetKey(KeyCode key, bool down) { if (down) Input.host.keys.Add(key); else Input.host.keys.Remove(key); }
		public static void SetAxis(string name, float value) => Input.host.axes[name] = value;
		public static void SetMouse(float x, float y) => Input.mouse = new Vector3(x, y, 0);
		public static void SetMouseButton(int n, bool down) => Input.host.mouse[n] = down;
		public static void SetJoystick(bool on) => Input.joysticks = on ? new[] { "Controller" } : new string[0];
		public static void Click(string control) => GUI.click = control;
		public static void SetSlider(int n, float value) => GUI.sliderValues[n] = value;

		public static void Reset()
		{
			Engine.Reset();
			Lines.Clear();
			QuitRequested = false;
			Scenes = new string[0];
			SceneBuilder = null;
		}
	}
}
