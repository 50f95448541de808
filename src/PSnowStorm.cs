/*
 * Each fixed step, places this object at the world point under the top center of the screen,
 * shifted by offSetX and offSetY, at a fixed depth of -5.
 */
using UnityEngine;

public class PSnowStorm : MonoBehaviour 
{
    public float offSetY;
    public float offSetX;

    Vector3 pos;

	void FixedUpdate () 
    {
        pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height, 0));
        pos.z = -5;
        pos.y += offSetY;
        pos.x += offSetX;

        transform.position = pos;
	}
}
