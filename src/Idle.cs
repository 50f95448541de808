/*
 * Idle state: it damps the player's velocity toward zero and, while standing, plays random taunts
 * of four kinds: dance, stare, point and the "goal" cheer. Each taunt waits a random 15 to 25
 * second timer before playing, then returns to idle and picks the next taunt, with Dance weighted
 * down. Wake reseeds the timers and plays landing or skid depending on the previous state and
 * speed. The input handlers at the end move to Air, Run, Jump, Burst, Jetpack, Inactive, Stun or
 * Death.
 */
using UnityEngine;
using System;

public class Idle : BaseState
{
    /// <summary>
    /// Cast from Random.Range(0, 4), so member order matters: Dance is 0, and Range(1, 4) can never
    /// return it.
    /// </summary>
    private enum TauntState
    { 
        Dance,
        Stare,
        Point,
        yippy,

    }

    private TauntState tauntState;
    private float danceTimer;
    private float maxDanceTimer;
    private int maxDanceLoop;
    private int danceLoop;
    private bool backToIdle;
    private float minDance, maxDance;
    private int minLoop, maxLoop;
    private float stareTimer;
    private float holdStare;
    private bool stare;
    private bool stareBack;
    private float minHold, maxHold;
    private float minStare, maxStare;
    private float pointTimer;
    private float pointHold;
    private float maxPointHold;
    private bool doPoint;
    private float minPoint, maxPoint;

    private float yippyTimer;
    private float yippyHold;
    private float maxYippyHold;
    private bool doYippy;
    private float minYippy, maxYippy;
    public Idle()
        : base()
    {
        
    }
    public override void Awake()
    {
        name = PlayerStateMaster.IDLE;
        GetSpeedStats();
    }
    public override void Start()
    {
        characterAnimation = character.GetComponentInChildren<Animation>();
        // ClampForever holds the last frame of the charge clip; Once lets skid end so isPlaying
        // turns false.
        characterAnimation["burst_start"].wrapMode = WrapMode.ClampForever;
        characterAnimation["idle"].wrapMode = WrapMode.Loop;
        characterAnimation["skid"].wrapMode = WrapMode.Once;
        characterAnimation["idle2_02"].speed = 1.5f;

        minDance = 15f;
        maxDance = 25f;
        minLoop = 2;
        maxLoop = 5;
        maxDanceTimer = UnityEngine.Random.Range(minDance, maxDance);
        danceTimer = maxDanceTimer;
        // Integer Random.Range excludes the maximum, so a quota between 2 and 4 dance loops is
        // drawn.
        maxDanceLoop = UnityEngine.Random.Range(minLoop, maxLoop);
        danceLoop = maxDanceLoop;
        stare = false;
        stareBack = false;
        minHold = 1f;
        maxHold = 2f;
        minStare = 15f;
        maxStare = 25f;
        stareTimer = UnityEngine.Random.Range(minStare, maxStare);
        holdStare = UnityEngine.Random.Range(minHold, maxHold);
        minPoint = 15f;
        maxPoint = 25f;
        doPoint = false;
        pointTimer = UnityEngine.Random.Range(minPoint, maxPoint);
        maxPointHold = 0.5f;
        pointHold = maxPointHold;
        minYippy = 15f;
        maxYippy = 25f;
        doYippy = false;
        yippyTimer = UnityEngine.Random.Range(minYippy, maxYippy);
        maxYippyHold = 0.5f;
        yippyHold = maxYippyHold;
    }

    public override void Wake()
    {
        character.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        PlayerStateMaster.instance.burstCount = 0;
        maxDanceTimer = UnityEngine.Random.Range(minDance, maxDance);
        danceTimer = maxDanceTimer;
        maxDanceLoop = UnityEngine.Random.Range(minLoop, maxLoop);
        danceLoop = maxDanceLoop;
        stare = false;
        stareBack = false;
        stareTimer = UnityEngine.Random.Range(minStare, maxStare);
        holdStare = UnityEngine.Random.Range(minHold, maxHold);
        doPoint = false;
        pointTimer = UnityEngine.Random.Range(minPoint, maxPoint);
        pointHold = maxPointHold;
        doYippy = false;
        // Landing and skid cannot both start, since each checks a different previous state.
        if (LastState.Name == PlayerStateMaster.AIR)
        {
            characterAnimation.Play("landing");
        }
        // A skid plays only when arriving from Run faster than 8 units per second.
        if (character.rigidbody.velocity.magnitude > 8f && LastState.Name == PlayerStateMaster.RUN)
        {
            characterAnimation.CrossFade("skid");
        }
        // Dance comes up 1 time in 4 and is kept only when Range(0, 100) gives 0 to 20, 21 of 100
        // values, so it ends up about 0.25 × 0.21 ≈ 5 percent of picks; the rest go to Stare,
        // Point and yippy.
        tauntState = (TauntState)UnityEngine.Random.Range(0, 4);
        if (tauntState == TauntState.Dance && UnityEngine.Random.Range(0, 100) > 20)
        {
            tauntState = (TauntState)UnityEngine.Random.Range(1, 4);
        }
        danceTimer = maxDanceTimer;
        stareTimer = UnityEngine.Random.Range(minStare, maxStare);
        pointTimer = UnityEngine.Random.Range(minPoint, maxPoint);
        yippyTimer = UnityEngine.Random.Range(minYippy, maxYippy);
        // Resets the model to face right, and forces the y and z scale to 1 while keeping the x
        // scale.
        PlayerStateMaster.instance.modelTransform.localEulerAngles = new Vector3(0f, 90f, 0f);
        if (PlayerStateMaster.instance.modelTransform.localScale.y != 1)
        {
            PlayerStateMaster.instance.modelTransform.localScale = new Vector3(PlayerStateMaster.instance.modelTransform.localScale.x, 1, 1);
        }
    }
    public override void Sleep()
    {
        base.Sleep();
        character.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        characterAnimation.Stop("idle");
        characterAnimation.Stop("burst_start");
        characterAnimation.Stop("skid");
    }
    public override void FixedUpdate()
    {
        // Lerp velocity to zero when vel is low.
        character.rigidbody.velocity = Vector3.Lerp(character.rigidbody.velocity, Vector3.zero, Time.deltaTime * ss.idleSmooth);
        switch (tauntState)
        { 
            case TauntState.Dance:
                // Dance begins with danceLoop equal to its quota, so the timer runs down first; at
                // zero a dance starts, danceLoop restarts at 0, and both the quota and the timer
                // are rerolled.
                if (danceTimer <= 0f)
                {
                    characterAnimation.CrossFade("idle2_02");
                    maxDanceTimer = UnityEngine.Random.Range(minDance, maxDance);
                    maxDanceLoop = UnityEngine.Random.Range(minLoop, maxLoop);
                    danceTimer = maxDanceTimer;
                    danceLoop = 0;
                    backToIdle = true;
                }
                else
                {
                    // Replays the dance each time the clip ends until the quota is met; the play
                    // at timer zero is not counted, so a quota of 3 gives four plays.
                    if (danceLoop < maxDanceLoop)
                    {
                        if (!characterAnimation.isPlaying)
                        {
                            characterAnimation.CrossFade("idle2_02");
                            danceLoop++;
                        }
                    }
                    else
                    {
                        // backToIdle makes the closing idle2_03 and the new taunt pick happen once
                        // per dance round.
                        if (backToIdle)
                        {
                            characterAnimation.CrossFade("idle2_03");
                            backToIdle = false;
                            tauntState = (TauntState)UnityEngine.Random.Range(0, 4);
                            if (tauntState == TauntState.Dance && UnityEngine.Random.Range(0, 100) > 20)
                            {
                                tauntState = (TauntState)UnityEngine.Random.Range(1, 4);
                            }
                        }
                        danceTimer -= Time.deltaTime;
                    }
                }
                break;
            case TauntState.Stare:
                // Stare waits out stareTimer and plays idle2_01. It then holds for holdStare
                // seconds, plays idle2_03, rerolls both timers and picks a new taunt.
                if (stareTimer <= 0f)
                {
                    if (!stare)
                    {
                        characterAnimation.CrossFade("idle2_01");
                        if (characterAnimation["idle2_01"].normalizedTime <= 1f)
                        {
                            stare = true;
                        }
                    }
                    if (!stareBack && stare)
                    {
                        if (holdStare <= 0f)
                        {
                            characterAnimation.CrossFade("idle2_03");
                            if (characterAnimation["idle2_03"].normalizedTime <= 1f)
                            {
                                stareBack = false;
                                stare = false;
                                stareTimer = UnityEngine.Random.Range(minStare, maxStare);
                                holdStare = UnityEngine.Random.Range(minHold, maxHold);
                                tauntState = (TauntState)UnityEngine.Random.Range(0, 4);
                                if (tauntState == TauntState.Dance && UnityEngine.Random.Range(0, 100) > 20)
                                {
                                    tauntState = (TauntState)UnityEngine.Random.Range(1, 4);
                                }
                            }
                        }
                        else
                        {
                            holdStare -= Time.deltaTime;
                        }
                    }
                }
                else
                {
                    stareTimer -= Time.deltaTime;
                }
                break;
            case TauntState.Point:
                // Point plays once when pointTimer runs out and waits for the clip to reach its
                // end. It then holds for maxPointHold seconds (0.5) before crossfading to idle and
                // picking again. doPoint keeps the CrossFade from restarting every step.
                if (pointTimer <= 0f)
                {
                    if (!doPoint)
                    {
                        characterAnimation.CrossFade("point");
                        doPoint = true;
                    }
                    if (characterAnimation["point"].normalizedTime >= 1)
                    {
                        if (pointHold <= 0f)
                        {
                            pointHold = maxPointHold;
                            pointTimer = UnityEngine.Random.Range(minPoint, maxPoint);
                            characterAnimation.CrossFade("idle");
                            doPoint = false;
                            tauntState = (TauntState)UnityEngine.Random.Range(0, 4);
                            if (tauntState == TauntState.Dance && UnityEngine.Random.Range(0, 100) > 20)
                            {
                                tauntState = (TauntState)UnityEngine.Random.Range(1, 4);
                            }
                        }
                        else
                        {
                            pointHold -= Time.deltaTime;
                        }
                    }
                }
                else
                {
                    pointTimer -= Time.deltaTime;
                }
                break;
            case TauntState.yippy:
                // Same sequence as Point, using the "goal" clip and the yippy timers.
                if (yippyTimer <= 0f)
                {
                    if (!doYippy)
                    {
                        characterAnimation.CrossFade("goal");
                        doYippy = true;
                    }
                    if (characterAnimation["goal"].normalizedTime >= 1)
                    {
                        if (yippyHold <= 0f)
                        {
                            yippyHold = maxYippyHold;
                            yippyTimer = UnityEngine.Random.Range(minYippy, maxYippy);
                            characterAnimation.CrossFade("idle");
                            doYippy = false;
                            tauntState = (TauntState)UnityEngine.Random.Range(0, 4);
                            if (tauntState == TauntState.Dance && UnityEngine.Random.Range(0, 100) > 20)
                            {
                                tauntState = (TauntState)UnityEngine.Random.Range(1, 4);
                            }
                        }
                        else
                        {
                            yippyHold -= Time.deltaTime;
                        }
                    }
                }
                else
                {
                    yippyTimer -= Time.deltaTime;
                }
                break;
        }
        // Whenever no clip is playing, idle resumes, which also follows a finished one-shot clip
        // such as skid or landing.
        if (!characterAnimation.isPlaying)
        {
            characterAnimation.CrossFade("idle");
        }
    }

    void RotateModel()
    {
        // If not facing right, always switch back to 90° and vice versa.
        if (character.transform.localEulerAngles.y == 0f)
        {
            PlayerStateMaster.instance.modelTransform.localEulerAngles = new Vector3(0f, 90f, 0f);
        }
        else
        {
            PlayerStateMaster.instance.modelTransform.localEulerAngles = new Vector3(0f, -90f, 0f);
        }
    }

    #region Inactive
    /// <summary>
    /// Plays the charge pose without changing state; the ClampForever set in Start holds its final
    /// frame.
    /// </summary>
    public override void OnCharge()
    {
        characterAnimation.Play("burst_start");
    }
    /// <summary>
    /// Each handler from here on only forwards its event to SwapState with the matching state name.
    /// </summary>
    public override void Fall()
    {
        SwapState(PlayerStateMaster.AIR);
    }
    public override void Move()
    {
        SwapState(PlayerStateMaster.RUN);
    }
    public override void DoJump()
    {
        SwapState(PlayerStateMaster.JUMP);
    }
    public override void Thrust()
    {
        SwapState(PlayerStateMaster.BURST);
    }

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
    #endregion
}
