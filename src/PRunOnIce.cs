/*
 * Emits ice spray behind the player only while the player runs toward positive x, and clears the
 * particles whenever it is off. Each fixed step, it places the emitter at the player's feet,
 * behind the player by half the collider's x extent plus 0.3.
 */
using UnityEngine;

public class PRunOnIce : MonoBehaviour 
{
    Vector3 pos;

    float dir;
    float offsetX;
	// Use this for initialization
	void Start () 
    {
        pos = Vector3.zero;
        offsetX = 0.3f;
	}
	
	// Update is called once per frame
	void FixedUpdate () 
    {

        if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.RUN)
        {
            if (PlayerStateMaster.instance.currentState.direction.x > 0)
            {
                dir = 1;
                // Particles are cleared only when emission turns on, so a continuing run keeps its
                // spray unbroken.
                if (!particleEmitter.emit)
                {
                    particleEmitter.ClearParticles();
                    particleEmitter.emit = true;
                }
            }
            else
            {
                // Clearing on every step while off removes particles at once instead of letting
                // them fade.
                particleEmitter.ClearParticles();
                particleEmitter.emit = false;
            }
        }
        else
        {
            particleEmitter.ClearParticles();
            particleEmitter.emit = false;
        }
        // dir keeps its last value and starts at 0. For example, with an x extent of 0.5 and dir
        // 1, x lands 0.25 + 0.3 = 0.55 behind the player's x.
        pos.x = PlayerStateMaster.instance.transform.position.x - PlayerStateMaster.instance.rigidbody.collider.bounds.extents.x/2 * dir;
        pos.x = pos.x + offsetX * -dir;
        // y sits one y extent below the player's transform, which is the collider's bottom when
        // its bounds are centered on the transform.
        pos.y = PlayerStateMaster.instance.transform.position.y - PlayerStateMaster.instance.rigidbody.collider.bounds.extents.y;
        pos.z = PlayerStateMaster.instance.transform.position.z;

        particleEmitter.transform.position = pos;
	}
}
