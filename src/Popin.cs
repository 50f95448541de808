using UnityEngine;

/// <summary>
/// Where a SawUpdate saw hides before it pops in. SawUpdate switches on the int value, so the
/// order is fixed: 0 and 1 hide below or above and travel along x, 2 and 3 hide left or right
/// and travel along y.
/// </summary>
public enum Popin
{
	FromBelow,
	FromAbove,
	FromLeft,
	FromRight
};
