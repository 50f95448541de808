/*
 * Grows one smoke particle system while startResize is set, and turns its emission off once
 * endResize takes over; World1BossSmokeStart sets both flags.
 */
using UnityEngine;

public class World1BossDeathSmoke : MonoBehaviour {
    GameObject boss;
    float resizeTime;
    ParticleSystem.Particle[] smoke1;
    public bool startResize, endResize;
    public float sizeScale = 1f;

	// Use this for initialization
	void Start () {
        startResize = false;
        endResize = false;
        resizeTime = 0f;
	}
	
	void FixedUpdate () {


        if (startResize)
        {
            resizeTime += Time.deltaTime * sizeScale;
            // Mathf.Lerp clamps, so size stops at 2.5 once resizeTime reaches 1, after 1/sizeScale
            // seconds.
            particleSystem.startSize = Mathf.Lerp(0.2f, 2.5f, resizeTime);
            particleSystem.startLifetime = Mathf.Lerp(0.2f, 0.6f, resizeTime);
        }
        else if (endResize)
        {
            particleSystem.enableEmission = false;
        }
	}
}
