/*
 * Inactive state: a holding state that on entry turns off gravity, the collider and the
 * DetectFloor3, DetectWall and BurstRays components. It does nothing per step and leaves only on
 * Thrust, Fall, Move or Ground.
 */
using UnityEngine;


public class Inactive : BaseState
{

    public Inactive()
        : base()
    {
    }

    public override void Awake()
    {
        name = PlayerStateMaster.INACTIVE;
        GetSpeedStats();
    }
    public override void Wake()
    {
        character.rigidbody.useGravity = false;
        character.collider.enabled = false;
        character.GetComponent<DetectFloor3>().enabled = false;
        character.GetComponent<DetectWall>().enabled = false;
        character.GetComponent<BurstRays>().enabled = false;
    }
    /// <summary>
    /// Empty Sleep skips base.Sleep and turns nothing back on that Wake disabled.
    /// </summary>
    public override void Sleep()
    {
    }
    public override void FixedUpdate()
    {
    }
    public override void Thrust()
    {
        SwapState(PlayerStateMaster.BURST);
    }
    public override void Fall()
    {
        SwapState(PlayerStateMaster.AIR);
    }
    public override void Move()
    {
        SwapState(PlayerStateMaster.RUN);
    }
    public override void Ground()
    {
        SwapState(PlayerStateMaster.IDLE);
    }
}
