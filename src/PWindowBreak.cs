/*
 * Keeps emission off from the start. Once emission is switched on, it adds up the elapsed time and
 * switches emission off after the system's duration.
 */
using UnityEngine;

public class PWindowBreak : MonoBehaviour {
	float duration;
	void Awake() {
		particleSystem.enableEmission = false;
	}
	
	void Start () {
		duration = 0;
		particleSystem.enableEmission = false;
	}

	void LateUpdate() {
		if (particleSystem.enableEmission) {
			duration += Time.deltaTime;
			
			if (duration > particleSystem.duration) {
				particleSystem.enableEmission = false;
			}
		}
	}

}
