using UnityEngine;

/// <summary>
/// Event type of Options.GamePaused and GameResumed, raised when the pause menu opens and closes.
/// </summary>
public delegate void OptionsHandler();
