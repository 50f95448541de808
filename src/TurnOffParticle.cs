using UnityEngine;

//set so it will check only if particle is emitting
public class TurnOffParticle : MonoBehaviour 
{
    bool hasStarted;
	// Use this for initialization
	void Start () 
    {
        hasStarted = false;
	}
	
    void FixedUpdate()
    {
        if (particleEmitter.emit)
        {
            // hasStarted means particles were seen at least once; without it, the zero count
            // before emission would shut the emitter straight away.
            if (!hasStarted)
            {
                //when there are prticles in the emit, set a 'bool' tag to show it has already launched)
                if (particleEmitter.particles.Length > 0)
                {
                    hasStarted = true;
                }
            }
            else
            {
                //finally check if the particle count is below or reached 0, if so turn off the emitter,
                if (particleEmitter.particleCount <= 0)
                {
                    particleEmitter.ClearParticles();
                    particleEmitter.emit = false;
                    //release the tag so that it may be turned on again
                    hasStarted = false;
                    // The object is deactivated so it can be turned on again later with a fresh
                    // state.
                    this.gameObject.SetActiveRecursively(false);
                }
            }
        }
    }
}
