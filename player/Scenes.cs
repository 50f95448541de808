using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
	/// <summary>
	/// Scene stand-ins: builds the objects of a build scene by name (the objects and components the code of
	/// that scene looks up, with plain inspector values). Groups of scenes live in partial files
	/// (Scenes.FrontEnd.cs: Splash, Loader, Shop; Scenes.Tutorial.cs: the tutorials, FinalCut, SecretRoom;
	/// Scenes.Level.cs and Scenes.Bosses.cs: the levels;
	/// Scenes.Effects.cs: the effects); a scene with no builder is empty.
	/// </summary>
	public static partial class Scenes
	{
		public static void Build(int index, string name)
		{
			EngineHost.Print($"scene {index} {name}");
			if (name == "Logo") Logo();
			else if (name.StartsWith("Tutorial") || name == "FinalCut" || name == "SecretRoom") Tutorial(name);
			else if (name.StartsWith("Level")) { Level(name); Bosses(name); }
			else FrontEnd(name);
		}

		static partial void FrontEnd(string name);
		static partial void Tutorial(string name);
		static partial void Level(string name);
		static partial void Bosses(string name);

		static void Logo()
		{
			Managers();
			Add(new GameObject("Logo"), "Logo", ("maxLogoTimer", 2f), ("alphaScale", 1f));
		}

		/// <summary>The managers object, made once in Logo and kept across loads.</summary>
		static void Managers()
		{
			if (GameObject.Find("Managers") != null) return;
			var m = new GameObject("Managers");
			Object.DontDestroyOnLoad(m);
			Add(m, "custom_inputs");
			Add(m, "LvNames", ("world1", LevelNames(1)), ("world2", LevelNames(2)), ("world3", LevelNames(3)));
			Add(m, "Tips");
			Add(m, "SoundManager", ("clips", Enum.GetNames(typeof(SOUNDFX)).Select(n => EngineHost.NewClip(n, n.EndsWith("MUSIC") ? 60 : 1)).ToArray()));
			Add(m, "AchievementManager");
			Add(m, "ParticleManager", ("_pool", Enum.GetNames(typeof(FXID)).Select(FxPrefab).ToArray()));
			// GameGUI's HUD, pause and goal menus (rects in the 1042x768 GUI space), the crosshair's colour cycles
			// (two colours each: an empty one throws in the level's LateUpdate) and the level-name intro's timing.
			Color[] cycle = { Color.white, Color.red };
			Add(m, "GameGUI", ("cInput", m), ("money", new Rect(20, 20, 150, 40)), ("skipTutorial", new Rect(900, 700, 120, 50)),
				("pauseButtonRect", new Rect(371, 200, 300, 380)), ("currentLvRect", new Rect(321, 100, 400, 50)), ("currentLvNumRect", new Rect(321, 150, 400, 40)),
				("resume", new Rect(421, 250, 200, 50)), ("retryRect", new Rect(421, 310, 200, 50)), ("mainMenu", new Rect(421, 370, 200, 50)),
				("muteRect", new Rect(421, 430, 200, 50)), ("mutePic", new Rect(631, 430, 50, 50)), ("volume", new Rect(421, 500, 200, 30)),
				("goalContainer", new Rect(221, 150, 600, 450)), ("goalTitle", new Rect(251, 170, 540, 50)), ("goalNextLvName", new Rect(251, 230, 540, 40)),
				("goalTips", new Rect(251, 280, 540, 80)), ("goalContinue", new Rect(251, 520, 120, 60)), ("goalRetry", new Rect(391, 520, 120, 60)),
				("goalShop", new Rect(531, 520, 120, 60)), ("goalMain", new Rect(671, 520, 120, 60)),
				("midColorArr", cycle), ("arrowColorArr", cycle.ToArray()), ("dotColorArr", cycle.ToArray()),
				("maxIntroT", 2f), ("lvInVel", 1f), ("lvOutVel", 1f));
		}

		/// <summary>A blank effect prefab: a particle system, tagged with its FXID name (the pool matches prefabs by tag).</summary>
		static GameObject FxPrefab(string name)
		{
			var go = EngineHost.NewAsset(name);
			go.tag = name;
			go.AddComponent<ParticleSystem>();
			FxScripts(go, name);
			return go;
		}

		/// <summary>The scripts an effect prefab carries where the code looks them up on it (Scenes.Effects.cs).</summary>
		static partial void FxScripts(GameObject fx, string name);

		/// <summary>The level names of a world: its scene names in the build list.</summary>
		public static string[] LevelNames(int world) => Shell.BuildList.Where(s => s.StartsWith("Level" + world + "-")).ToArray();

		public static Camera MainCamera()
		{
			var go = new GameObject("Main Camera") { tag = "MainCamera" };
			go.transform.position = new Vector3(0, 0, -10);
			return go.AddComponent<Camera>();
		}

		/// <summary>
		/// Adds the script named type, when it is compiled in (else returns null), fills its unset serialized fields the way
		/// Unity's loader does (empty arrays and lists, new styles, blank art named after the field), then sets the given values.
		/// </summary>
		public static Component Add(GameObject go, string type, params (string field, object value)[] values)
		{
			var t = Type.GetType(type + ", Assembly-CSharp");
			if (t == null) return null;
			var c = go.AddComponent(type);
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(c) == null && !f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(c, Blank(f.FieldType, f.Name));
			foreach (var (field, value) in values)
				(t.GetField(field) ?? throw new MissingFieldException(type, field)).SetValue(c, value);
			return c;
		}

		/// <summary>A style whose state backgrounds are blank art named after the state, so `gui` tells a pad-focused button ("hover") and a pressed one ("active").</summary>
		static GUIStyle Style()
		{
			var s = new GUIStyle();
			s.normal.background = new Texture2D(128, 128) { name = "normal" };
			s.hover.background = new Texture2D(128, 128) { name = "hover" };
			s.active.background = new Texture2D(128, 128) { name = "active" };
			return s;
		}

		static object Blank(Type t, string name)
		{
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t == typeof(string)) return "";
			if (t.IsGenericType && typeof(IList).IsAssignableFrom(t)) return Activator.CreateInstance(t);
			if (t == typeof(GUIStyle)) return Style();
			if (t == typeof(GUISkin)) return new GUISkin { button = Style(), customStyles = Enumerable.Range(0, 40).Select(i => Style()).ToArray() };
			if (t == typeof(Texture2D) || t == typeof(Texture)) return new Texture2D(128, 128) { name = name };
			if (t == typeof(Material) || t == typeof(Font)) return Activator.CreateInstance(t);
			if (t == typeof(AudioClip)) return EngineHost.NewClip(name, 1);
			return null;
		}
	}
}
