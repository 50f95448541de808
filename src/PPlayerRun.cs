using UnityEngine;

/// <summary>
/// Places one particle system near the player, shifted by offset, and switches its emission
/// according to type and the player's state. FixedUpdate moves it and handles the Jump timer.
/// LateUpdate, which runs after it each frame, decides emission for Run, Wall, Death and Burst.
/// Nothing here turns Death or Burst emission on; once it is on, each runs for the system's
/// duration and then stops.
/// </summary>
public class PPlayerRun : MonoBehaviour
{
    public ParticleType type;
    
     /// <summary>
     /// Holds the player's last nonzero facing on x. It starts at 0, so a Run effect sits at the
     /// player's x until the player first faces a side.
     /// </summary>
     Vector3 dir;
     Vector3 pos;
     float deathTimer;

     public float jumpTimer;
     public float burstTimer;
     /// <summary>
     /// Copy of jumpTimer's inspector value, used to refill it.
     /// </summary>
     private float maxJumpTimer;

     public Vector3 offset = new Vector3(0, -1, 0);
	void Awake()
    {
        particleSystem.enableEmission = false;
    }
	// Use this for initialization
	void Start () 
    {
        pos = Vector3.zero;
        maxJumpTimer = jumpTimer;
        particleSystem.enableEmission = false;

        deathTimer = 0;
	}

	// Update is called once per frame
	void FixedUpdate () 
    {
        // Sets the default x for types that do not mirror the offset.
        pos.x = PlayerStateMaster.instance.transform.position.x + offset.x;
        if (type == ParticleType.Run)
        {
            if (PlayerStateMaster.instance.currentState.direction.x > 0)
            {
                dir.x = 1;
            }
            else if (PlayerStateMaster.instance.currentState.direction.x < 0)
            {
                dir.x = -1;
            }

            // Mirrors offset.x to the facing side; for example, offset.x 0.5 while facing left
            // puts x at the player's x minus 0.5.
            pos.x = PlayerStateMaster.instance.transform.position.x + offset.x * dir.x;
        }

        if (type == ParticleType.Wall)
        {
            // leftRight scales the offset, so its sign chooses the wall side.
            pos.x = PlayerStateMaster.instance.transform.position.x + offset.x * PlayerStateMaster.leftRight;
        }

        // While a burst emits, position updates stop and the burst stays where it began; the jump
        // timer also pauses for this type.
        if (type == ParticleType.Burst && particleSystem.enableEmission == true)
        {
            return;
        }

        pos.y = PlayerStateMaster.instance.transform.position.y + offset.y;
        pos.z = PlayerStateMaster.instance.transform.position.z + offset.z;
        transform.position = pos;

        if (jumpTimer > 0)
        {
            jumpTimer -= Time.deltaTime;
        }
        else 
        {
            jumpTimer = 0;
        }


        // Each step in JUMP refills jumpTimer, so emission lasts past the jump by the inspector
        // value; for example, 0.3 keeps particles coming about 0.3 seconds after leaving JUMP.
        if (type == ParticleType.Jump)
        {
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.JUMP)
            {
                particleSystem.enableEmission = true;
                jumpTimer = maxJumpTimer;
            }
            if (jumpTimer <= 0)
            {
                particleSystem.enableEmission = false;
            }
        }
	}

    void LateUpdate()
    {
        // Run emits in the RUN state whichever way the player faces, and stops otherwise.
        if (type == ParticleType.Run)
        {
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.RUN)
            {
                if (PlayerStateMaster.instance.currentState.direction.x > 0)
                {
                    particleSystem.enableEmission = true;
                }
                else 
                {
                    particleSystem.enableEmission = true;
                }
		    }
            else
            {
                particleSystem.enableEmission = false;
            }
        }

        if (type == ParticleType.Wall)
        {
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.WALL)
            {
                particleSystem.enableEmission = true;
            }
            else
            {
                particleSystem.enableEmission = false;
            }
        }

        // deathTimer counts emission time from the 0 set in Start and is compared against the
        // system's duration.
        if (type == ParticleType.Death && particleSystem.enableEmission)
        {
            deathTimer += Time.deltaTime;
            if (deathTimer > particleSystem.duration)
                particleSystem.enableEmission = false;
        }

        // burstTimer returns to 0 when emission stops, so each new burst gets the full duration.
        if (type == ParticleType.Burst && particleSystem.enableEmission)
        {
            burstTimer += Time.deltaTime;
            if (burstTimer > particleSystem.duration)
            {
                particleSystem.enableEmission = false;
                burstTimer = 0;
            }
        }
    }
}
