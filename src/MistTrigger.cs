/*
 * Holds settings that Mist copies on contact: blast timer and count ranges plus two death flags.
 */
using UnityEngine;

public class MistTrigger : MonoBehaviour {
	public float minTimer;
	public float maxTimer;
	public int minBlast;
	public int maxBlast;
	
	public bool beginDeath;
	
	public bool dieNow;
	
	void OnDrawGizmos() {
	    Gizmos.color = Color.red;
		Gizmos.DrawCube(transform.position, transform.localScale);
	}
}
