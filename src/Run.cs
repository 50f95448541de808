/*
 * Ground-run state of the player state machine. Awake names the state, Start sets up the looping
 * run animation, and Wake clears the burst count and direction and sets the model's yaw to 90.
 * Each physics step reads keyboard input, or hands the step to JoyInput.JoyRun when JoyOn is set.
 * It pushes the rigidbody toward the upgraded run speed and drops to IDLE with no horizontal
 * input. The other overrides map events to fixed target states.
 */
using UnityEngine;

public class Run: BaseState{
	

	public Run():base(){}
	
	public override void Awake(){
		name = PlayerStateMaster.RUN;
		GetSpeedStats();
	}
	
	public override void Start(){
		GetUpgrades();
		//Assign Animations
		characterAnimation = character.GetComponentInChildren<Animation>();
		
		//Declare animation wrapmode
		characterAnimation["run"].wrapMode = WrapMode.Loop;
		
		characterAnimation["run"].speed = 1;
	}
	
	public override void Wake(){
		PlayerStateMaster.instance.burstCount = 0;
		direction = Vector3.zero;
		characterAnimation.Play("run");
		PlayerStateMaster.instance.modelTransform.localEulerAngles = new Vector3 (0, 90, 0);
		// Only the y scale is reset; x is kept and z is forced to 1, which undoes the z mirroring
		// that Wall applies.
		if(PlayerStateMaster.instance.modelTransform.localScale.y != 1){
			PlayerStateMaster.instance.modelTransform.localScale = new Vector3 (PlayerStateMaster.instance.modelTransform.localScale.x, 1, 1);
		}
	}
	
	public override void FixedUpdate()
    {
		if(!PlayerStateMaster.JoyOn){
        	KeyMove();
		}
		else{
			character.GetComponent<JoyInput>().JoyRun();
		}
    }


	public override void Sleep(){
		base.Sleep();
		// Assigning constraints replaces every flag, so while running only rotation stays frozen,
		// whatever position constraints were set before.
		character.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		characterAnimation.Stop("run");
		
		
	}
	
	public override void DoJump(){
		SwapState(PlayerStateMaster.JUMP);	
	}
	
	/// <summary>
	///change the direction the player is looking when moving 
	/// </summary>
	private void RotateModel(){
		if(character.transform.localEulerAngles.y == 0){
			PlayerStateMaster.instance.modelTransform.localEulerAngles = new Vector3 (0, 90, 0);
		}else{
			PlayerStateMaster.instance.modelTransform.localEulerAngles = new Vector3 (0, -90, 0);
		}
	}
	
	private void KeyMove(){
        if (Input.GetAxisRaw("Horizontal") > 0)
        {
            // Pressing against the current motion snaps x velocity to the raw axis value. Holding
            // right (axis 1) while moving at vx -6 sets vx to 1 at once.
            if (character.rigidbody.velocity.x < Input.GetAxisRaw("Horizontal"))
            {
                if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SKID))
                {
                    // The skid sound only starts when x velocity is at or below minus a third
                    // of the speed, i.e. when reversing out of fast leftward motion.
                    if (character.rigidbody.velocity.x <= -(us.GetSpeed() / 3))
                    {
                        SoundManager.instance.PlayFX((int)SOUNDFX.SKID, .4f);
                    }
                }
                character.rigidbody.velocity = new Vector3(Input.GetAxisRaw("Horizontal"), character.rigidbody.velocity.y, 0);
            }
            
        }
        else if (Input.GetAxisRaw("Horizontal") < 0)
        {
            if (character.rigidbody.velocity.x > Input.GetAxisRaw("Horizontal"))
            {
                if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.SKID))
                {
                    if (character.rigidbody.velocity.x >= us.GetSpeed() / 3)
                    {
                        SoundManager.instance.PlayFX((int)SOUNDFX.SKID, .4f);
                    }
                }
                character.rigidbody.velocity = new Vector3(Input.GetAxisRaw("Horizontal"), character.rigidbody.velocity.y, 0);
            }
        }
        // Under the speed limit, the force pushes along the input; at or over it, the force is
        // negated. With speed 9, vx 10 and right held, no snap happens, direction.x is 9 and the
        // step applies -9, braking toward the limit. The y part works against the current vertical
        // velocity.
        if (character.rigidbody.velocity.x < us.GetSpeed() && character.rigidbody.velocity.x > -us.GetSpeed())
        {
            direction.x = Input.GetAxisRaw("Horizontal") * us.GetSpeed();
            character.rigidbody.AddForce(direction.x, -character.rigidbody.velocity.y, 0, ss.runMode);
        }
        else
        {
            direction.x = Input.GetAxisRaw("Horizontal") * us.GetSpeed();
            character.rigidbody.AddForce(-direction.x, -character.rigidbody.velocity.y, 0, ss.runMode);
        }
        
        // With no horizontal input the run state always ends and hands over to IDLE.
        if (!(Input.GetAxisRaw("Horizontal") > 0)){
            if (!(Input.GetAxisRaw("Horizontal") < 0)) {
                SwapState(PlayerStateMaster.IDLE);
            }
        }
    }

    public override void Fly() {
        SwapState(PlayerStateMaster.JETPACK);
    }

    public override void Fall(){
		
		SwapState(PlayerStateMaster.AIR);
		
	}
	
	public override void Thrust(){
		SwapState(PlayerStateMaster.BURST);		
	}
	
	public override void Unavailable(){
		SwapState(PlayerStateMaster.INACTIVE);
	}
	
	public override void Stuned(){
		SwapState(PlayerStateMaster.STUN);
	}

    public override void OnDeath()
    {
        SwapState(PlayerStateMaster.DEATH);
    }
}
