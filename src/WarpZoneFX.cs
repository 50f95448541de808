/*
 * Exposes a startFX flag and a speed value in the inspector, and FixedUpdate checks startFX each
 * physics step.
 */
using UnityEngine;

public class WarpZoneFX : MonoBehaviour {
	public bool startFX;
	public float speed;
	
	void FixedUpdate() {
		if(startFX){
		}
	}
}
