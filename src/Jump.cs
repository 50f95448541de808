/*
 * Jump state: from the ground it keeps pushing up while the jump input is held. It switches to Air
 * on release, or once the accumulated power reaches the upgraded jump limit. After Wall it kicks
 * away from the wall, and after Cling it may push off horizontally; either way it switches to Air
 * in that same step. Wake plays the jump animation and sound and brings a taller capsule back to
 * height 1.
 */
using UnityEngine;

public class Jump : BaseState
{
    private const float powerConst = 0.1f;
    private float currentPower;
    private float addPower;
    public Jump()
        : base()
    { }

    public override void Awake()
    {
        name = PlayerStateMaster.JUMP;
        GetSpeedStats();
        GetUpgrades();
        // Both start at minJumpSpeed, so the first push uses minJumpSpeed before KeyMove switches
        // to the per-step amount.
        currentPower = ss.minJumpSpeed;
        addPower = ss.minJumpSpeed;
    }

    public override void Start()
    {
        characterAnimation = character.GetComponentInChildren<Animation>();
    }

    public override void Wake()
    {
        PlayerStateMaster.instance.burstCount = 0;
        character.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        characterAnimation.Play("jump");

        if (SoundManager.instance != null)
        {
            SoundManager.instance.PlayFX((int)SOUNDFX.JUMP);
        }
        currentPower = ss.minJumpSpeed;
        addPower = ss.minJumpSpeed;

        // A capsule taller than 1 is cut to 1, and the three detectors are told through
        // SetRaysLenght(true) to match.
        if (PlayerStateMaster.capsule.height > 1f)
        {
            PlayerStateMaster.capsule.height = 1f;
            BurstRays.SetRaysLenght(true);
            DetectWall.SetRaysLenght(true);
            DetectFloor3.SetRaysLenght(true);
        }
    }
    public override void Sleep()
    {
        base.Sleep();
        character.rigidbody.useGravity = true;
        // Sleep also turns the model back to face right.
        PlayerStateMaster.instance.modelTransform.localEulerAngles = new Vector3(0f, 90f, 0f);
    }
    public override void FixedUpdate()
    {
        KeyMove();
    }
    private void KeyMove()
    {
        if (LastState.Name != PlayerStateMaster.WALL && LastState.Name != PlayerStateMaster.CLING)
        {
            character.rigidbody.AddForceAtPosition(Vector3.up * addPower, character.transform.position, ss.jumpMode);
            if (!PlayerStateMaster.JoyOn)
            {
                if ( Input.GetAxisRaw("Jump") == 0 || currentPower >= us.GetJump())
                {
                    SwapState(PlayerStateMaster.AIR);
                }
            }
            else
            {
                if ( !Input.GetButton("JoyJump") || currentPower >= us.GetJump())
                {
                    SwapState(PlayerStateMaster.AIR);
                }
            }
            // At a 0.02 s step, powerConst / deltaTime is 0.1 / 0.02 = 5, so currentPower rises by
            // 5 per step. With, say, minJumpSpeed 10 and a GetJump of 30, the check passes on the
            // fifth step, after five upward pushes.
            addPower = powerConst / Time.deltaTime;
            currentPower += powerConst / Time.deltaTime;
        }
        else if (LastState.Name == PlayerStateMaster.CLING)
        {
            character.rigidbody.velocity = Vector3.zero;
            // The crouch jump pushes off only for a purely horizontal clingDir; either way it goes
            // straight to Air.
            if (PlayerStateMaster.clingDir.y == 0 && PlayerStateMaster.clingDir.x != 0)
            {
				character.rigidbody.AddForce(PlayerStateMaster.clingDir.x * ss.wallJumpSpeedX, ss.wallJumpSpeedY, 0f, ss.jumpMode);
            }
            SwapState(PlayerStateMaster.AIR);
        }
        else
        {
            character.rigidbody.velocity = Vector3.zero;
            // Pushes opposite to leftRight, away from the wall, using the wall-jump speeds.
            character.rigidbody.AddForce(-PlayerStateMaster.leftRight * ss.wallJumpSpeedX, ss.wallJumpSpeedY, 0f, ss.jumpMode);
            SwapState(PlayerStateMaster.AIR);
        }
    }
    #region Inactive
    public override void Fly()
    {
        SwapState(PlayerStateMaster.JETPACK);
    }
    public override void Unavailable()
    {
        SwapState(PlayerStateMaster.INACTIVE);
    }
    public override void Stuned()
    {
        SwapState(PlayerStateMaster.STUN);
    }
    public override void OnDeath()
    {
        SwapState(PlayerStateMaster.DEATH);
    }
    public override void Thrust()
    {
        SwapState(PlayerStateMaster.BURST);
    }
    #endregion
}
