// Stands in for AspectUtility, the outside fixed-aspect (letterbox) camera helper; plain: no letterbox, offsets 0.
using UnityEngine;

public class AspectUtility : MonoBehaviour
{
	public static float xOffset;
	public static float yOffset;

	public static Camera GetCam
	{
		get { return Camera.main; }
	}
}
