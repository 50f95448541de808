using UnityEngine;

/// <summary>
/// Bullet flies straight (Standart) or steers toward the player with a seeker trail (Seeker).
/// </summary>
public enum BulletType
{
	Standart,
	Seeker
};
