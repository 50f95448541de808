/*
 * When the Player-tagged collider enters, flags the Mandragora object for death, moves it to the
 * Default layer and deactivates this trigger.
 */
using UnityEngine;

public class CallManDeath : MonoBehaviour
{	
	void OnTriggerEnter(Collider col){
		if (col.tag == "Player") {
			GameObject mand = GameObject.Find("Mandragora");
			mand.GetComponent<Mandragora>().SetManDeath(true);
			mand.layer = LayerMask.NameToLayer("Default");
			this.enabled = false;
			gameObject.active = false;
		}
	}
}
