using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// One test's world: resets the engine and the game's statics, gives Application.dataPath a temporary
	/// folder, and (unless boot is false) starts the player there, at build scene 0. Dispose cleans up.
	/// </summary>
	public sealed class Play : IDisposable
	{
		public readonly string Data = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

		public Play(bool boot = true)
		{
			EngineHost.Reset();
			EngineHost.Echo = false;
			ResetGameStatics();
			Directory.CreateDirectory(Data);
			EngineHost.DataPath = Data;
			// LevelLoader reads Application.dataPath once, when its class is first used, as in a new run of the player.
			LevelLoader.dataPath = Data;
			if (boot) Shell.Boot(Data);
		}

		public List<string> Lines => EngineHost.Lines;

		/// <summary>Runs player command lines, e.g. Run("frames 60", "gui").</summary>
		public void Run(params string[] lines) { foreach (var l in lines) Shell.Run(l); }

		static List<(FieldInfo f, object v)> start;

		/// <summary>Sets every static field of the game's own classes back to its value at the first call (collections copied).</summary>
		public static void ResetGameStatics()
		{
			start ??= (from t in typeof(Logo).Assembly.GetTypes()
				where !t.ContainsGenericParameters
				from f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				where !f.IsLiteral && !f.IsInitOnly
				select (f, Copy(f.GetValue(null)))).ToList();
			foreach (var (f, v) in start) f.SetValue(null, Copy(v));
		}

		static object Copy(object v) => v is Array a ? a.Clone()
			: (v is IList || v is IDictionary) && v.GetType().IsGenericType ? Activator.CreateInstance(v.GetType(), v) : v;

		public void Dispose()
		{
			EngineHost.Reset();
			try { Directory.Delete(Data, true); } catch (IOException) { }
		}
	}
}
