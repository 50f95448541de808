/*
 * Groups the settings named below into one struct; it holds data only, with no methods.
 */
using UnityEngine;

public struct SpiralSettings 
{
	public int numArms;
	public int numPPA;
	public float partSep;
	public float turnDist;
	public float vertDist;
	public float originOffset;
	public float turnSpeed;
	public float fade;
	public float size;
}
