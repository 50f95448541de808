using UnityEngine;

/// <summary>
/// Walks a long trail across this emitter's particles, hopping each time to the nearest particle
/// not yet visited. On the first step with particles, it builds the trail object and starts from
/// the particle nearest the emitter's position shifted by offset. After a random stall, the trail
/// moves every MAXSKIP+1 fixed steps. When the walk ends, the trail's time drops to 0 and the
/// particles are cleared. Reset then waits for new particles, which now live 5 seconds, to pick a
/// fresh start and stall. used, current and loopCount are the walk's state, shared with
/// GetNextPoint.
/// </summary>
public class PElectricTrail2 : MonoBehaviour 
{
    GameObject gtrail;

    int loopCount;
    const int MAXSKIP = 5;
    int cycleSkip;

    public Material trailMat;
    bool once;
    bool reset;

    /// <summary>
    /// used[i] turns true once particle i has been chosen in the current walk; its length is the
    /// particle count when the walk began.
    /// </summary>
    bool[] used;
    int current;
    /// <summary>
    /// Shifts, on x and y, the spot from which the starting particle is chosen.
    /// </summary>
    public Vector2 offset;

    public float minStall;
    public float maxStall;
    /// <summary>
    /// Delays the first hop of each walk; it is refilled only when a new walk is set up.
    /// </summary>
    float stallTimer;

	// Use this for initialization
	void Start ()
    {
        once = false;
        reset = false;
        current = 0;
        stallTimer = UnityEngine.Random.Range(minStall, maxStall);
	}
	
	// Update is called once per frame
	void FixedUpdate () 
    {

        if (!once)
        {
            if (particleEmitter.particleCount > 0)
            {
                gtrail = new GameObject();
                gtrail.AddComponent<TrailRenderer>();

                used = new bool[particleEmitter.particleCount];
                float shortest = 0;
                Vector3 test = Vector3.zero;
                // Picks the start by measuring from the shifted emitter position to each particle.
                // The strict comparison keeps the lower index on ties.
                for (int i = 0; i < particleEmitter.particleCount; i++)
                {
                    used[i] = false;
                    if (i == 0)
                    {
                        
                        current = 0;
                        test = new Vector3(particleEmitter.transform.position.x + offset.x, particleEmitter.transform.position.y + offset.y, particleEmitter.transform.position.z);
                        shortest = Vector3.Distance(test, particleEmitter.particles[i].position);
                    }
                    else
                    {
                        test = new Vector3(particleEmitter.transform.position.x + offset.x, particleEmitter.transform.position.y + offset.y, particleEmitter.transform.position.z);
                        float temp = Vector3.Distance(test, particleEmitter.particles[i].position);
                        
                        if (shortest > temp) 
                        {
                            shortest = temp;
                            current = i;
                        }
                    }
                }
                
                used[current] = true;
                
                gtrail.transform.position = particleEmitter.particles[current].position;
                // A 100 second trail keeps the whole path visible. It is 0 to 0.1 wide at its
                // newest point and widens to 0.4 to 0.5 at its oldest.
                gtrail.GetComponent<TrailRenderer>().time = 100;
                gtrail.GetComponent<TrailRenderer>().startWidth = UnityEngine.Random.Range(0f, 0.1f);
                gtrail.GetComponent<TrailRenderer>().endWidth = UnityEngine.Random.Range(0.4f, 0.5f);
                gtrail.GetComponent<TrailRenderer>().material = trailMat;
                loopCount = 0;
                cycleSkip = 0;
                // With once set and reset still false, the walk branch below runs in this same
                // step.
                once = true;
            }
        }
        // The trail is not moved here; it jumps to the new start on the walk's first hop. Until
        // particles exist, each step reapplies the 100 second trail time and the 5 second particle
        // energy.
        if (reset)
        {
            float shortest = 0;
            Vector3 test = Vector3.zero;
            gtrail.GetComponent<TrailRenderer>().time = 100;
            particleEmitter.minEnergy = 5;
            particleEmitter.maxEnergy = 5;
            if (particleEmitter.particleCount > 0)
            {

                used = new bool[particleEmitter.particleCount];
                for (int i = 0; i < particleEmitter.particleCount; i++)
                {
                    used[i] = false;
                    if (i == 0)
                    {

                        current = 0;
                        test = new Vector3(particleEmitter.transform.position.x + offset.x, particleEmitter.transform.position.y + offset.y, particleEmitter.transform.position.z);
                        shortest = Vector3.Distance(test, particleEmitter.particles[i].position);
                    }
                    else
                    {
                        test = new Vector3(particleEmitter.transform.position.x + offset.x, particleEmitter.transform.position.y + offset.y, particleEmitter.transform.position.z);
                        float temp = Vector3.Distance(test, particleEmitter.particles[i].position);

                        if (shortest > temp)
                        {
                            shortest = temp;
                            current = i;
                        }
                    }
                }
                used[current] = true;
                loopCount = 0;
                cycleSkip = 0;
                reset = false;
                stallTimer = UnityEngine.Random.Range(minStall, maxStall);
            }
        }
        else if (once)
        {
            // The walk ends once every particle has been visited once or current is past the live
            // particles (the emitter is empty, or particles died during the walk).
            if (current < particleEmitter.particleCount && loopCount < particleEmitter.particles.Length)
            {
                if (stallTimer <= 0)
                {
                    // For example, with 4 particles the hops show the start first, then the
                    // nearest unused one, and so on. After 4 hops every particle has been shown
                    // once, loopCount equals 4, and the walk ends. The first hop is immediate, and
                    // the next ones come 6 fixed steps apart.
                    if (cycleSkip <= 0)
                    {
                        if (loopCount >= particleEmitter.particles.Length)
                        {
                        }
                        else
                        {
                            gtrail.transform.position = particleEmitter.particles[current].position;
                            // GetNextPoint picks the following stop now, so the trail reaches it
                            // on the next hop.
                            current = GetNextPoint(current);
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
                    stallTimer -= Time.deltaTime;
                }
            }
            else
            {
                // A zero time hides the trail at once. Clearing empties the emitter, so the reset
                // branch waits for a fresh batch.
                gtrail.GetComponent<TrailRenderer>().time = 0;
                particleEmitter.ClearParticles();
                reset = true;
            }
        }
	    
	}

    /// <summary>
    /// Returns the nearest unused particle to particle curr and marks it used; particles past the
    /// count the walk started with are not looked at. If none is unused, it returns 0 and marks it
    /// again.
    /// </summary>
    int GetNextPoint(int curr)
    {
        int indexFix = 0;
        float shortest = 0;
        bool once = true;
        // particleCount can fall below used.Length when particles die, which limits the search to
        // indices still alive.
        for (int i = 0; i < particleEmitter.particleCount && i < used.Length; i++)
        {
            if (!used[i])
            {
                // The local once seeds shortest with the first unused particle's distance. Later
                // ones replace it only when strictly closer, so ties keep the lower index.
                if (once)
                {
                    shortest = Vector3.Distance(particleEmitter.particles[curr].position, particleEmitter.particles[i].position);
                    indexFix = i;
                    once = false;
                    
                }
                else
                {
                    if (shortest > Vector3.Distance(particleEmitter.particles[curr].position, particleEmitter.particles[i].position))
                    {
                        shortest = Vector3.Distance(particleEmitter.particles[curr].position, particleEmitter.particles[i].position);
                        indexFix = i;
                    }
                }

            }
        }
        used[indexFix] = true;
        return indexFix;
    }
}
