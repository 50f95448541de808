/*
 * Starts the boss's final death move when the player enters: it resets deathLerp, sets dieAlready,
 * then deactivates itself.
 */
using UnityEngine;

public class MistFinalTrigger : MonoBehaviour {
	
	public GameObject Boss3;
	private Mist bossUpdate;
	// Use this for initialization
	void Awake () {
		if(Boss3 != null){
			bossUpdate = Boss3.GetComponent<Mist>();
		}
	}
	
	void OnDrawGizmos() {
	    Gizmos.color = Color.red;
		Gizmos.DrawCube(transform.position, transform.localScale);
	}
	
	void OnTriggerEnter(Collider col){
		if(col.tag == "Player"){
			bossUpdate.deathLerp = 0.0f;
			bossUpdate.dieAlready = true;
			gameObject.active = false;
		}
	}
}
