// Stands in for part of the Unity engine: Application (scene loading, data path, quit), Time, Screen, Resources, Debug.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static string dataPath => EngineHost.DataPath;
		public static bool isLoadingLevel => Engine.pendingLoad >= 0;
		public static int levelCount => EngineHost.Scenes.Length;
		public static int loadedLevel => Engine.level;
		public static string loadedLevelName => Engine.levelName;
		public static bool runInBackground { get; set; }
		public static float GetStreamProgressForLevel(int levelIndex) => 1;
		public static void LoadLevel(int index) => Engine.RequestLoad(index);
		public static void LoadLevel(string name)
		{
			int i = Array.IndexOf(EngineHost.Scenes, name);
			if (i < 0) EngineHost.Print($"Level '{name}' (-1) couldn't be loaded because it has not been added to the build settings.");
			else Engine.RequestLoad(i);
		}
		public static void Quit()
		{
			EngineHost.Print("Quit");
			EngineHost.QuitRequested = true;
		}
	}

	public static class Time
	{
		public static float deltaTime => Engine.inFixed ? fixedDeltaTime : fixedDeltaTime * timeScale;
		public static float fixedDeltaTime => 0.02f;
		public static float time => (float)Engine.time;
		public static float realtimeSinceStartup => (float)Engine.realtime;
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1042 by 768 in this stub, unlike Unity, which reports the actual screen or
		/// window size.
		/// </summary>
		public static int width => 1042;
		public static int height => 768;
		public static bool showCursor { get; set; } = true;
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.resources.TryGetValue(path, out var o) ? o : null;
	}

	public static class Debug
	{
		public static void Log(object message) => EngineHost.Print(message?.ToString() ?? "Null");
		/// <summary>
		/// Draws nothing in this stub; in Unity the line shows in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
