// Stands in for part of the Unity engine: the immediate-mode GUI (GUI, GUISkin, GUIStyle, Event, Font).
// Nothing is drawn: each control call is recorded for the frame, and buttons report the host's pending click.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextClipping { Overflow, Clip }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum EventType { MouseDown, MouseUp, KeyDown, KeyUp, Repaint }

	public class Font : Object
	{
		public Material material { get; } = new Material();
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; } = Color.black;
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; } = new GUIStyleState();
		public GUIStyleState hover { get; } = new GUIStyleState();
		public GUIStyleState active { get; } = new GUIStyleState();
		public TextAnchor alignment { get; set; }
		public RectOffset border { get; set; } = new RectOffset();
		public RectOffset margin { get; set; } = new RectOffset();
		public RectOffset overflow { get; set; } = new RectOffset();
		public RectOffset padding { get; set; } = new RectOffset();
		public TextClipping clipping { get; set; }
		public Vector2 contentOffset { get; set; }
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public bool stretchHeight { get; set; }
		public bool stretchWidth { get; set; }
		public bool wordWrap { get; set; }
		// a plain text measure: 0.6 of the font size a character, plus padding
		public void CalcMinMaxWidth(GUIContent content, out float minWidth, out float maxWidth)
		{
			minWidth = maxWidth = (content.text ?? "").Length * (fontSize > 0 ? fontSize : 13) * 0.6f + padding.left + padding.right;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle button { get; set; } = new GUIStyle();
		public GUIStyle label { get; set; } = new GUIStyle();
		public GUIStyle textField { get; set; } = new GUIStyle();
		public GUIStyle horizontalSliderThumb { get; set; } = new GUIStyle();
		public GUIStyle[] customStyles { get; set; } = Enumerable.Range(0, 40).Select(i => new GUIStyle()).ToArray();
	}

	public class Event
	{
		public static Event current { get; internal set; } = new Event();
		public Vector2 mousePosition { get; internal set; }
		public EventType type { get; internal set; } = EventType.Repaint;
		public KeyCode keyCode { get; internal set; }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		static GUISkin defaultSkin, skinValue;
		public static GUISkin skin { get => skinValue ?? (defaultSkin ??= new GUISkin { name = "GameSkin" }); set => skinValue = value; }
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static bool enabled { get; set; } = true;

		internal static readonly List<EngineHost.GuiRecord> records = new List<EngineHost.GuiRecord>();
		internal static readonly Dictionary<int, float> sliderValues = new Dictionary<int, float>();
		internal static string click;
		static int buttons, sliders;

		internal static void Clear() { records.Clear(); sliderValues.Clear(); click = null; skinValue = defaultSkin = null; Event.current = new Event(); }

		internal static void Pass()
		{
			records.Clear();
			buttons = sliders = 0;
			Event.current = Input.MakeEvent();
			foreach (var mb in Engine.Behaviours())
				if (mb.started && Engine.Runs(mb) && Engine.Has(mb, "OnGUI"))
				{
					skinValue = null;
					color = backgroundColor = Color.white;
					enabled = true;
					depth = 0;
					matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
					Engine.Send(mb, "OnGUI");
				}
			if (click != null) EngineHost.Print($"click {click}: no such control");
			click = null;
			sliderValues.Clear();
		}

		static void Rec(string kind, Rect r, string text, int index = -1) => records.Add(new EngineHost.GuiRecord(kind, text ?? "", r, index));

		static bool Press(string kind, Rect r, string text)
		{
			int i = buttons++;
			Rec(kind, r, text, i);
			// Unlike Unity, which tests the mouse against the rect, a button here reports a press
			// only for the host's pending click naming its text or its draw index "#N". The first
			// match uses up the click.
			if (click == null || !enabled || (click != text && click != "#" + i)) return false;
			click = null;
			return true;
		}

		public static void Box(Rect position, Texture image) => Rec("Box", position, image?.name);
		public static void Box(Rect position, string text) => Rec("Box", position, text);
		public static void Box(Rect position, string text, GUIStyle style) => Rec("Box", position, text);
		public static void Label(Rect position, Texture image) => Rec("Label", position, image?.name);
		public static void Label(Rect position, Texture image, GUIStyle style) => Rec("Label", position, image?.name);
		public static void Label(Rect position, string text) => Rec("Label", position, text);
		public static void Label(Rect position, string text, GUIStyle style) => Rec("Label", position, text);
		public static void DrawTexture(Rect position, Texture image) => Rec("Texture", position, image?.name);
		public static bool Button(Rect position, Texture image) => Press("Button", position, image?.name);
		public static bool Button(Rect position, Texture image, GUIStyle style) => Press("Button", position, image?.name);
		public static bool Button(Rect position, string text) => Press("Button", position, text);
		public static bool Button(Rect position, string text, GUIStyle style) => Press("Button", position, text);
		public static bool RepeatButton(Rect position, string text) => Press("RepeatButton", position, text);
		public static bool Toggle(Rect position, bool value, string text) => Press("Toggle", position, text) ? !value : value;
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			int i = sliders++;
			// The value comes only from the host's SetSlider for this slider's draw index, clamped
			// to the range; Unity moves it with the mouse.
			if (sliderValues.TryGetValue(i, out float v)) value = Mathf.Clamp(v, Math.Min(leftValue, rightValue), Math.Max(leftValue, rightValue));
			Rec("Slider", position, value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture), i);
			return value;
		}
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Rec("Window", clientRect, text);
			func(id);
			return clientRect;
		}
		/// <summary>
		/// Does nothing in this stub; Unity brings that window to the front.
		/// </summary>
		public static void FocusWindow(int windowID) { }
	}
}
