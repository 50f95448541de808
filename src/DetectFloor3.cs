/*
 * Keeps the player on floors and reacts to ceilings with two vertical raycasts each physics step:
 * one down from below the player's center and one up from above it. A floor hit outside the goal
 * state records the platform for clinging, triggers destructible blocks, plays hazard sounds and
 * effects and kills the player. In most states it then snaps the rigidbody onto the surface and
 * freezes its Y position; a burst instead has its direction reflected off the surface. A miss
 * clears the grounded flag, unfreezes Y and moves most states to air, while the ceiling ray
 * repeats the hazard and burst logic without snapping. SetRaysLenght works through the static
 * instance, so it can only run after Start has stored it.
 */
using UnityEngine;

public class DetectFloor3 : MonoBehaviour {
    /// <summary>
    /// Hit results are reused fields overwritten by each raycast; floor is read later in the same
    /// step for snapping, so its values mean something only when the floor ray hit.
    /// </summary>
    RaycastHit floor;
    RaycastHit ceil;

    /// <summary>
    /// Ray origins are kept as fields so Update can draw the lines from the origins used by the
    /// last physics step.
    /// </summary>
    Vector3 pos;
    Vector3 ceilPos;
    /// <summary>
    /// Length of the downward ray and also part of the snap height; the serialized value applies
    /// until SetRaysLenght overwrites it.
    /// </summary>
    public float rayLenght;
    public float rayLenghtCeil;
    /// <summary>
    /// Vertical distance between the player's center and each ray origin: the floor ray starts this
    /// far below the center, the ceiling ray this far above.
    /// </summary>
    public float offset; 

    /// <summary>
    /// Scratch position for floor snapping; its z is always written as 0.
    /// </summary>
    Vector3 rePos;
    int layerMask;
    /// <summary>
    /// Set in Start; the static SetRaysLenght dereferences it, so calling that before Start throws
    /// a NullReferenceException.
    /// </summary>
    public static DetectFloor3 instance;

    void Start(){
        instance = this;
        // Builds a bitmask with one bit per named layer; NameToLayer returns -1 for an unknown
        // name, and because C# masks shift counts to five bits, 1 << -1 sets bit 31.
        layerMask = (1<<LayerMask.NameToLayer("Projectile"))
            | (1<<LayerMask.NameToLayer("Stunt"))
            | (1<<LayerMask.NameToLayer("Feet"))
            | (1 << LayerMask.NameToLayer("Exit"));
        // Inverting makes both raycasts hit every layer except those four, so projectile, stunt,
        // feet and exit objects never count as floor or ceiling.
        layerMask = ~layerMask;
    }

    /// <summary>
    /// With burst the floor ray runs from the center to 0.5 below it and the ceiling ray to 0.5
    /// above; otherwise both start 0.5 away from the center, so the floor ray reaches 0.5 + 0.6 =
    /// 1.1 below and the ceiling ray 0.5 + 0.52 = 1.02 above.
    /// </summary>
    public static void SetRaysLenght(bool burst){
        if(burst){ //FASTER RAYS WHILE BURSTING !
            instance.rayLenght = 0.5f;
            instance.rayLenghtCeil = 0.5f;
            instance.offset = 0f;
        }
        else{
            instance.rayLenght = 0.6f;
            instance.rayLenghtCeil = 0.52f;
            instance.offset = 0.5f;
        }
    }

    /// <summary>
    /// The floor ray is handled before the ceiling ray on each step, so when both hit, the
    /// ceiling's clingCollider overwrites the floor's. PlayerStateMaster.instance and its current
    /// state are read throughout, so both must exist before the first physics step.
    /// </summary>
    void FixedUpdate(){
        pos = PlayerStateMaster.instance.transform.position;
        // pos is a copy of the position, so lowering its y moves only the ray origin, not the
        // player.
        pos.y -= offset;
        if (Physics.Raycast(pos, Vector3.down, out floor, rayLenght, layerMask)){
            // In the goal state the floor is not treated as a hazard or destructible and plays no
            // landing sound, but the snapping below still applies.
            if (PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.GOAL){
                //Storing close platform, passing in for wall/ceil checks to allow for clinging
                PlayerStateMaster.clingCollider = floor.collider.gameObject;

                //If its A destructable block
                if (floor.collider.name == "DestructableFloor"){

                    // Relies on any collider named DestructableFloor carrying a Desintegrator;
                    // GetComponent returns null otherwise and this assignment throws.
                    floor.collider.gameObject.GetComponent<Desintegrator>().vanish = true;                   
                }

                //If it is a trap..

                if (floor.collider.gameObject.layer == LayerMask.NameToLayer("Hazzard")){
                    
                    //Play its deadly refrences least the following below
                    if (floor.collider.gameObject.tag == "Saw")
                    {
                        
                        // A Hazzard-layer object with none of the five tags plays no sound but
                        // still kills the player below; the IsFxPlaying check keeps the repeated
                        // physics steps from restarting a sound that is already playing.
                        if (SoundManager.instance != null &&  !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SAW))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.SAW);
                        }
                        
                    }
                    else if (floor.collider.gameObject.tag == "KillerFloor")
                    {
                        
                        if( SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BURN))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.BURN);
                        }

                        // No playing check limits this, so an effect is requested from the pool on
                        // every physics step the ray touches the killer floor while the state is
                        // not DEATH, placed at the collider's bounds point closest to the player.
                        if(ParticleManager.instance != null  && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.DEATH)
                        {
                            ParticleManager.instance.CallPoolTypePartSystem
                            (
                                FXID.KILLERFLOOR,
                                floor.collider.ClosestPointOnBounds(PlayerStateMaster.instance.transform.position)
                            );
                        }
                    }
                    else if (floor.collider.gameObject.tag == "MoveKillerFloor")
                    {
                        // A moving killer floor reuses the saw sound and, unlike the static killer
                        // floor, spawns no particles.
                        if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SAW))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.SAW);

                        }
                    }
                    else if(floor.collider.gameObject.tag == "Spike")
                    {
                        if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SPIKE))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.SPIKE);

                        }
                    }
                    else if(floor.collider.gameObject.tag == "TheWall")
                    {
                        if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.THEWALLDRILL))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.THEWALLDRILL);

                        }
                    }
                    
                    //Unless the player is currently invincible thanks to a powerup
                    if (PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.JETPACK){

                        // Runs on every physics step the ray touches a hazard, so OnDeath may be
                        // called several times before the state changes to DEATH.
                        PlayerStateMaster.instance.OnDeath();
                    }
                    

                }
                // The landing sound is restarted only after the previous one finishes.
                if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.AIR)
                {
                    if( SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.FLOORIMPACT)){
                        SoundManager.instance.PlayFX((int)SOUNDFX.FLOORIMPACT, 0.35f);
                    }
                }
            }
            
            // Floor snapping is skipped while bursting, launched by an offblast pad, flying the
            // jetpack, clinging or dying, so those states keep their own vertical motion.
            if (PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.BURST &&
                    
                    PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.OFFBLAST &&
                    PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.CLING &&
                    PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.JETPACK &&
                    PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.DEATH

                )
            {
                // Keeps the horizontal speed and drops vertical and depth speed before the
                // position is overwritten.
                PlayerStateMaster.instance.rigidbody.velocity = new Vector3(PlayerStateMaster.instance.rigidbody.velocity.x, 0, 0);
                rePos.x = PlayerStateMaster.instance.rigidbody.position.x;
                // Snap height is the floor transform's y plus its half-height, the ray length and
                // 0.43: a floor at y = 0 with height 1 and ray length 0.6 puts the player at 0 +
                // 0.5 + 0.6 + 0.43 = 1.53. This follows the collider's top only when the collider
                // is centered on its transform.
                rePos.y = floor.collider.gameObject.transform.position.y + (floor.collider.bounds.extents.y + rayLenght) + 0.43f;
                rePos.z = 0;
                // Writing rigidbody.position moves the body directly; with Y frozen just after,
                // gravity cannot pull it back into the floor between steps.
                PlayerStateMaster.instance.rigidbody.position = rePos;
                //https:.com/questions/26149011/stop-ridigbody-jitter-while-raycasting-for-ground-detection
                PlayerStateMaster.instance.rigidbody.constraints = RigidbodyConstraints.FreezeRotation |
                            RigidbodyConstraints.FreezePositionY;

                // Floored and the Y freeze remain until a step where the floor ray misses; the
                // else branch then clears both.
                PlayerStateMaster.Floored = true;
                // Called on every step the ray hits while in a snapping state, not only on the
                // first contact.
                PlayerStateMaster.instance.OnFloor();
            }
                    
            #region CLING
            // A burst is never snapped; it is stuck against the floor using Vector2.up and may
            // bounce.
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST){
                PlayerStateMaster.instance.Stick(PlayerStateMaster.instance.transform.position, Vector2.up);

                // A normal with any x component, as on a slope, allows vertical movement; a flat
                // floor's normal (0, 1, 0) falls to the second case and allows horizontal movement
                // only. These flags are set on each burst step touching the floor, whatever the
                // burst direction.
                if (floor.normal.x != 0)
                {
                    PlayerStateMaster.canY = true;
                    PlayerStateMaster.canX = false;
                }
                else if (floor.normal.y != 0)
                {
                    PlayerStateMaster.canX = true;
                    PlayerStateMaster.canY = false;
                }

                // Only a burst still heading down is reflected, so one already heading up while
                // the ray still reaches the floor keeps its direction.
                if (PlayerStateMaster.instance.currentState.direction.y < 0)
                {
                    PlayerStateMaster.instance.currentState.direction = MathUtil.SetReflection(PlayerStateMaster.instance.currentState.direction, floor.normal);
                    // Each bounce sets burstDuration back to 100.
                    PlayerStateMaster.burstDuration = 100;

                    // Negative counts climb by one per bounce before the combo starts: from -2 the
                    // first bounce gives -1, the second gives 0, and the third sets wallCombo.
                    if (PlayerStateMaster.wallComboCount >= 0){
                        PlayerStateMaster.wallCombo = true;
                    }
                    else{
                        PlayerStateMaster.wallComboCount++;
                    }

                    if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BOUNCE1)
                        && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BOUNCE2) && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BOUNCE3)
                        && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BOUNCE4))
                    {
                        // Random.Range with ints excludes the upper bound, so this picks a sound
                        // from BOUNCE1 to BOUNCE4; it is skipped while any bounce sound is still playing.
                        SoundManager.instance.PlayFX(Random.Range((int)SOUNDFX.BOUNCE1, (int)SOUNDFX.BOUNCE4 + 1), 0.2f);

                    }
                }
            }
            #endregion
            
        }
        else{
            // A miss clears the grounded flag and returns the constraints to rotation only,
            // releasing the Y freeze set while snapped so the body can fall again.
            PlayerStateMaster.Floored = false;
            PlayerStateMaster.instance.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
            // Wall, burst and dying keep their own state when the floor disappears; every other
            // state switches to the air state.
            if (PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.WALL &&
                PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.BURST &&
                PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.DEATH){
                // Called on each step without a floor hit while in one of the other states.
                PlayerStateMaster.instance.OnAir();
            }
        }
        // The ceiling ray is cast whether or not the floor ray hit.
        ceilPos = PlayerStateMaster.instance.transform.position;
        ceilPos.y += offset;
        if (Physics.Raycast(ceilPos, Vector3.up, out ceil, rayLenghtCeil, layerMask)){
            #region CLING
            // Unlike the floor, the burst bounce here runs before the goal check and hazard
            // handling, and it leaves canX and canY unchanged.
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST){
                PlayerStateMaster.instance.Stick(PlayerStateMaster.instance.transform.position, -Vector2.up);

                // Reflects only while the burst still heads up into the ceiling.
                if (PlayerStateMaster.instance.currentState.direction.y > 0)
                {
                    PlayerStateMaster.instance.currentState.direction = MathUtil.SetReflection(PlayerStateMaster.instance.currentState.direction, ceil.normal);
                    PlayerStateMaster.burstDuration = 100;

                    if (PlayerStateMaster.wallComboCount >= 0){
                        PlayerStateMaster.wallCombo = true;
                    }
                    else{
                        PlayerStateMaster.wallComboCount++;
                    }

                    if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BOUNCE1)
                        && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BOUNCE2) && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BOUNCE3)
                        && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BOUNCE4))
                    {
                        SoundManager.instance.PlayFX(Random.Range((int)SOUNDFX.BOUNCE1, (int)SOUNDFX.BOUNCE4 + 1), 0.2f);

                    }
                }
            }
            #endregion

            // The ceiling gets no snapping and no landing sound; it only records the cling target,
            // triggers destructible blocks and handles hazards.
            if (PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.GOAL){
                //Storing close platform, passing in for wall/ceil checks to allow for clinging
                PlayerStateMaster.clingCollider = ceil.collider.gameObject;

                //If its A destructable block
                if (ceil.collider.name == "DestructableFloor"){

                    ceil.collider.gameObject.GetComponent<Desintegrator>().vanish = true;
                }

                //If it is a trap..

                if( ceil.collider.gameObject.layer == LayerMask.NameToLayer("Hazzard")){
                    
                    //Play the deadly refrences
                    if (ceil.collider.gameObject.tag == "Saw")
                    {
                        
                        if (SoundManager.instance != null  && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SAW))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.SAW);

                        }
                        
                    }
                    else if (ceil.collider.gameObject.tag == "KillerFloor")
                    {
                        if (SoundManager.instance != null &&  !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BURN))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.BURN);

                        }

                        // Same per-step particle request as on the floor, placed at the ceiling
                        // collider's closest bounds point.
                        if(ParticleManager.instance != null && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.DEATH)
                        {
                            ParticleManager.instance.CallPoolTypePartSystem
                            (
                                FXID.KILLERFLOOR,
                                ceil.collider.ClosestPointOnBounds(PlayerStateMaster.instance.transform.position)
                            );
                        }
                    }
                    else if (ceil.collider.gameObject.tag == "MoveKillerFloor")
                    {
                        if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SAW))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.SAW);
                            
                        }
                    }
                    else if(ceil.collider.gameObject.tag == "Spike")
                    {
                        
                        if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SPIKE))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.SPIKE);
                        }
                    }
                    else if(ceil.collider.gameObject.tag == "TheWall")
                    {
                        
                        if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.THEWALLDRILL))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.THEWALLDRILL);
                        }
                    }

                    //Unless the player is currently invincible from a power up
                    if (PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.JETPACK){

                        // As on the floor, any non-jetpack state calls OnDeath here, bursting and
                        // DEATH included.
                        PlayerStateMaster.instance.OnDeath();
                    }

                }

                    
            
            }
        }

        
    }//FixedUpdate

    /// <summary>
    /// Draws the rays in the Scene view, each from its own ray's origin.
    /// </summary>
    void Update(){

        // Debug.DrawLine shows a line in the Scene view for one frame, so drawing on every Update
        // keeps the rays visible.
        Vector3 tempDl;
        Vector3 tempDlc;
        tempDl = pos;
        tempDlc = ceilPos;
        // The ray end is the origin moved by the length: a floor origin at y = 1.0 with length 0.6
        // ends at 0.4.
        tempDl.y -= rayLenght;
        Debug.DrawLine(pos, tempDl, Color.red);
        tempDlc.y += rayLenghtCeil;
        Debug.DrawLine(ceilPos, tempDlc, Color.red);
    }
}
