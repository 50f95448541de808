/*
 * Wall-cling state. Wake plays one of two stamp sounds at random, starts the looping slide sound
 * and poses the model against the wall. Each physics step applies horizontal input as force and
 * limits the slide. Sleep stops the loop, turns gravity back on and returns the model to the
 * offset and rotation stored in Start.
 */
using UnityEngine;

public class Wall: BaseState{
	
	private Vector3 localPos;
	private Vector3 localRot;
	
	
	
	public Wall():base(){}
	
	public override void Awake(){
		name = PlayerStateMaster.WALL;
		GetSpeedStats();
	}
	
	public override void Start(){
		GetUpgrades();
		characterAnimation = character.GetComponentInChildren<Animation>();
		localRot = new Vector3(0,90,0);
		localPos = new Vector3(0,-1,0);
	}
	
	public override void Wake(){
		PlayerStateMaster.instance.burstCount = 0;
        if (SoundManager.instance != null)
        {
            // Range with int bounds excludes the upper one, so sndRnd is 0 or 1 with even odds.
            int sndRnd = Random.Range(0, 2);
            if (sndRnd == 0)
            {
                if (!SoundManager.instance.IsFxPlaying((int)SOUNDFX.WALLSTAMP))
                {
                    SoundManager.instance.PlayFX((int)SOUNDFX.WALLSTAMP);
                }
            }
            else
            {
                if (!SoundManager.instance.IsFxPlaying((int)SOUNDFX.WALLSTAMP2))
                {
                    SoundManager.instance.PlayFX((int)SOUNDFX.WALLSTAMP2);
                }
            }

            SoundManager.instance.PlayFXLoop((int)SOUNDFX.SLIDE, .15f);
        }
		characterAnimation.Play("wallCling");
		LocateModel();
		
	}
	
	public override void FixedUpdate(){
		//Reset the direction only if the player is moving AND in the AIR
		if(!PlayerStateMaster.sleepWalking){
			if(!PlayerStateMaster.JoyOn){
				direction.x = Input.GetAxisRaw("Horizontal") * us.GetSpeed();
			}else{
				direction.x = Input.GetAxisRaw("JoyHorizontal") * us.GetSpeed();
			}
			if(!PlayerStateMaster.JoyOn){
				// Only a full downward press calls OnDown: a keyboard press gives exactly -1, but
				// a partly tilted stick does not.
				if(Input.GetAxisRaw("Vertical") == -1){
					OnDown();	
				}
			}else{
				if(Input.GetAxisRaw("JoyVertical") == -1){
					OnDown();
				}
	
			}
		}
		
		
		character.rigidbody.AddForce(direction, ss.airMode);
		
		// While moving down or holding still, gravity is off and wallGravity sets the slide: below
		// it, vy is clamped to it; otherwise it is added as a force. With wallGravity -2, vy -5
		// becomes -2 and vy -1 gets a -2 push. Rising keeps normal gravity.
		if(character.rigidbody.velocity.y <= 0){
			character.rigidbody.useGravity = false;
			if(character.rigidbody.velocity.y < ss.wallGravity){
				character.rigidbody.velocity = new Vector3(character.rigidbody.velocity.x, ss.wallGravity, 0);	
			}else{
				character.rigidbody.AddForce(0,ss.wallGravity, 0, ss.airMode);
			}
		}else{
			character.rigidbody.useGravity = true;
		}

		LocateModel();
	}
	
	public override void Sleep(){
		base.Sleep();
		character.rigidbody.useGravity = true;
		characterAnimation.Stop("wallCling");
		if(SoundManager.instance != null){
			SoundManager.instance.StopFXLoop((int)SOUNDFX.SLIDE);
		}
		PlayerStateMaster.instance.modelTransform.localPosition = localPos;
		PlayerStateMaster.instance.modelTransform.localEulerAngles = localRot;
	}
	
	///Repositions the model when the player is Wall Clinging
	private void LocateModel(){
		// Values other than 1 or -1 leave the pose untouched. The -1 pose mirrors the model with a
		// z scale of -1, and the 1 pose resets scale, undoing that mirror.
		if(PlayerStateMaster.leftRight == 1){
			PlayerStateMaster.instance.modelTransform.localScale = new Vector3(1, 1, 1);
			PlayerStateMaster.instance.modelTransform.localEulerAngles = new Vector3(270, 90, 0);
			PlayerStateMaster.instance.modelTransform.localPosition = new Vector3(.6f, -.4f, 0);
		}else if(PlayerStateMaster.leftRight == -1){
			PlayerStateMaster.instance.modelTransform.localEulerAngles = new Vector3(90, 90, 0);
			PlayerStateMaster.instance.modelTransform.localPosition = new Vector3(-.6f, -.4f, 0);
			PlayerStateMaster.instance.modelTransform.localScale = new Vector3(1, 1, -1);
		}
	}
		
	public override void Ground(){
		SwapState(PlayerStateMaster.IDLE);	
	}
	
	public override void DoJump(){
		SwapState(PlayerStateMaster.JUMP);
	}
	
	public override void Fly() {
		SwapState(PlayerStateMaster.JETPACK);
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
	
	public override void OnDeath(){
		SwapState(PlayerStateMaster.DEATH);
	}
}
