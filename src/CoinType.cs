using UnityEngine;

/// <summary>
/// The three pickups of CoinTrigger, worth 5, 25 and 50.
/// </summary>
public enum CoinType
{
	coin,
	bag,
	bar
};
