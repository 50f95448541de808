/*
 * Keeps a fixed pool of trailAmount TrailRenderer objects and ties them to particles by each
 * particle's randomValue. Each LateUpdate, an untracked particle takes a free slot (hash 0) and is
 * relaunched from one edge of a square of half-size emiterScale around the emitter, moving inward
 * along one axis. Tracked slots then move their trail to their particle, and a slot whose particle
 * is gone is freed with its trail time set to 0. FixedUpdate keeps the emitter centred on the
 * camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class SystemTrail : MonoBehaviour {
	ParticleSystem.Particle[] gpart;
	private int len;
	public Material trailMat;
	public int trailAmount = 5;
	public float maxTrailTime = .8f;
	public float minTrailTime = .4f;
	public float maxWidth = .1f;
	public float minWidth = .1f;
	public float emiterScale = 15;
	public float minSpeed = 15;
	public float maxSpeed = 20;
	public float zPos = 9;
	private List<TrailClass> trailStruct;

	void Start () {
		len = trailAmount;
		// The buffer holds trailAmount particles, so GetParticles returns at most as many
		// particles as there are slots.
		gpart = new ParticleSystem.Particle[len];
		trailStruct = new List<TrailClass>();
		SetTrails(len);
	}

	void LateUpdate () {
		len = particleSystem.GetParticles(gpart);
		int i = 0;
		int j = 0;
		int k = 0;
		for (i=0; i < len; i++) {
			bool found = false;
			for (k=0; k<trailStruct.Count; k++) {
				// The loop goes on after a match, but any match marks the particle as tracked.
				if (trailStruct[k].data.hash == gpart[i].randomValue) {
					found = true;
				}
			}
			if (!found) {
				for (j=0; j<trailStruct.Count; j++) {
					if (trailStruct[j].data.hash == 0) {
						int one = 0;
						// Random.Range with ints excludes the maximum, so each draw gives -1 or 0,
						// one fair coin per draw. one becomes 1 (vertical) or 0 (horizontal), and
						// neg becomes 1 or -1.
						one = Random.Range(-1, 1);
						int neg = Random.Range(-1, 1);
						if (one >= 0) {
							one = 1;
						} else {
							one = 0;
						}

						if (neg >= 0) {
							neg = 1;
						} else {
							neg = -1;
						}
						// one 0 with neg -1 starts at the right edge moving left, and with neg 1
						// at the left edge moving right. one 1 with neg -1 starts at the top
						// moving down, and with neg 1 at the bottom moving up.
						if (one == 0) {
							if (neg == -1) {
								gpart[i].velocity = new Vector3(-(Random.Range(minSpeed, maxSpeed)), 0, 0);
								gpart[i].position = new Vector3(transform.position.x + emiterScale, transform.position.y + Random.Range(-emiterScale,emiterScale), zPos);
							} else if (neg == 1) {
								gpart[i].velocity = new Vector3(Random.Range(minSpeed, maxSpeed), 0, 0);
								gpart[i].position = new Vector3(transform.position.x - emiterScale, transform.position.y + Random.Range(-emiterScale,emiterScale), zPos);
							}
						} else if (one == 1) {
							if (neg == -1) {
							    	gpart[i].velocity = new Vector3(0, -(Random.Range(minSpeed, maxSpeed)), 0);
								gpart[i].position = new Vector3(transform.position.x + Random.Range(-emiterScale,emiterScale), transform.position.y + emiterScale, zPos);
							} else if (neg == 1) {
								gpart[i].velocity = new Vector3(0, Random.Range(minSpeed, maxSpeed), 0);
								gpart[i].position = new Vector3(transform.position.x + Random.Range(-emiterScale,emiterScale), transform.position.y - emiterScale, zPos);
							
							}
						}
						trailStruct[j].data.SetHash(gpart[i].randomValue);
						// Ends the slot search at the first free slot; a particle with no free
						// slot is left unchanged.
						j = trailStruct.Count;
					}
				}
			}
		}

		// Writes the relaunched positions and velocities back to the system.
		particleSystem.SetParticles(gpart, len);
		
		for (i=0; i < trailStruct.Count; i++) {
			if (trailStruct[i].data.hash != 0) {
				for (j=0; j < len; j++) {
					if (trailStruct[i].data.hash == gpart[j].randomValue) {
						// A free slot's trail time is 0, so it draws nothing; the first match
						// gives it a random time between minTrailTime and maxTrailTime.
						if (trailStruct[i].data.tRender.time == 0) {
							trailStruct[i].data.tRender.time = Random.Range(minTrailTime, maxTrailTime);
						}
						trailStruct[i].data.gtrail.transform.position = gpart[j].position;
						j = len;
					} else if ( j == len -1) {
						trailStruct[i].data.SetHash(0);
						trailStruct[i].data.tRender.time = 0; 
					}
				} 
			}
		}
	}

	void FixedUpdate() {
		// Depth stays at zPos, the same value used when relaunching particles.
		transform.position = new Vector3(Camera.mainCamera.transform.position.x, Camera.mainCamera.transform.position.y, zPos);
	}

	void SetTrails(int amount) {
		for (int i=0; i<amount; i++) {
			trailStruct.Add(new TrailClass());
			trailStruct[i].data.InitStruct(trailMat, minWidth, maxWidth);
		}
	}


}

/// <summary>
/// data is a struct field of a class, so trailStruct[k].data.SetHash changes the stored value. A
/// list of bare structs would hand back copies from its indexer.
/// </summary>
public class TrailClass {
	public TrailData data;

	public struct TrailData {
		public float hash;
		public GameObject gtrail;
		public TrailRenderer tRender;
		public bool visible;
		public bool mustDie;

		/// <summary>
		/// Creates the trail object with time 0 so it draws nothing until a particle is assigned.
		/// Start width is fixed at 0.1, and end width is random between minWid and maxWid.
		/// </summary>
		public void InitStruct(Material mat, float minWid, float maxWid) {
			hash = 0;
			gtrail = new GameObject();
			gtrail.AddComponent<TrailRenderer>();
			gtrail.GetComponent<TrailRenderer>().time = 0;
			gtrail.GetComponent<TrailRenderer>().startWidth = .1f;
			gtrail.GetComponent<TrailRenderer>().endWidth = Random.Range(minWid, maxWid);
			gtrail.GetComponent<TrailRenderer>().material = mat;
			tRender = gtrail.GetComponent<TrailRenderer>();
		}

		public void SetPos(Vector3 pos) {
			gtrail.transform.position = pos;
		}

		public void SetHash(float ghash) {
			hash = ghash;
		}

		public float GetHash() {
			return hash;
		}


	}
}
