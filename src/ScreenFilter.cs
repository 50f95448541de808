/*
 * Each physics step, follows the main camera's x and y at the fixed depth zPos.
 */
using UnityEngine;

public class ScreenFilter : MonoBehaviour {
	private Vector3 pos;
	int i;
	public float zPos;
	
	void FixedUpdate() {
		pos = Camera.main.transform.position;
		pos.z = zPos;
		transform.position = pos;
	}
	
}
