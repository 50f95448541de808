/*
 * Once at Start, places the object at the top centre of the screen in world space, at z 2, shifted
 * by the x and y offsets.
 */
using UnityEngine;

public class PWaterfall : MonoBehaviour {
	public float offSetY;
	public float offSetX;
	Vector3 pos;
	// Use this for initialization
	void Start () {		
		pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height,0));
		pos.z = 2;
		pos.y += offSetY;
		pos.x += offSetX;
		transform.position = pos;
	}
}
