/*
 * Moves a particle emitter to a random spot within radius of its starting x and y. Once all
 * particles are gone it waits a random time between minTimer and maxTimer, then emits again from
 * the new spot.
 */
using UnityEngine;

public class PSpark : MonoBehaviour {
	Vector3 parentPos;
	public float radius;
	public float maxTimer;
	public float minTimer;
	float activeTimer;
	bool setSystem;
	Vector3 tempPos;

	void Awake() {
		parentPos = transform.position;
		// Offset 0.1 below the start z, and kept there by every later move.
		parentPos.z = transform.position.z - .1f;
		SetRandPos();
		setSystem = true;
		tempPos = Vector3.zero;
	}

	void FixedUpdate () {
		if (particleEmitter.particleCount <= 0) {
			// setSystem makes the stop, the new delay and the move happen once per burst, not on
			// every empty step.
			if (setSystem) {
				particleEmitter.emit = false;
				activeTimer = Random.Range(minTimer, maxTimer);
				SetRandPos();
				setSystem = false;
			}
			if (activeTimer <= 0) {
				particleEmitter.emit = true;
				setSystem = true;
			} else {
				activeTimer -= Time.deltaTime;
			}
		}
	}

	void SetRandPos() {
		tempPos.x = parentPos.x + Random.Range(-radius, radius);
		tempPos.y = parentPos.y + Random.Range(-radius, radius);
		tempPos.z = parentPos.z;
		transform.position = tempPos;
	}
}
