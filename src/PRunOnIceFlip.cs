/*
 * Emits ice spray while the player runs toward negative x and places the emitter on the player's
 * positive-x side at foot height. Emission is switched off and particles are cleared whenever the
 * player is not running left.
 */
using UnityEngine;

public class PRunOnIceFlip : MonoBehaviour 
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
            // A direction.x of exactly 0 in RUN counts as not running left, so emission turns off.
            if (PlayerStateMaster.instance.currentState.direction.x < 0)
            {
                dir = -1;
                // Clearing only when emission turns on keeps a continuing run's spray intact.
                if (!particleEmitter.emit)
                {
                    particleEmitter.ClearParticles();
                    particleEmitter.emit = true;
                }
            }
            else
            {
                particleEmitter.ClearParticles();
                particleEmitter.emit = false;
            }
        }
        else
        {
            particleEmitter.ClearParticles();
            particleEmitter.emit = false;
        }
        // With dir -1, both terms add. For example, an x extent of 0.5 puts x 0.25 + 0.3 = 0.55 on
        // the positive-x side of the player, behind the leftward run.
        pos.x = PlayerStateMaster.instance.transform.position.x - PlayerStateMaster.instance.rigidbody.collider.bounds.extents.x/2 * dir;
        pos.x = pos.x + offsetX * -dir;
        // y sits one y extent below the player's transform, at foot level.
        pos.y = PlayerStateMaster.instance.transform.position.y - PlayerStateMaster.instance.rigidbody.collider.bounds.extents.y;
        pos.z = PlayerStateMaster.instance.transform.position.z;

        particleEmitter.transform.position = pos;
	}
}
