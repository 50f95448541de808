// Stands in for the MotionBlur image effect of Unity's Standard Assets (Image Effects); nothing is drawn, blurAmount is state.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public float blurAmount = 0.8f;
}
