using UnityEngine;

/// <summary>
/// Event type of CutScene.StopGame and StartGame, raised when a cutscene stops and resumes the game.
/// </summary>
public delegate void CutHandler();
