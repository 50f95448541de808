using UnityEngine;

/// <summary>
/// Vector helpers shared by the burst rays and the floor and wall detectors.
/// </summary>
public static class MathUtil
{
	/// <summary>
	/// The direction reflected about the surface normal: the part along the normal flips and the
	/// part along the surface stays, d - 2(d.n)n. The normal is expected to be of length 1, as a
	/// RaycastHit normal is. E.g. (1, -1, 0) off a floor with normal (0, 1, 0) gives (1, 1, 0).
	/// </summary>
	public static Vector3 SetReflection(Vector3 direction, Vector3 normal)
	{
		return direction - 2f * Vector3.Dot(direction, normal) * normal;
	}
}
