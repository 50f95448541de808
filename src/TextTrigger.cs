/*
 * Starts the parent's TextTyper when the player enters this volume, then deactivates itself so it
 * fires only once.
 */
using UnityEngine;

public class TextTrigger : MonoBehaviour {
	
	private TextTyper typer;

	// Use this for initialization
	void Awake () {
		// Requires the TextTyper to be on the direct parent object.
		typer = transform.parent.gameObject.GetComponent<TextTyper>();
	}
	
	void OnDrawGizmos() {
	    Gizmos.color = Color.black;
		Gizmos.DrawCube(transform.position, transform.localScale);
	}
	
	public void OnTriggerEnter(Collider col){
		if(col.tag == "Player"){
			typer.startTyping = true;
			gameObject.SetActiveRecursively(false);
		}
	}
}
