using UnityEngine;

/// <summary>
/// A row or column of JoystickButtons driven by a gamepad: one axis moves the focus and one
/// button presses the focused entry. The arrays given to the constructors are read one element
/// per button, so they must all be count long.
/// </summary>
public class JoystickButtonMenu
{
	public enum JoyAxis
	{
		Horizontal,
		Vertical
	}

	JoystickButton[] buttons;
	string button;
	JoyAxis axis;
	/// <summary>
	/// When true, moving past the last button goes to the first and back; otherwise the focus
	/// stops at the ends.
	/// </summary>
	bool wrap;
	int lastFocused;

	/// <summary>
	/// A disabled menu ignores the axis and the button; it is still drawn.
	/// </summary>
	public bool enabled;
	/// <summary>
	/// Set when the axis moves the focus. No further move happens until the caller clears it,
	/// which is how the callers space out the repeats while the stick is held.
	/// </summary>
	public bool isCheckingJoy;

	/// <summary>
	/// Index of the focused button, or -1 when nothing is focused.
	/// </summary>
	public int currentFocus { get; private set; }

	public JoystickButtonMenu(int count, Rect[] rects, string[] texts, string button, JoyAxis axis, bool wrap)
	{
		buttons = new JoystickButton[count];
		for (int i = 0; i < count; i++)
		{
			buttons[i] = new JoystickButton(rects[i], texts[i]);
		}
		Init(button, axis, wrap);
	}

	public JoystickButtonMenu(int count, Rect[] rects, string[] texts, string button, JoyAxis axis, GUIStyle[] styles, bool wrap)
	{
		buttons = new JoystickButton[count];
		for (int i = 0; i < count; i++)
		{
			// A null style leaves the button in the skin's button look.
			buttons[i] = new JoystickButton(rects[i], texts[i], styles[i]);
		}
		Init(button, axis, wrap);
	}

	public JoystickButtonMenu(int count, Rect[] rects, string[] texts, string button, JoyAxis axis, GUIStyle[] styles, string[] types, bool wrap)
	{
		buttons = new JoystickButton[count];
		for (int i = 0; i < count; i++)
		{
			// A null type is a plain button; "Slider" draws the master volume slider.
			if (types[i] != null)
				buttons[i] = new JoystickButton(rects[i], texts[i], styles[i], types[i]);
			else
				buttons[i] = new JoystickButton(rects[i], texts[i], styles[i]);
		}
		Init(button, axis, wrap);
	}

	void Init(string button, JoyAxis axis, bool wrap)
	{
		this.button = button;
		this.axis = axis;
		this.wrap = wrap;
		enabled = true;
		isCheckingJoy = false;
		// A new menu starts on its first button.
		currentFocus = -1;
		lastFocused = 0;
		SetFocusIndex(0);
	}

	/// <summary>
	/// Focuses the button at index, or none with -1. The focus held before is kept for
	/// GetLastFocused, so a menu left with -1 can return to where it was.
	/// </summary>
	public void SetFocusIndex(int index)
	{
		if (currentFocus != -1 && currentFocus != index)
			lastFocused = currentFocus;
		currentFocus = index;
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].Focus(i == index);
			// A button that loses focus while pressed would draw nothing, so it is released.
			if (i != index)
				buttons[i].UnClick();
		}
	}

	/// <summary>
	/// The focus held before the current one, never -1 (0 until the focus first moves).
	/// </summary>
	public int GetLastFocused()
	{
		return lastFocused;
	}

	/// <summary>
	/// Moves the focus one button along the axis: right on JoyHorizontal and up on JoyVertical
	/// (positive values) go to the next and the previous button. Returns true when the focus
	/// moved, and then sets isCheckingJoy.
	/// </summary>
	public bool CheckJoystickAxis()
	{
		if (!enabled || isCheckingJoy || currentFocus == -1)
			return false;

		int step = 0;
		if (axis == JoyAxis.Horizontal)
		{
			float value = Input.GetAxisRaw("JoyHorizontal");
			if (value > 0)
				step = 1;
			else if (value < 0)
				step = -1;
		}
		else
		{
			// The buttons of a vertical menu are listed top to bottom, so up goes back.
			float value = Input.GetAxisRaw("JoyVertical");
			if (value > 0)
				step = -1;
			else if (value < 0)
				step = 1;
		}
		if (step == 0)
			return false;

		int next = currentFocus + step;
		if (next < 0 || next >= buttons.Length)
		{
			if (!wrap)
				return false;
			next = (next + buttons.Length) % buttons.Length;
		}
		SetFocusIndex(next);
		isCheckingJoy = true;
		return true;
	}

	/// <summary>
	/// Returns the focused index on the frame the button goes down, else -1. Calling it again in
	/// the same frame returns -1, since JoystickButton.Click reports a press only once until the
	/// button is released.
	/// </summary>
	public int CheckJoystickButton()
	{
		if (!enabled || currentFocus == -1)
			return -1;

		if (!Input.GetButton(button))
		{
			buttons[currentFocus].UnClick();
			return -1;
		}
		if (Input.GetButtonDown(button) && buttons[currentFocus].Click())
			return currentFocus;
		return -1;
	}

	/// <summary>
	/// Draws every button; each draws its own focused and pressed look.
	/// </summary>
	public void DisplayButtons()
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].Display();
		}
	}

	public void SetText(int index, string text)
	{
		buttons[index].SetText(text);
	}
}
