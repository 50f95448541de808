/*
 * Emits particles for maxSparkTimer seconds after each StartSpark call, then FixedUpdate switches
 * emission off.
 */
using UnityEngine;

public class PSpark2 : MonoBehaviour {
	float sparkTimer = 0;
	public float maxSparkTimer;

	void Awake() {
		particleSystem.enableEmission = false;
	}

	// Use this for initialization
	void Start () {
		particleSystem.enableEmission = false;
		particleSystem.playOnAwake = true;
	}

	public void StartSpark() {
		// Calling this again during a spark restarts the full countdown.
		sparkTimer = maxSparkTimer;
		particleSystem.enableEmission = true;
	}
	
	void FixedUpdate () {
		if (sparkTimer > 0) {
			sparkTimer -= Time.deltaTime;
		} else {
			// While idle, this branch runs every step and keeps emission forced off.
			sparkTimer = 0;
			particleSystem.enableEmission = false;
		}
	}
}
