/*
 * Keeps the player out of walls by casting six horizontal rays each physics step, three left and
 * three right, from the player's center and from offset above and below it. Each hit goes to
 * WallLogic, which records the cling target and triggers destructible blocks and hazards. It then
 * either pushes the player to a fixed distance from the wall and enters the wall state or, during
 * a burst, reflects the burst direction. WallLogic sets the static Walled flag on any hit;
 * FixedUpdate reads it after all six rays to leave a wall state that lost contact, then clears it
 * for the next step. SetRaysLenght goes through the static instance stored in Start.
 */
using UnityEngine;

public class DetectWall : MonoBehaviour {

    /// <summary>
    /// Unit directions for the left and right rays, also used by Update to draw them.
    /// </summary>
    Vector3 doLeft = -Vector3.right;
    Vector3 doRight = Vector3.right;

    /// <summary>
    /// Bounds for the vertical offset of the upper and lower rays: bursting uses the minimum,
    /// otherwise the player collider's height picks a value between them.
    /// </summary>
    const float maxOffset = 0.65f;
    const float minOffset = 0.3f;


    /// <summary>
    /// Each of the six rays has its own hit field, overwritten whenever that ray is cast.
    /// </summary>
    RaycastHit infoL;
    RaycastHit infoR;
    Vector3 posL;
    Vector3 posR;
    /// <summary>
    /// Ray reach from the origin; WallLogic also uses it to set how far from the wall the player is
    /// placed.
    /// </summary>
    public float rayLen;

    /// <summary>
    /// Scratch position for the push-out; its z is always written as 0.
    /// </summary>
    Vector3 rePos;
    /// <summary>
    /// Recomputed at the start of every FixedUpdate from the same four layer names as the floor
    /// check.
    /// </summary>
    int layerMask; 

    RaycastHit uperLeft;
    RaycastHit uperRight;
    RaycastHit lowerLeft;
    RaycastHit lowerRight;
    /// <summary>
    /// Vertical distance of the upper and lower rays from the center.
    /// </summary>
    public float offset;
    /// <summary>
    /// Set in Start; SetRaysLenght throws a NullReferenceException if called before it.
    /// </summary>
    public static DetectWall instance;

    void Start(){
        instance = this;
    }

    /// <summary>
    /// Burst rays reach 0.5 with offset 0.3. Otherwise Mathf.Lerp clamps its t to 0..1, so the
    /// offset follows the player collider's height: height 1 or less gives 0.3, 1.5 gives 0.475, 2
    /// or more gives 0.65. This reads PlayerStateMaster.instance's collider, which must exist.
    /// </summary>
    public static void SetRaysLenght(bool burst){
        if(burst){ //FASTER RAYS WHILE BURSTING!
            instance.rayLen = 0.5f;
            instance.offset = minOffset;
        }
        else{
            instance.rayLen = 0.6f;
            instance.offset = Mathf.Lerp ( minOffset , maxOffset , PlayerStateMaster.instance.collider.bounds.size.y - 1);
        }
    }

    /// <summary>
    /// Casts center-left, center-right, upper-left, lower-left, upper-right and lower-right in that
    /// order; when several rays on one side hit, WallLogic runs once for each hit, repeating the
    /// push-out and hazard handling.
    /// </summary>
    void FixedUpdate()
    {
        posL = PlayerStateMaster.instance.transform.position;
        // One bit per named layer, inverted below so the rays hit everything except projectile,
        // stunt, feet and exit objects; an unknown name gives -1, and 1 << -1 sets bit 31.
        layerMask = (1 << LayerMask.NameToLayer("Projectile"))
            | (1 << LayerMask.NameToLayer("Stunt"))
            | (1 << LayerMask.NameToLayer("Feet"))
            | (1 << LayerMask.NameToLayer("Exit"));
        layerMask = ~layerMask;
        if (Physics.Raycast(posL, doLeft, out infoL, rayLen, layerMask))  //ray going left
        {
            WallLogic(true, false, infoL);
        }

        posR = PlayerStateMaster.instance.transform.position;
        
        if (Physics.Raycast(posR, doRight, out infoR, rayLen, layerMask))
        {
            WallLogic(false , true , infoR);
        }

        posL = PlayerStateMaster.instance.transform.position;
        // Upper-left origin: offset above the center, with the same length and direction as the
        // center ray.
        posL.y += offset;
        if (Physics.Raycast(posL, doLeft, out uperLeft, rayLen, layerMask))  //ray going left
        {
            WallLogic(true, false, uperLeft);
        }

        posL = PlayerStateMaster.instance.transform.position;
        posL.y -= offset;
        if (Physics.Raycast(posL, doLeft, out lowerLeft, rayLen, layerMask))  //ray going left
        {
            WallLogic(true, false, lowerLeft);
        }

        posR = PlayerStateMaster.instance.transform.position;
        posR.y += offset;
        if (Physics.Raycast(posR, doRight, out uperRight, rayLen, layerMask))
        {
            WallLogic(false, true, uperRight);
        }

        posR = PlayerStateMaster.instance.transform.position;
        posR.y -= offset;
        if (Physics.Raycast(posR, doRight, out lowerRight, rayLen, layerMask))
        {
            WallLogic(false, true, lowerRight);
        }

        // Walled works as a per-step flag that any WallLogic call this step has set. If no ray hit
        // and the state is still WALL, the state swaps straight to AIR through SwapState rather
        // than OnAir.
        if(!PlayerStateMaster.Walled && PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.WALL){
            PlayerStateMaster.instance.currentState.SwapState(PlayerStateMaster.AIR);
            
        }
        // Cleared only after the check reads it, so the next step starts from false and must find
        // a wall again to keep the wall state.
        PlayerStateMaster.Walled = false;

    }

    /// <summary>
    /// Draws the six rays in the Scene view from the player's current position, using the current
    /// offset and length rather than the stored origins.
    /// </summary>
    void Update(){
        Vector3 st1;
        Vector3 st2;
        Vector3 st3;


        Debug.DrawLine(PlayerStateMaster.instance.transform.position , PlayerStateMaster.instance.transform.position + doLeft * rayLen, Color.red);
        Debug.DrawLine(PlayerStateMaster.instance.transform.position , PlayerStateMaster.instance.transform.position + doRight * rayLen, Color.red);

        st1 = PlayerStateMaster.instance.transform.position;
        st1.y += offset;
        Debug.DrawLine(st1 , st1 + doLeft * rayLen, Color.red);
        st2 = PlayerStateMaster.instance.transform.position;
        st2.y += offset;
        Debug.DrawLine(st2, st2 + doRight * rayLen, Color.red);
        st3 = PlayerStateMaster.instance.transform.position;
        st3.y -= offset;
        Debug.DrawLine(st3, st3 + doLeft * rayLen, Color.red);
        
        Vector3 st;
        st = PlayerStateMaster.instance.transform.position;
        st.y -= offset;
        Debug.DrawLine(st , st + doRight * rayLen, Color.red);
    }

    /// <summary>
    /// Handles one hit. left is tested first, so right is ignored when left is true, and nothing
    /// happens when both are false; each call in FixedUpdate passes exactly one of them as true.
    /// </summary>
    void WallLogic(bool left, bool right, RaycastHit tempRay){

        if (left)
        {
            

            
            // In the goal state a wall is neither a hazard nor destructible, but the push-out and
            // bounce below still run.
            if (PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.GOAL)
            {
                //Storing wall, passing for floor in cling situation...
                PlayerStateMaster.clingCollider = tempRay.collider.gameObject;

                //If its A destructable block
                if (tempRay.collider.name == "DestructableFloor")
                {

                    // Requires a Desintegrator on any collider named DestructableFloor;
                    // GetComponent returns null otherwise and this line throws.
                    tempRay.collider.gameObject.GetComponent<Desintegrator>().vanish = true;
                }

                //If it's A trap...
                if (tempRay.collider.gameObject.layer == LayerMask.NameToLayer("Hazzard"))
                {

                    //Consider its deadly refrences
                    if (tempRay.collider.gameObject.tag == "Saw")
                    {
                        
                        // A Hazzard-layer wall with none of the five tags plays no sound but still
                        // kills; each sound starts only when it is not already playing.
                        if (SoundManager.instance != null &&  !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SAW))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.SAW);

                        }
                        
                    }
                    else if (tempRay.collider.gameObject.tag == "KillerFloor")
                    {
                        
                        if(SoundManager.instance != null &&  !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BURN))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.BURN);
                        }

                        // Requested on each step the ray touches the killer wall while the state
                        // is not DEATH, placed at the collider's bounds point closest to the
                        // player.
                        if(ParticleManager.instance != null 
                            && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.DEATH)
                        {
                            ParticleManager.instance.CallPoolTypePartSystem
                            (
                                FXID.KILLERFLOOR,
                                tempRay.collider.ClosestPointOnBounds(PlayerStateMaster.instance.transform.position)
                            );
                        }
                    }
                    else if (tempRay.collider.gameObject.tag == "MoveKillerFloor")
                    {
                        // Moving killer walls reuse the saw sound and spawn no particles.
                        if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SAW))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.SAW);

                        }
                    }
                    else if(tempRay.collider.gameObject.tag == "Spike")
                    {
                        if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SPIKE))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.SPIKE);

                        }
                    }
                    else if(tempRay.collider.gameObject.tag == "TheWall")
                    {
                        if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.THEWALLDRILL))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.THEWALLDRILL);

                        }
                    }

                    //Unless the player is currently invincible from a powerup..
                    if (PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.JETPACK)
                    {

                        // Only the jetpack state survives; other states, bursting included, call
                        // OnDeath on each step of contact.
                        PlayerStateMaster.instance.OnDeath();
                    }

                }
            }

            // Set even during exit, so a wall touched while exiting still keeps the wall state
            // from switching to air.
            PlayerStateMaster.Walled = true;
            // Only wall, air, offblast and run are pushed out of a left wall; burst, goal, death
            // and any other state are not moved here.
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.WALL 
                 || PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.AIR ||
                PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.OFFBLAST
                 || PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.RUN)
            {
                // Records that the touched wall is on the left.
                PlayerStateMaster.leftRight = -1;
                #region movement

                

                //if the rigidbody velocity is moving left (we are hitting a wall to the left)
                    if(PlayerStateMaster.instance.rigidbody.velocity.x < 0){

                            // Only velocity into the wall is cancelled; a player already moving
                            // right, away from it, keeps its speed. An offblast hitting the wall
                            // faster than 2 units per second to the left plays the stamp sound,
                            // with no playing check.
                            if(PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.OFFBLAST ){ //IF WE JUST BOUNCED, RESEE OAT
                                if(PlayerStateMaster.instance.rigidbody.velocity.x < -2 && SoundManager.instance != null){ //A CERTSAIND AOUNT OF V....
                                        SoundManager.instance.PlayFX((int)SOUNDFX.WALLSTAMP);
                                }
                            }
                            
                            // Horizontal and depth speed become 0, keeping only vertical speed.
                            PlayerStateMaster.instance.rigidbody.velocity = new Vector3(0 , PlayerStateMaster.instance.rigidbody.velocity.y , 0);
                    }
                
                
                        // Places the player's center the ray length minus 0.01 beyond the wall's
                        // right face: a wall at x = 0 with width 1 and rayLen 0.6 gives 0 + 0.5 +
                        // 0.6 - 0.01 = 1.09, so the center-left ray, reaching to 0.49, still meets
                        // the face at 0.5 next step and Walled stays true. This assumes the
                        // collider is centered on its transform.
                        rePos.x = tempRay.collider.gameObject.transform.position.x + (tempRay.collider.bounds.extents.x + rayLen) - 0.01f;
                        rePos.y = PlayerStateMaster.instance.rigidbody.position.y;
                        rePos.z = 0;
                        PlayerStateMaster.instance.rigidbody.position = rePos;
                        
                        
                // Running and offblast launches are pushed out of the wall but keep their state
                // instead of becoming a wall state.
                if (PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.RUN
                    && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.OFFBLAST)
                     {
                                // Air and wall states enter or stay in the wall state on each step
                                // of contact.
                                PlayerStateMaster.instance.OnWall();
                     }

              
                #endregion
            }//RUN AND JUMP

            // A burst is not pushed out; it is stuck using Vector2.right and may bounce.
            if(PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST){ // Now we're bursting and hitting a left wall
                PlayerStateMaster.instance.Stick(PlayerStateMaster.instance.transform.position, Vector2.right);

                // Reflects only while the burst direction still points into the wall.
                if(PlayerStateMaster.instance.currentState.direction.x < 0){

                    // A vertical wall's normal (1, 0, 0) has an x component, so the burst may move
                    // vertically only; a normal with x = 0 allows horizontal movement only. Unlike
                    // the floor check, these flags change only when the burst heads into the wall.
                    if(tempRay.normal.x != 0){
                        PlayerStateMaster.canY = true;
                        PlayerStateMaster.canX = false;
                    }
                    else if(tempRay.normal.y != 0){
                        PlayerStateMaster.canX = true;
                        PlayerStateMaster.canY = false;
                    }

                    // Because of the x < 0 guard above, a later step reflects again only if the
                    // stored direction still points left.
                    PlayerStateMaster.instance.currentState.direction = MathUtil.SetReflection(PlayerStateMaster.instance.currentState.direction , tempRay.normal);
                    // Each bounce restarts burstDuration at 100.
                    PlayerStateMaster.burstDuration = 100;

                    // Negative counts are raised by one per bounce until they reach 0, and from 0
                    // on each bounce sets wallCombo: starting at -1, the first bounce gives 0 and
                    // the second sets the flag.
                    if(PlayerStateMaster.wallComboCount >= 0){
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
            }//CLING
            // Burst is not in the push-out state list above, so its wall side is recorded here
            // separately.
            if(PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST){
                    PlayerStateMaster.leftRight = -1;
            }
                 
            
        }//LEFT?

        //=======================================RIGHT
        else if (right)
        {
            

            // Mirror of the left branch for a wall on the right.
            if (PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.GOAL)
            {
                //Storing past close wall, passing for floor in the cling checks
                PlayerStateMaster.clingCollider = tempRay.collider.gameObject;

                //If its A destructable block
                if (tempRay.collider.name == "DestructableFloor")
                {

                    tempRay.collider.gameObject.GetComponent<Desintegrator>().vanish = true;
                }

                //If its A trap...
                if (tempRay.collider.gameObject.layer == LayerMask.NameToLayer("Hazzard"))
                {

                    //Pass in its deadly refrences
                    if (tempRay.collider.gameObject.tag == "Saw")
                    {
                        
                        if (SoundManager.instance != null &&  !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SAW))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.SAW);

                        }
                        
                    }
                    else if (tempRay.collider.gameObject.tag == "KillerFloor")
                    {
                        
                        if(SoundManager.instance != null &&  !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BURN))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.BURN);
                        }

                        if(ParticleManager.instance != null && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.DEATH)
                        {
                            ParticleManager.instance.CallPoolTypePartSystem
                            (
                                FXID.KILLERFLOOR,
                                tempRay.collider.ClosestPointOnBounds(PlayerStateMaster.instance.transform.position)
                            );
                        }
                    }
                    else if (tempRay.collider.gameObject.tag == "MoveKillerFloor")
                    {
                        if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SAW))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.SAW);

                        }
                    }
                    else if(tempRay.collider.gameObject.tag == "Spike")
                    {
                        if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SPIKE))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.SPIKE);

                        }
                    }
                    else if(tempRay.collider.gameObject.tag == "TheWall")
                    {
                        if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.THEWALLDRILL))
                        {
                            SoundManager.instance.PlayFXOnce((int)SOUNDFX.THEWALLDRILL);

                        }
                    }

                    // Unless the player is currently invincible from a powerup
                    if (PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.JETPACK)
                    {

                        PlayerStateMaster.instance.OnDeath();
                    }



                }
            }

          
                             // Same four states as on the left; leftRight = 1 below marks a wall
                             // on the right.
                             if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.WALL   //ALLOWED MOVEMENTS
                    || PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.AIR || 
                    PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.OFFBLAST
                     || PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.RUN)
            {
                PlayerStateMaster.leftRight = 1;
                #region movement

                //if the rigidbody velocity is moving right (we are hitting a wall to the right)
                    if( PlayerStateMaster.instance.rigidbody.velocity.x > 0){
                            
                            // Only velocity heading right, into the wall, is cancelled; an
                            // offblast faster than 2 units per second plays the stamp sound.
                            if(PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.OFFBLAST ){ //IF WE JUST BOUNCED, RESEE OAT
                                
                                  if(PlayerStateMaster.instance.rigidbody.velocity.x > 2 && SoundManager.instance != null){ //A CERTSAIND AOUNT OF V....
                                         SoundManager.instance.PlayFX((int)SOUNDFX.WALLSTAMP);
                                  }
                            }
                            
                            PlayerStateMaster.instance.rigidbody.velocity = new Vector3(0 , PlayerStateMaster.instance.rigidbody.velocity.y , 0);
                    }

              
                            // Mirror of the left push-out: a wall at x = 0 with width 1 and rayLen
                            // 0.6 puts the center at 0 - (0.5 + 0.6) + 0.01 = -1.09, keeping the
                            // wall's left face at -0.5 within the center-right ray's reach to
                            // -0.49.
                            rePos.x = tempRay.collider.gameObject.transform.position.x - (tempRay.collider.bounds.extents.x + rayLen) + 0.01f;
                            rePos.y = PlayerStateMaster.instance.rigidbody.position.y;
                            rePos.z = 0;
                            PlayerStateMaster.instance.rigidbody.position = rePos;

                
                if (PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.RUN
                    && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.OFFBLAST)
                     {
                                // As on the left, run and offblast keep their state while wall and
                                // air call OnWall.
                                PlayerStateMaster.instance.OnWall();
                     }
                    
              
                #endregion
            }//RUN AND JUMP

                // Set for any right hit in any state, goal and burst included, so FixedUpdate
                // keeps the wall state.
                PlayerStateMaster.Walled = true;
            if(PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST ){
                // Stuck using -Vector2.right, the mirror of the left wall.
                PlayerStateMaster.instance.Stick(PlayerStateMaster.instance.transform.position, -Vector2.right);

                // Reflects only while the burst still points right, into the wall.
                if(PlayerStateMaster.instance.currentState.direction.x > 0){

                    if(tempRay.normal.x != 0){
                        PlayerStateMaster.canY = true;
                        PlayerStateMaster.canX = false;
                    }
                    else if(tempRay.normal.y != 0){
                        PlayerStateMaster.canX = true;
                        PlayerStateMaster.canY = false;
                    }

                    PlayerStateMaster.instance.currentState.direction = MathUtil
                    .SetReflection(PlayerStateMaster.instance.currentState.direction,
                     tempRay.normal);
                    PlayerStateMaster.burstDuration = 100;

                    // Same combo counting as on the left wall.
                    if(PlayerStateMaster.wallComboCount >= 0){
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
            }//CLING
            
            // Records the right side for a burst, which the state list above skips.
            if(PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST){
                    PlayerStateMaster.leftRight = 1;
            }
        }
        
    }//WallLogic
}
