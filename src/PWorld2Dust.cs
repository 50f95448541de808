/*
 * Alternates dust bursts and pauses, each lasting a random time between its min and max. Every
 * physics step it also pins the system to the top centre of the screen plus camOffset.
 */
using UnityEngine;

public class PWorld2Dust : MonoBehaviour {

	public float minBurstTimer;
	public float maxBurstTimer;
	[HideInInspector]
	public bool emit;
	float burstTimer;
	
	public float minShutdownTimer;
	public float maxShutdownTimer;
	float shutdownTimer;
	Vector3 camPos;
	public Vector3 camOffset;
	
	void Start () {
		shutdownTimer = Random.Range(minShutdownTimer, maxShutdownTimer);
		particleSystem.enableEmission = false;
		camPos = Vector3.zero;
		
		// Range(0, 100) gives 0 to 99, so r < 50 is an even chance to start a burst on the first
		// step instead of waiting out the pause.
		int r = Random.Range(0, 100);
		if (r < 50) {
			emit = true;
		}
	}
	
	void FixedUpdate () {
		if (emit) {
			// Emission is off only at the start of a burst, so the burst length is drawn once per
			// burst.
			if (!particleSystem.enableEmission) {
				particleSystem.enableEmission = true;
				burstTimer = Random.Range(minBurstTimer, maxBurstTimer);
			}
			if (burstTimer > 0) {
				burstTimer -= Time.deltaTime;
			} else {
				burstTimer = 0;
				particleSystem.enableEmission = false;
				emit = false;
				shutdownTimer = Random.Range(minShutdownTimer, maxShutdownTimer);
			}
		} else {
			if (shutdownTimer > 0) {
				shutdownTimer -= Time.deltaTime;
			} else {
				shutdownTimer = 0;
				emit = true;
			}
		}
		
		camPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height,0));
		// camOffset.z replaces the depth, while x and y are added to the screen point.
		camPos.z = camOffset.z;
		camPos.y += camOffset.y;
		camPos.x += camOffset.x;
		transform.position = camPos;
	}
}
