/*
 * Casts four diagonal rays from the player's position on each physics step and reacts to whatever
 * they hit, except objects on the Projectile, Stunt, Feet and Exit layers. If the player is in
 * BURST and moving into the quadrant a ray points at, BurstLogic calls Stick with the hit normal,
 * replaces the burst direction, resets burstDuration and may play a bounce sound. In every state
 * but JETPACK, each hit then goes through RayLogic. RayLogic calls OnDeath for hazard-layer
 * contact, records clingCollider and sets vanish on any Desintegrator it touches. SetRaysLenght
 * writes through the static instance, so Start must have run first.
 */
using UnityEngine;

/// <summary>
/// Diagonal ray sensors. During BURST they bounce the player off surfaces hit in the direction of
/// travel, and in most states they detect hazards and crumbling blocks.
/// </summary>
public class BurstRays : MonoBehaviour {

    #region Fields
    /// <summary>
    /// Cast length of the diagonal rays. The straight length and offset below only place the red
    /// debug lines and the striaght points; no cast in this class uses them.
    /// </summary>
    public float rayLenght;
    public float straightRayLenght;
    public float straightOffset;
    
    /// <summary>
    /// Each of these is filled through the out parameter of its diagonal cast, and is only
    /// meaningful in a step where that cast returned true.
    /// </summary>
    private RaycastHit upLeft;
    private RaycastHit upRight;
    private RaycastHit downLeft;
    private RaycastHit downRight;
   
    private RaycastHit straightUpLeft;
    private RaycastHit straightUpRight;
    private RaycastHit straightDownLeft;
    private RaycastHit straightDownRight;


    private Vector3 pos;
    /// <summary>
    /// Used when the capsule height is anything but exactly 1. A direction of (±0.5, ±1) points
    /// about 63 degrees from horizontal, so these rays reach farther up and down than sideways.
    /// </summary>
    private Vector3 upLeftDir = new Vector3(-.5f,   1, 0);
    private Vector3 upRightDir = new Vector3(.5f,   1, 0);
    private Vector3 downLeftDir  = new Vector3(-.5f, -1, 0);
    private Vector3 downRightDir   = new Vector3(.5f,  -1, 0);

    /// <summary>
    /// Used when the capsule height is exactly 1, giving 45 degree rays for the shorter body.
    /// </summary>
    private Vector3 upLeftDir2 = new Vector3(-.5f, .5f, 0);
    private Vector3 upRightDir2 = new Vector3(.5f, .5f, 0);
    private Vector3 downLeftDir2 = new Vector3(-.5f, -.5f, 0);
    private Vector3 downRightDir2 = new Vector3(.5f, -.5f, 0);

    private Vector3 striaghtLeft;
    private Vector3 striaghtRight;
    private Vector3 upLeftPos;
    private Vector3 upRightPos;
    private Vector3 downLeftPos;
    private Vector3 downRightPos;

    private int layerMask;
    private Vector3 currDir;
    private Vector2 tempdir;
    private Desintegrator d;

    public static BurstRays instance;
    #endregion

    #region FSM
    // Use this for initialization
    void Start()
    {
        tempdir = Vector2.zero;
        instance = this;
        // Shift binds tighter than |, so one bit per excluded layer is OR-ed in. A missing layer
        // name makes NameToLayer return -1, and since C# masks the shift count, that sets bit 31.
        layerMask = 1 << LayerMask.NameToLayer ("Projectile") | 
		1 << LayerMask.NameToLayer("Stunt") |
		1 << LayerMask.NameToLayer("Feet") |
		1 << LayerMask.NameToLayer("Exit");
        // Inverting turns the four excluded layers into "every other layer", so ground, walls and
        // hazards all stop the rays.
        layerMask = ~layerMask;
			
		
    }
	
	/// <summary>
	/// Switches between burst and normal sizes through instance, so it throws if no BurstRays has
	/// run Start. Burst gives longer diagonals (.9 vs .85) but shorter straight lines (.5 vs .95)
	/// set farther out (.5 vs .3).
	/// </summary>
	public static void SetRaysLenght(bool burst){
		if(burst){
			instance.rayLenght = .9f;
			instance.straightRayLenght = .5f; 
			instance.straightOffset = .5f;
		}else{
			instance.rayLenght = .85f;
			instance.straightRayLenght = .95f; 
			instance.straightOffset = .3f;
		}
	}

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        ///Player Position
        pos = PlayerStateMaster.instance.transform.position;
        
        //Checks Upper - Left 
        if(PlayerStateMaster.capsule.height == 1){
        	// The height is compared exactly, so a height of 1.5 or 0.99 picks the steeper set.
        	currDir = upLeftDir2;
		}else{
			currDir = upLeftDir;
		}
        // Burst handling runs before RayLogic, so a bounce is applied even when the same hit then
        // leads to OnDeath.
        if (Physics.Raycast(pos, currDir, out upLeft, rayLenght, layerMask))
        {
            // A bounce needs a direction strictly inside this ray's quadrant, so if x or y is
            // exactly 0, no diagonal ray calls BurstLogic. BurstLogic rewrites direction, so the
            // later quadrant checks in the same step test the new direction.
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST && PlayerStateMaster.instance.currentState.direction.y > 0 && PlayerStateMaster.instance.currentState.direction.x < 0)
            {
                BurstLogic(upLeft);
            }

            RayLogic(upLeft);
        }

        //Checks Upper - Right
       	if(PlayerStateMaster.capsule.height == 1){
        	currDir = upRightDir2;
		}else{
			currDir = upRightDir;
		}
        if (Physics.Raycast(pos, currDir, out upRight, rayLenght, layerMask))
        {
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST)
            {
                if (PlayerStateMaster.instance.currentState.direction.y > 0 && PlayerStateMaster.instance.currentState.direction.x > 0)
                {
                    BurstLogic(upRight);
                }
            }

            RayLogic(upRight);
        }

        //Checks Lower - Left
       	if(PlayerStateMaster.capsule.height == 1){
        	currDir = downLeftDir2;
		}else{
			currDir = downLeftDir;
		}
        if (Physics.Raycast(pos, currDir, out downLeft, rayLenght, layerMask))
        {
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST)
            {
                if (PlayerStateMaster.instance.currentState.direction.y < 0 && PlayerStateMaster.instance.currentState.direction.x < 0)
                {
                    BurstLogic(downLeft);
                }
            }

            RayLogic(downLeft);
        }

        //Checks Lower - Right
       	if(PlayerStateMaster.capsule.height == 1){
        	currDir = downRightDir2;
		}else{
			currDir = downRightDir;
		}
        if (Physics.Raycast(pos, currDir, out downRight, rayLenght, layerMask))
        {
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST)
            {
                if (PlayerStateMaster.instance.currentState.direction.y < 0 && PlayerStateMaster.instance.currentState.direction.x > 0)
                {
                    BurstLogic(downRight);
                }
            }

            RayLogic(downRight);
            
        }

        // These side points are only read by Update for drawing, so they lag the player by up to
        // one physics step.
        striaghtLeft = PlayerStateMaster.instance.transform.position;
        striaghtLeft.x -= straightOffset;

        striaghtRight = PlayerStateMaster.instance.transform.position;
        striaghtRight.x += straightOffset;
    }

    // Update is called once per frame
    void Update()
    {
        #region DebugLines
        // Draws the straight lines from the side points, and the diagonal set picked the same way
        // as in FixedUpdate, from the position saved in the last physics step.
        Vector3 temp = striaghtRight;
        Vector3 temp2 = striaghtLeft;
        Vector3 temp3 = striaghtLeft;
        Vector3 temp4 = striaghtRight;

        temp.y += straightRayLenght;
        temp2.y += straightRayLenght;
        temp4.y -= straightRayLenght;
        temp3.y -= straightRayLenght;

        Debug.DrawLine(striaghtRight, temp, Color.red);
        Debug.DrawLine(striaghtLeft, temp2, Color.red);
        Debug.DrawLine(striaghtRight, temp4, Color.red);
        Debug.DrawLine(striaghtLeft, temp3, Color.red);

        if (PlayerStateMaster.capsule.height == 1)
        {
            Debug.DrawLine(pos, pos + (upLeftDir2 * rayLenght), Color.red);
            Debug.DrawLine(pos, pos + (upRightDir2 * rayLenght), Color.red);
            Debug.DrawLine(pos, pos + (downLeftDir2 * rayLenght), Color.red);
            Debug.DrawLine(pos, pos + (downRightDir2 * rayLenght), Color.red);
        }
       
        else
        {
            
            Debug.DrawLine(pos, pos + (upLeftDir * rayLenght), Color.red);
            Debug.DrawLine(pos, pos + (upRightDir * rayLenght), Color.red);
            Debug.DrawLine(pos, pos + (downLeftDir * rayLenght), Color.red);
            Debug.DrawLine(pos, pos + (downRightDir * rayLenght), Color.red);
        }
        #endregion
    }

    #endregion

    #region CustomLogic
    //Player just bursted
    private void BurstLogic(RaycastHit tempRay)
    {

        // Only x and y of the normal are kept, and that 2D vector goes to Stick along with the
        // current position.
        tempdir.x = tempRay.normal.x;
        tempdir.y = tempRay.normal.y;
        PlayerStateMaster.instance.Stick(PlayerStateMaster.instance.transform.position, tempdir);

        // Any normal with a nonzero x takes the first branch, even a diagonal one. A normal with
        // both parts 0 changes neither flag.
        if (tempRay.normal.x != 0)
        {
            PlayerStateMaster.canY = true;
            PlayerStateMaster.canX = false;
        }

        else if (tempRay.normal.y != 0)
        {
            PlayerStateMaster.canX = true;
            PlayerStateMaster.canY = false;
        }


        // The direction becomes SetReflection's result for the hit normal, and every bounce resets
        // burstDuration to 100 whatever was left.
        PlayerStateMaster.instance.currentState.direction = MathUtil.SetReflection(PlayerStateMaster.instance.currentState.direction, tempRay.normal);
        PlayerStateMaster.burstDuration = 100;

        // A count of 0 or more sets wallCombo, while a negative count only rises by one per
        // bounce. From -2, two bounces bring it to 0, and the third sets the flag.
        if (PlayerStateMaster.wallComboCount >= 0)
        {
            PlayerStateMaster.wallCombo = true;
        }

        else
        {
            PlayerStateMaster.wallComboCount++;
        }

        if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BOUNCE1) && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BOUNCE2) && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BOUNCE3) && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BOUNCE4))
        {
            // The int Range upper bound is exclusive, so the +1 makes BOUNCE4 selectable.
            SoundManager.instance.PlayFX(Random.Range((int)SOUNDFX.BOUNCE1, (int)SOUNDFX.BOUNCE4 + 1), .2f);
        }
    }

    //Checks Vars -- 
    private void RayLogic(RaycastHit tempRay)
    {
        //If player is not flying then he's prone to death
        if (PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.JETPACK)
        {
            //IS KILLER LAYER?
            if (tempRay.collider.gameObject.layer == LayerMask.NameToLayer("Hazzard"))
            {

                // Inside the hazard layer the tag only picks a sound. MoveKillerFloor reuses the
                // SAW sound, and an unlisted tag plays nothing but still reaches OnDeath below.
                if (tempRay.collider.gameObject.tag == "Saw")
                {
                    if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SAW))
                    {
                        SoundManager.instance.PlayFXOnce((int)SOUNDFX.SAW);
                    }
                }

                else if (tempRay.collider.gameObject.tag == "KillerFloor")
                {
                    if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BURN))
                    {
                        SoundManager.instance.PlayFXOnce((int)SOUNDFX.BURN);
                    }

                    // KillerFloor particles are skipped once the player is in DEATH, so they do not
                    // pile up every step after death.
                    if(ParticleManager.instance != null && PlayerStateMaster.instance.currentState.Name 
                    != PlayerStateMaster.DEATH) {
                        // Particles spawn at the point on the hazard's bounds closest to the
                        // player's centre, not at the ray's hit point.
                        ParticleManager.instance.CallPoolTypePartSystem(FXID.KILLERFLOOR, 
                        tempRay.collider.ClosestPointOnBounds(PlayerStateMaster.instance.transform.position));
                    }
                }

                else if (tempRay.collider.gameObject.tag == "MoveKillerFloor")
                {
                    if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SAW))
                    {
                        SoundManager.instance.PlayFXOnce((int)SOUNDFX.SAW);
                    }
                }

                else if (tempRay.collider.gameObject.tag == "Spike")
                {
                    if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SPIKE))
                    {
                        SoundManager.instance.PlayFXOnce((int)SOUNDFX.SPIKE);
                    }
                }

                else if (tempRay.collider.gameObject.tag == "TheWall")
                {
                    if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.THEWALLDRILL))
                    {
                        SoundManager.instance.PlayFXOnce((int)SOUNDFX.THEWALLDRILL);
                    }
                }

                // OnDeath is called on every step a hazard ray hits, unless the state is GOAL.
                if (PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.GOAL)
                {
                    PlayerStateMaster.instance.OnDeath();
                }


            }

            //Saves last object it has been clinging to
            PlayerStateMaster.clingCollider = tempRay.collider.gameObject;
            // This runs for every non-JETPACK hit, hazards included. clingCollider ends up as the
            // object from the last ray to hit in the step's order, and any object with a
            // Desintegrator is set to vanish just by being touched.
            d = tempRay.collider.gameObject.GetComponent<Desintegrator>();
            if (d != null)
            {
                d.vanish = true;
            }
        }
    }
    #endregion
}
