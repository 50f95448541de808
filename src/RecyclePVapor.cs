/*
 * Each physics step, deactivates this object and all its children once the child particle system
 * has stopped playing.
 */
using UnityEngine;

public class RecyclePVapor : MonoBehaviour {
	private ParticleSystem childSystem;

	// Use this for initialization
	void Awake() {
		childSystem = GetComponentInChildren<ParticleSystem>();
	}
	
	void Start () {
	}
	
	void FixedUpdate () {
		if (!childSystem.isPlaying) {
			gameObject.SetActiveRecursively(false);
		}
	}
}
