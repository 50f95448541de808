using System.Linq;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The story scenes: Tutorial1..8 and SecretRoom (the shared room of PlayableScene with their pieces) and FinalCut
	/// (a CutScene and its CutPage pages), and the story pieces placed in levels (LevelStory). Where the code does not
	/// say which tutorial a piece belongs to, each tutorial gets one:
	///   Tutorial1  CutScene (one page), TutorialStart (shake, hover, burst right), TheFearPopup (HOODY1); no warp,
	///              so the player starts where the scene puts it: at the left wall, just clear of the floor. The intro
	///              burst's length follows the bought Burst level (10 to 20.8 right), so the floor runs on to x 16 and
	///              the pit, ledge, exit, right wall and the camera's DownRight bound move 12 right; the intro and its
	///              glide end at x 3.4 to 14.6. The camera does not scroll in x here, so its view is 28 high (UpLeft
	///              y 25) to show x -13..25
	///   Tutorial2  TutorialFadeIn and TutorialFadeInJoystick (the keyboard and the pad hint)
	///   Tutorial3  TutorialBlink (its two banners) and a blinking platform over the pit
	///   Tutorial4  TextTyper with its TextTrigger
	///   Tutorial5  TutorialFakeMansion (glass-break trigger and the fake building)
	///   Tutorial6  TutorialFakeMansionWall (trigger and the fake wall)
	///   Tutorial7, Tutorial8  the room alone
	///   every tutorial  TutorialAchievement (TUTORIALDEATH)
	///   SecretRoom  SecretDoorFinal, on the floor at x 3 (walk right into it)
	/// In levels: Level1-1 RiskAchievement (take every coin); Level2-3 SecretDoor (it is the level SecretDoorFinal
	/// sends the player back to, so LevelLoader's current level stays right); Level3-12 FakePrisonDoorUpdate (one of the
	/// prison levels CameraControl gives a backdrop of its own); TheFearPopup in the seven levels TheFearPopup names.
	/// The doors stand on the floor at x 3, past the coins, before the pit. Triggers lie on a layer the player's rays skip.
	/// </summary>
	public static partial class Scenes
	{
		static readonly string[] HoodyLevels = { "Tutorial1", "Level1-7", "Level1-13", "Level1-15", "Level2-6", "Level2-10", "Level3-9" };

		static partial void Tutorial(string name)
		{
			if (name == "FinalCut")
			{
				FinalCutScene();
				return;
			}
			var player = PlayableScene(name);
			if (name == "SecretRoom")
			{
				Door("SecretDoorFinal");
				return;
			}
			Add(new GameObject("TutorialAchievement"), "TutorialAchievement");
			if (HoodyLevels.Contains(name)) Popup();
			if (name == "Tutorial1")
			{
				player.transform.position = new Vector3(-11.4f, 1.3f, 0);
				Block("FloorIntro", new Vector3(10, -0.5f, 0), new Vector3(12, 1, 2));
				foreach (var moved in new[] { "Ledge", "Exit", "WallRight", "DownRight" })
					GameObject.Find(moved).transform.position += new Vector3(12, 0, 0);
				GameObject.Find("UpLeft").transform.position = new Vector3(-13, 25, 0);
				GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize = 14;
				Add(new GameObject("CutScene"), "CutScene", ("maxFadeTime", 0.25f), ("pages", new[] {
					Page("Intro", new[] { "RUMBLE", "ALARM" }, new Rect(60, 134, 440, 500), new Rect(542, 134, 440, 500)) }));
				Add(new GameObject("TutorialStart"), "TutorialStart");
			}
			else if (name == "Tutorial2")
			{
				Hint("KeyboardHint", new Vector3(-6, 6, 0), "TutorialFadeIn");
				Hint("PadHint", new Vector3(-6, 6, 0), "TutorialFadeInJoystick");
			}
			else if (name == "Tutorial3")
			{
				Add(new GameObject("TutorialBlink"), "TutorialBlink", ("bankA", Banner("BankA", new Vector3(-6, 8, 0))),
					("bankB", Banner("BankB", new Vector3(-6, 6, 0))));
				var plat = Block("BlinkingPlat", new Vector3(6, 2, 0), new Vector3(2, 0.5f, 2));
				Part(plat, "Mesh", Vector3.zero).AddComponent<MeshRenderer>();
				var blinker = (BlinkingPlat)Add(plat, "BlinkingPlat");
				var group = Add(new GameObject("BlinkingGroup"), "BlinkingGroup", ("offTimer", 2f), ("blinkers", new[] { blinker }));
				Add(new GameObject("BlinkingPlatManager"), "BlinkingPlatManager", ("cooldownTimer", 1f), ("blinkGroup", new[] { (BlinkingGroup)group }));
			}
			else if (name == "Tutorial4")
			{
				var typer = new GameObject("TextTyper");
				typer.transform.position = new Vector3(-8, 10, 0);
				Add(typer, "TextTyper", ("toType", new[] { "Hold the mouse button to charge a burst,", "let go to burst where it points." }),
					("size", 40), ("MAXTIMER", 0.02f));
				Trigger("TextTrigger", new Vector3(-4, 1, 0), "TextTrigger").transform.parent = typer.transform;
			}
			else if (name == "Tutorial5")
			{
				var mansion = new GameObject("FakeMansion");
				mansion.transform.position = new Vector3(0, 3, 0);
				mansion.AddComponent<MeshRenderer>();
				Trigger("GlassTrigger", new Vector3(-2, 1, 0), "TutorialFakeMansion", ("fakeMansion", mansion));
			}
			else if (name == "Tutorial6")
			{
				var wall = Block("FakeWall", new Vector3(-1, 1.5f, 0), new Vector3(1, 3, 2));
				wall.AddComponent<MeshRenderer>();
				Trigger("WallTrigger", new Vector3(-3, 1, 0), "TutorialFakeMansionWall", ("fakeWall", wall));
			}
		}

		static partial void LevelStory(string name)
		{
			if (name == "Level1-1") Add(new GameObject("RiskAchievement"), "RiskAchievement");
			else if (name == "Level2-3") Door("SecretDoor");
			else if (name == "Level3-12") Door("FakePrisonDoorUpdate");
			if (HoodyLevels.Contains(name)) Popup();
		}

		/// <summary>The door triggers: a trigger box on the floor at x 3, which the player walks into going right.</summary>
		static void Door(string type) => Trigger(type, new Vector3(3, 1, 0), type);

		/// <summary>A trigger box 1 x 2 standing at the given centre (Scenes.Level.cs's Trigger) with the script type.</summary>
		static GameObject Trigger(string name, Vector3 at, string type, params (string, object)[] values)
		{
			var go = Trigger(name, at, new Vector3(1, 2, 1));
			Add(go, type, values);
			return go;
		}

		/// <summary>The hoody: it waits 1-2 s behind the left wall, slides 2 right into view, and hides again once the player comes within 3.</summary>
		static void Popup()
		{
			var go = new GameObject("TheFearPopup");
			go.transform.position = new Vector3(-13, 8, 0);
			Part(go, "Hoody", Vector3.zero).AddComponent<MeshRenderer>();
			Add(go, "TheFearPopup", ("maxRad", 3f), ("minTimer", 1f), ("maxTimer", 2f), ("direction", new Vector2(2, 0)), ("zRot", -90f));
		}

		/// <summary>A hint sign whose own material (renderer.materials[0]) its fade script raises.</summary>
		static void Hint(string name, Vector3 at, string type)
		{
			var go = new GameObject(name);
			go.transform.position = at;
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = name };
			Add(go, type, ("time", 1f), ("speed", 1f));
		}

		/// <summary>A banner with a material of its own (TutorialBlink fades it through renderer.sharedMaterial).</summary>
		static GameObject Banner(string name, Vector3 at)
		{
			var go = new GameObject(name);
			go.transform.position = at;
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = name };
			return go;
		}

		/// <summary>
		/// FinalCut: two pages of one slide each; the first brings in the final piano (which Tutorial1 fades out), the
		/// second lands with the prison door.
		/// </summary>
		static void FinalCutScene()
		{
			Managers();
			Add(new GameObject("CutScene"), "CutScene", ("maxFadeTime", 0.25f), ("pages", new[] {
				Page("Escape", new[] { "FINALPIANO" }, new Rect(100, 84, 842, 600)),
				Page("Free", new[] { "PRISONDOOR" }, new Rect(100, 84, 842, 600)) }));
		}

		/// <summary>
		/// A cutscene page (a prefab, which CutScene instantiates): a GUITexture for its backdrop and fade, and one slide
		/// per final rect, each coming in from the right edge with the entry sound named (a SOUNDFX name, as
		/// SoundManager.FindByClip looks clips up by name).
		/// </summary>
		static GameObject Page(string name, string[] sounds, params Rect[] final)
		{
			var go = EngineHost.NewAsset("Page" + name);
			go.AddComponent<GUITexture>().texture = new Texture2D(128, 128) { name = "Back" + name };
			Add(go, "CutPage", ("maxTimer", 0.5f), ("timeBetweenSlide", 0.2f),
				("finalPos", final.Select(r => new Vector2(r.x, r.y)).ToArray()),
				("slideShow", final.Select(r => new Rect(1042, r.y, r.width, r.height)).ToArray()),
				("txtForSlide", final.Select((r, i) => new Texture2D(128, 128) { name = name + (i + 1) }).ToArray()),
				("soundForSlide", sounds.Select(s => EngineHost.NewClip(s, 1)).ToArray()));
			return go;
		}
	}
}
