/*
 * Outside the Tutorial1 level, Start hides the player at the initPos marker with zero scale, no
 * gravity and sleepWalking set. Each physics step grows and spins it, and Sleep restores scale,
 * rotation, gravity and input.
 */
using UnityEngine;

/// <summary>
/// Level-start warp-in: scales the player up from zero while spinning, then drops into AIR.
/// </summary>
public class Warp : BaseState{
	
	
	private float time;
	private Vector3 warpPos;
	
	public Warp():base(){}
	
	public override void Awake(){
		name = PlayerStateMaster.WARP;
	}
	
	public override void Start(){
		if(Application.loadedLevelName != "Tutorial1"){
			PlayerStateMaster.sleepWalking = true;
			warpPos = GameObject.FindGameObjectWithTag("initPos").transform.position;
	        if (ParticleManager.instance != null)
	        {
	            ParticleManager.instance.GetFX(FXID.WARP, warpPos, Quaternion.identity);
	        }
			
			character.rigidbody.velocity = Vector3.zero;
			character.rigidbody.useGravity = false;
			PlayerStateMaster.instance.transform.localScale = Vector3.zero;
			character.transform.position = new Vector3(warpPos.x, warpPos.y, 0);
			character.transform.localEulerAngles = new Vector3(0,90,0);
			characterAnimation = character.GetComponentInChildren<Animation>();
			characterAnimation.Play("jump");
		}
	}
	
	public override void Wake(){
	}
	
	public override void Sleep(){
		base.Sleep();
	
		PlayerStateMaster.instance.transform.localScale = new Vector3(1,1,1);
		PlayerStateMaster.instance.transform.rotation = Quaternion.identity;
		PlayerStateMaster.sleepWalking = false;
		character.rigidbody.useGravity = true;
	}
	
	public override void FixedUpdate(){
		// Inside FixedUpdate, deltaTime is the fixed step. With a 0.02 s step and warpSpeed 1,
		// time passes 1 after about 50 steps, and Lerp holds full scale from 1 on.
		time += Time.deltaTime * PlayerStateMaster.instance.warpSpeed;
		PlayerStateMaster.instance.transform.localScale = Vector3.Lerp(Vector3.zero, new Vector3(1,1,1), time);
		// Rotate takes degrees, so this turns about 3.5 degrees around x each step.
		PlayerStateMaster.instance.transform.Rotate(200 * Mathf.Deg2Rad, 0, 0);
		
		if(time > 1){
			SwapState(PlayerStateMaster.AIR);
		}
	}
	
}
