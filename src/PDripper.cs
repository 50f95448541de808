/*
 * Each fixed step, places this object at the world point under the top center of the screen,
 * shifted by offSetX and offSetY, at depth zPos.
 */
using UnityEngine;

public class PDripper : MonoBehaviour 
{
    public float offSetY;
    public float offSetX;

    public float zPos;

    Vector3 pos;

	void FixedUpdate () 
    {
        pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height, 0));

        pos.z = zPos;
        pos.y += offSetY;
        pos.x += offSetX;

        transform.position = pos;
	}
}
