using UnityEngine;
using System.Collections.Generic;

public class ParticleTrail : MonoBehaviour {
	List<GameObject> gtrail;
	Particle[] gpart;
	float[] oldlife;
	public Material trailMat;
	private bool once;
	
	void Start () {
		once = false;
		gtrail = new List<GameObject>();
	}

	void FixedUpdate () {
		// Runs on the first step with live particles, and again on the first after they all died,
		// creating one TrailRenderer object per particle alive at that moment.
		if (!once) {
			if (particleEmitter.particleCount > 0) {
				gpart = new Particle[particleEmitter.particles.Length];
				oldlife = new float[particleEmitter.particles.Length];
				gpart = particleEmitter.particles;
				for (int i = 0; i < particleEmitter.particleCount; i++) {
					gtrail.Add(new GameObject());
					gtrail[i].AddComponent<TrailRenderer>();
					gtrail[i].transform.position = particleEmitter.particles[i].position;
					gtrail[i].GetComponent<TrailRenderer>().time = Random.Range(0.2f, .6f);
					gtrail[i].GetComponent<TrailRenderer>().startWidth = .2f;
					gtrail[i].GetComponent<TrailRenderer>().endWidth = Random.Range(0f, 0.1f);
					gtrail[i].GetComponent<TrailRenderer>().material = trailMat;
					// The start energy is recorded per slot so a trail can tell whether its slot
					// still holds the same particle.
					oldlife[i] = particleEmitter.particles[i].startEnergy;
				}
				once = true;
			}
		} else {
			if (particleEmitter.particleCount > 0) {
				gpart = particleEmitter.particles;
				for (int i = 0; i < particleEmitter.particles.Length && i < oldlife.Length; i++) {
					// A trail follows slot i only while that slot's startEnergy equals the value
					// recorded at creation.
					if (oldlife[i] == gpart[i].startEnergy) {
						gtrail[i].transform.position = gpart[i].position;
					}
				}
			} else {
				// When no particles remain, all trail objects are destroyed; the next particles get new
				// ones.
				for (int i = 0; i < gtrail.Count; i++)
					DestroyImmediate(gtrail[i]);
				gtrail.Clear();
				once = false;
			}
		}
		
	}
	

}
