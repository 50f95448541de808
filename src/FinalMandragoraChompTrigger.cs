/*
 * Starts the assigned FinalMandragora chomp on Player entry. A repeat entry only sets the same
 * flag again.
 */
using UnityEngine;

public class FinalMandragoraChompTrigger : MonoBehaviour {

	public FinalMandragora specialGuest;

	void Start () {
	}

	void OnTriggerEnter(Collider col){
		if (col.tag == "Player") {
			specialGuest.StartFinalChomp();
		}
	}

	void OnDrawGizmos(){
		Gizmos.color = Color.green;
		Gizmos.DrawCube (transform.position, transform.localScale);
	}
}
