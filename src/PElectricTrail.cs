/*
 * Spawns an ElectricGuide prefab from Resources, follows that guide's first particle, and drags a
 * spark trail across this emitter's own particles. The first phase waits until both emitters have
 * particles, then builds a separate game object with a TrailRenderer at this emitter's first
 * particle. After that, the trail hops to the next particle by index every MAXSKIP+1 fixed steps.
 * When this emitter empties, reset restarts the walk from index 0 once particles return; while the
 * guide has no particles, the trail's time is 0.
 */
using UnityEngine;

public class PElectricTrail : MonoBehaviour 
{
    GameObject toFollow;
    GameObject gtrail;

    int loopCount;
    const int MAXSKIP = 50;
    int cycleSkip;

    public Material trailMat;    
    bool once;
    bool reset;

    TrailRenderer theTrail;

	// Use this for initialization
	void Awake ()
    {
        once = false;
        reset = false;
        toFollow = Instantiate(Resources.Load("Particles/ElectricGuide")) as GameObject;
        transform.position = toFollow.transform.position;
        // This second assignment overrides the first, so the object starts at the camera's
        // position.
        transform.position = Camera.mainCamera.transform.position;
	}
	
	// Update is called once per frame
	void FixedUpdate () 
    {
        if (!once)
        {
            if (toFollow.particleEmitter.particleCount > 0)
            {
                transform.position = toFollow.particleEmitter.particles[0].position;
                // cycleSkip starts at 0, so the trail is built on the first step in which this
                // emitter also has particles.
                if (cycleSkip <= 0)
                {    
                    if (particleEmitter.particleCount > 0)
                    {
                        // The trail lives on its own game object, so moving it does not move this
                        // emitter. It starts 0.5 seconds long and tapers from a random width
                        // between 0.1 and 0.2 down to 0.
                        gtrail = new GameObject();
                        gtrail.AddComponent<TrailRenderer>();
                        theTrail = gtrail.GetComponent<TrailRenderer>();
                        gtrail.transform.position = particleEmitter.particles[0].position;
                        gtrail.GetComponent<TrailRenderer>().time = 0.5f;
                        gtrail.GetComponent<TrailRenderer>().startWidth = UnityEngine.Random.Range(0.1f, 0.2f);
                        gtrail.GetComponent<TrailRenderer>().endWidth = 0;
                        gtrail.GetComponent<TrailRenderer>().material = trailMat;
                        loopCount = 0;
                        cycleSkip = 0;
                        once = true;
                    }
                }
                else
                {
                    cycleSkip--;
                }
                
            }
        }
        else
        {
            if (toFollow != null && theTrail != null)
            {
                if (toFollow.particleEmitter.particleCount > 0)
                {
                    particleEmitter.transform.position = toFollow.particleEmitter.particles[0].position;
                    if (reset)
                    {
                        if (particleEmitter.particleCount > 0)
                        {
                            loopCount = 0;
                            cycleSkip = 0;
                            reset = false;
                            theTrail.time = 0.5f;
                        }
                    }
                    else
                    {
                        if (particleEmitter.particleCount > 0)
                        {
                            if (cycleSkip <= 0)
                            {
                                // Once loopCount reaches the live particle count, the trail stays
                                // where it is until a reset. Each move follows 50 skipped steps;
                                // at a 0.02 second fixed step, that is about 1.02 seconds between
                                // hops.
                                if (loopCount >= particleEmitter.particles.Length)
                                {
                                }
                                else
                                {
                                    gtrail.transform.position = particleEmitter.particles[loopCount].position;
                                    loopCount++;
                                    cycleSkip = MAXSKIP;
                                }
                            }
                            else
                            {
                                cycleSkip--;
                            }
                        }
                        else
                        {
                            // An empty emitter flags a restart. The next step with particles
                            // rewinds loopCount and gives the trail back its 0.5 second time.
                            reset = true;
                        }
                    }
                }
                else
                {
                    // A zero time hides the trail; only the reset path sets it back to 0.5.
                    theTrail.time = 0;
                }
            }
        } 
	}
}
