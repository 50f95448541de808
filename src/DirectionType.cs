using UnityEngine;

/// <summary>
/// Scroll direction of the camera's CONTINUE mode. The cameras cast it to int as the x
/// direction (RIGHT scrolls right only because its value is above 0), so LEFT and RIGHT carry
/// their sign.
/// </summary>
public enum DirectionType
{
	LEFT = -1,
	UP = 0,
	RIGHT = 1
};
