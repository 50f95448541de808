/*
 * Jetpack state: with gravity off and the collider made a trigger, the JetPackX and JetPackY axes
 * move the player's position directly instead of applying forces. Releasing Fire2 returns to Idle,
 * and Sleep restores gravity and solid collision. Both updates do nothing while
 * PlayerStateMaster.sleepWalking is set.
 */
using UnityEngine;

public class Jetpack : BaseState
{

    public Jetpack()
        : base()
    { 
    }

    public override void Awake()
    {
        name = PlayerStateMaster.JETPACK;
    }
    public override void Wake()
    {
        PlayerStateMaster.instance.burstCount = 0;
        character.rigidbody.useGravity = false;
        character.rigidbody.collider.isTrigger = true;
    }
    public override void OnBumper()
    {
    }

    public override void FixedUpdate()
    {
        if (!PlayerStateMaster.sleepWalking)
        {
            // Velocity is zeroed each step so only axis input moves the body; at full deflection
            // and a 0.02 s step that is 35 × 0.02 = 0.7 units.
            character.rigidbody.velocity = Vector3.zero;
            character.rigidbody.useGravity = false;
            direction.x = Input.GetAxis("JetPackX") * 35f * Time.deltaTime;
            direction.y = Input.GetAxis("JetPackY") * 35f * Time.deltaTime;
            direction.z = 0;
            character.rigidbody.transform.position += direction;
        }
    }
    public override void LateUpdate()
    {
        if (!PlayerStateMaster.sleepWalking)
        {
            if (Input.GetButtonUp("Fire2"))
            {
                SwapState(PlayerStateMaster.IDLE);
            }
        }
    }

    public override void Sleep()
    {
        base.Sleep();
        direction = Vector3.zero;
        character.rigidbody.useGravity = true;
        character.rigidbody.collider.isTrigger = false;
    }
}
