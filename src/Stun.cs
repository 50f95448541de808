using UnityEngine;

/// <summary>
/// Short stun: the player ignores input for maxStun seconds, then moves to IDLE. Only death can
/// interrupt it.
/// </summary>
public class Stun: BaseState{
	
	private float stopedTimer = 0.0f;
	private float maxStun = 0.8f;
	
	public Stun():base(){}
	
	public override void Awake(){
		name = PlayerStateMaster.STUN;
		
	}
	
	public override void Wake(){
		PlayerStateMaster.instance.burstCount = 0;
		// The countdown restarts on every entry, so a repeated stun gets the full 0.8 s again.
		stopedTimer = maxStun;
		character.rigidbody.useGravity = true;
	}
	
	public override void Update(){
		
		stopedTimer -= Time.deltaTime;
		
		if(stopedTimer <= 0){
			SwapState(PlayerStateMaster.IDLE);
		}
		
	}
	
	public override void OnDeath(){
		SwapState(PlayerStateMaster.DEATH);	
	}
}
