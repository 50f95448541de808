/*
 * Inspector-set movement tuning: jump, thrust, air, dive, wall and offblast values, the ForceMode
 * each kind of movement uses, and the physic materials for normal and burst contact.
 */
using UnityEngine;

public class SpeedStats : MonoBehaviour {

    public float minJumpSpeed;
    public float maxJumpSpeed;
    public float thrustSpeed;
    public float maxAirSpeed;
    public float wallJumpSpeedY;
    public float wallJumpSpeedX;
    public float burstVelScale;
    public float idleSmooth;
    public float maxAirDiveSpeed;
    public float[] airDiveSpeed;
    public float offblastExplosion;
    public float offblastDuration;
    public float maxOffblast;
    /// <summary>
    /// Wall reads this both as a limit on sliding speed and as a per-step force.
    /// </summary>
    public float wallGravity;
    public ForceMode runMode;
    public ForceMode airMode;
    public ForceMode burstMode;
    public ForceMode jumpMode;
    public ForceMode offblastMode;
    public PhysicMaterial normalMaterial;
    public PhysicMaterial burstMaterial;
}
