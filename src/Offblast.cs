/*
 * Wake turns on the puff particles, zeroes velocity and applies OffblastTrigger.direction times
 * offblastEnergy as a velocity change. FixedUpdate adds horizontal steering and counts
 * ss.offblastDuration down, then switches to Air. LateUpdate writes fixed local angles onto four
 * bones found by name in Awake, holding the limbs in that pose every frame. Sleep undoes the
 * renderer swap and stops the particle emission.
 */
using UnityEngine;
/// <summary>
/// Offblast state: the blast pad launch. It fixes the limb pose, shows the burst renderer and
/// returns to Air after a set duration.
/// </summary>
public class Offblast : BaseState
{
    Transform leftCalf;//Used To Keep Leg Straight-
    Transform rightCalf;
    Transform leftClavicle; //Picking Up Arms From Being Bent
    Transform rightClavicle;
    Vector3 leftCalfRot;
    Vector3 rightCalfRot;
    Vector3 leftClavicleRot;
    Vector3 rightClavicleRot;
    float maxDuration;
    GameObject puffParticle;
    ParticleSystem[] particles;
    public Offblast()
        : base()
    { }

    public override void Awake()
    {
        // Registered as OFFBLAST, its index in states.
        name = PlayerStateMaster.OFFBLAST;
        GetSpeedStats();
        // Scans the child transforms once and keeps the four bones whose names match exactly; a
        // later match overwrites an earlier one.
        Transform[] names = character.GetComponentsInChildren<Transform>();
        foreach( Transform tr in names)
        {
            if (tr.name == "Bip001 R Calf")
            {
                rightCalf = tr;
            }
            if (tr.name == "Bip001 L Calf")
            {
                leftCalf = tr;
            }
            if (tr.name == "Bip001 R Clavicle")
            {
                rightClavicle = tr;
            }
            if (tr.name == "Bip001 L Clavicle")
            {
                leftClavicle = tr;
            }
        }
    }

    public override void Start()
    {

        GetUpgrades();
        characterAnimation = character.GetComponentInChildren<Animation>();
        leftCalfRot = new Vector3(0f, 0f, 110f);
        rightCalfRot = new Vector3(0f, 0f, 90f);
        leftClavicleRot = new Vector3(353.1105f, 267.3418f, 180f);
        rightClavicleRot = new Vector3(20f, 80f, 190f);
        if (ParticleManager.instance != null)
		{
            // The puff effect is created once at the character's position, and its particle
            // systems are cached; Wake and Sleep only toggle their emission.
            puffParticle = ParticleManager.instance.GetFXWithCopy(FXID.BURSTPUFF, 
                                                                  character.rigidbody.transform.position,
                                                                  character.rigidbody.transform.rotation);
            particles = puffParticle.GetComponentsInChildren<ParticleSystem>();
        }
    }
    public override void Wake()
    {
        if (ParticleManager.instance != null)
		{
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].enableEmission = true;
            }
        }
        PlayerStateMaster.instance.burstCount = 0;
        maxDuration = ss.offblastDuration;
        character.rigidbody.velocity = Vector3.zero;
        // Velocity was just zeroed, so y is 0 here and the launch applies whenever maxOffblast is
        // positive.
        if (character.rigidbody.velocity.y < ss.maxOffblast)
        {
            character.rigidbody.AddForce(OffblastTrigger.direction * PlayerStateMaster.offblastEnergy, ForceMode.VelocityChange);
        }
        characterAnimation.Play("on_bumper");
        PlayerStateMaster.instance.render.enabled = false;
        PlayerStateMaster.instance.burstRender.enabled = true;
    }
    public override void Sleep()
    {
        base.Sleep();
        characterAnimation.Stop("on_bumper");
        PlayerStateMaster.instance.render.enabled = true;
        PlayerStateMaster.instance.burstRender.enabled = false;
        if (ParticleManager.instance != null)
		{
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].enableEmission = false;
            }
        }
    }   

    public override void FixedUpdate()
    {
        // Horizontal input times the upgraded speed is added each step in ss.airMode, giving
        // steering during the launch.
        direction.x = Input.GetAxisRaw("Horizontal") * us.GetSpeed();
        character.rigidbody.AddForce(direction.x, 0f, 0f, ss.airMode);
        // For example, an offblastDuration of 0.5 at 0.02 s steps reaches zero after 25 steps.
        maxDuration -= Time.deltaTime;
        if (maxDuration <= 0f)
        {
            
            SwapState(PlayerStateMaster.AIR);
        }
    }
    public override void LateUpdate()
    {
        // Running in LateUpdate makes these angles override the animation's pose for the four
        // bones each frame.
        leftCalf.localEulerAngles = leftCalfRot;
        rightCalf.localEulerAngles = rightCalfRot;
        leftClavicle.localEulerAngles = leftClavicleRot;
        rightClavicle.localEulerAngles = rightClavicleRot;
    }
    #region Inactive
    public override void Unavailable()
    {
        SwapState(PlayerStateMaster.INACTIVE);
    }

    public override void Fly()
    {
        SwapState(PlayerStateMaster.JETPACK);
    }
    public override void Stuned()
    {
        SwapState(PlayerStateMaster.STUN);
    }
    public override void OnDeath()
    {
        SwapState(PlayerStateMaster.DEATH);
    }
    #endregion
}
