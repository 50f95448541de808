using UnityEngine;

/// <summary>
/// Camera modes of CameraControl and CameraBoss, set in the inspector or by a CameraTrigger.
/// The bound clamps to upLeft and downRight apply in every mode but IDLE.
/// </summary>
public enum ControlType
{
	/// <summary>
	/// Follows the player in y.
	/// </summary>
	FREEMODE,
	/// <summary>
	/// Follows the player in y, upward only.
	/// </summary>
	CLAMP,
	/// <summary>
	/// Scrolls on its own toward a DirectionType, catching up when the player gets ahead.
	/// </summary>
	CONTINUE,
	/// <summary>
	/// Follows the player in x.
	/// </summary>
	FREEMODEX,
	/// <summary>
	/// Stays where it started.
	/// </summary>
	IDLE
};
