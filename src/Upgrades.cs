using UnityEngine;

// Current Upgrades
// Speed, Burst, WallGrip, Jump, BurstSpeed, 
public enum Upgrades
{
	/// <summary>
	/// Values 0–4 follow this order, which differs from the shop fields in UserData.
	/// </summary>
	Speed,
	Burst,
	WallGrip,
	Jump,
	BurstSpeed
};
