// Stands in for part of the Unity engine: Input (keys, named axes and buttons, mouse, joysticks), set by the host.
// Down/Up are the edges between the previous frame's state and this frame's.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, Space = 32,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10
	}

	public static class Input
	{
		internal class State
		{
			public HashSet<KeyCode> keys = new HashSet<KeyCode>();
			public Dictionary<string, float> axes = new Dictionary<string, float>();
			public bool[] mouse = new bool[3];
			public State Copy() => new State { keys = new HashSet<KeyCode>(keys), axes = new Dictionary<string, float>(axes), mouse = (bool[])mouse.Clone() };
			public float Axis(string n) => axes.TryGetValue(n, out float v) ? v : 0;
		}
		internal static State host = new State(), cur = new State(), last = new State();
		internal static Vector3 mouse;
		internal static string[] joysticks = new string[0];
		static bool reset;

		internal static void Clear() { host = new State(); cur = new State(); last = new State(); mouse = Vector3.zero; joysticks = new string[0]; reset = false; }
		internal static void BeginFrame() { last = cur; cur = host.Copy(); reset = false; }

		internal static Event MakeEvent()
		{
			var e = new Event { mousePosition = new Vector2(mouse.x, Screen.height - mouse.y) };
			var k = cur.keys.FirstOrDefault(x => !last.keys.Contains(x));
			if (k != KeyCode.None && !reset) { e.type = EventType.KeyDown; e.keyCode = k; }
			else if (Enumerable.Range(0, 3).Any(GetMouseButtonDown)) e.type = EventType.MouseDown;
			else if (Enumerable.Range(0, 3).Any(GetMouseButtonUp)) e.type = EventType.MouseUp;
			return e;
		}

		public static Vector3 mousePosition => mouse;
		public static bool anyKeyDown => !reset && (cur.keys.Any(k => !last.keys.Contains(k)) || Enumerable.Range(0, 3).Any(GetMouseButtonDown) || cur.axes.Keys.Any(GetButtonDown));
		public static bool GetKey(KeyCode key) => !reset && cur.keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => !reset && cur.keys.Contains(key) && !last.keys.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !reset && !cur.keys.Contains(key) && last.keys.Contains(key);
		public static float GetAxis(string axisName) => reset ? 0 : cur.Axis(axisName);
		/// <summary>
		/// Both give the host's value unsmoothed here; in Unity, GetAxis eases toward the input by
		/// the axis sensitivity and gravity, while GetAxisRaw does not.
		/// </summary>
		public static float GetAxisRaw(string axisName) => GetAxis(axisName);
		/// <summary>
		/// A button counts as down here when the host sets the value of that name to nonzero,
		/// whereas Unity reads the keys that the Input Manager maps to the button.
		/// </summary>
		public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0;
		public static bool GetButtonDown(string buttonName) => !reset && cur.Axis(buttonName) != 0 && last.Axis(buttonName) == 0;
		public static bool GetButtonUp(string buttonName) => !reset && cur.Axis(buttonName) == 0 && last.Axis(buttonName) != 0;
		public static bool GetMouseButtonDown(int button) => !reset && cur.mouse[button] && !last.mouse[button];
		public static bool GetMouseButtonUp(int button) => !reset && !cur.mouse[button] && last.mouse[button];
		public static string[] GetJoystickNames() => (string[])joysticks.Clone();
		public static void ResetInputAxes() => reset = true;
	}
}
