/*
 * Death state for the player: on entry it clears the combo counters and score, stops the
 * rigidbody, disables the collider and plays the "death" animation. FixedUpdate turns on the death
 * particles once the animation reaches 60 percent. After the animation stops or CalculateFrustum
 * returns true, it hides the renderer and counts down deathTimer, then reloads the current level.
 * An out-of-bounds death reloads the level straight from Wake.
 */
using UnityEngine;

public class Death : BaseState
{
    const float startParticlePercentage = 60f;//Percentage of your death animation to start playing particles
    private float deathTimer;
    private bool particleOnce;
    
    public bool outOfBounds;
    public Death()
        : base()
    {
    }

    public override void Awake()
    {
        name = PlayerStateMaster.DEATH;
    }
    public override void Start()
    {
        base.Start();
        // Set once here and not reset in Wake; FixedUpdate counts it down only after the hide
        // condition holds, so the reload comes about 0.4 seconds later.
        deathTimer = 0.4f;
        characterAnimation = character.GetComponentInChildren<Animation>();

    }
    public override void Wake()
    {
        PlayerStateMaster.comboValue = 0f;
        PlayerStateMaster.comboHits = 0;
        PlayerStateMaster.comboTimer = 0f;
        ScoreManager.ResetScore();
        character.rigidbody.velocity = Vector3.zero;
        character.rigidbody.Sleep();
        Input.ResetInputAxes();
        characterAnimation.Play("death");
        character.collider.enabled = false;
        particleOnce = false;

        // Either the local flag or the shared PlayerStateMaster.outOfBounds flag triggers the
        // immediate reload; GameGUI.appLoad records the level index before loading.
        if (outOfBounds)
        {
            GameGUI.appLoad = Application.loadedLevel;
            Application.LoadLevel(Application.loadedLevel);
            Input.ResetInputAxes();
        }
        if (PlayerStateMaster.outOfBounds)
        {
            GameGUI.appLoad = Application.loadedLevel;
            Application.LoadLevel(Application.loadedLevel);
            Input.ResetInputAxes();
        }

        PlayerStateMaster.hasDied = true;
        GameGUI.musicFliterTimer = 0f;
    }
    public override void FixedUpdate()
    {
        if (!particleOnce)
		{
            // A normalizedTime of 0.6 gives 60 here; particleOnce limits this block to a single
            // run per Wake.
            if (100.0f * characterAnimation["death"].normalizedTime >= startParticlePercentage)
			{
                if (ParticleManager.instance != null)
				{
                    var particleSystems = PlayerStateMaster.instance.deathParticles.
                                          GetComponentsInChildren<ParticleSystem>();
                    for (int i = 0; i < particleSystems.Length; i++)
                    {
                        particleSystems[i].enableEmission = true;
                    }
                }
                particleOnce = true;
            }
        }

        if( !characterAnimation.isPlaying || PlayerStateMaster.instance.CalculateFrustum())
        {
            PlayerStateMaster.instance.render.enabled = false;
            if( deathTimer <= 0f)
            {
                GameGUI.appLoad = Application.loadedLevel;
                Application.LoadLevel(Application.loadedLevel);
                Input.ResetInputAxes();
            }
            else
            {
                deathTimer -= Time.deltaTime;
            }
        }
    }
    public override void Sleep()
    { 
        character.collider.enabled = true;
        // Clears the shared out-of-bounds flag so the next Wake does not reload at once.
        PlayerStateMaster.outOfBounds = false;
    }
}
