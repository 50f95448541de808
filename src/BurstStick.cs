/*
 * Holds the player still on a surface. With keys, Wake turns gravity off and zeroes velocity; with
 * the joystick, it calls JoyInput.JoyBurst. A countdown from maxStick then hands off to Wall. A
 * full down input calls OnDown, and with keys it also drops to Air, while DoJump goes to Jump.
 */
using UnityEngine;

public class BurstStick : BaseState
{

	public float maxStick;
	float stickTimer;
	public BurstStick ()
	{
	}
	
	public override void  Awake ()
	{
		GetSpeedStats ();
	}
	
	public override void  Start ()
	{
		GetUpgrades ();
	}

	public override void Wake ()
	{
		// The countdown restarts on every entry, so each stick lasts maxStick seconds.
		stickTimer = maxStick;

		if (!PlayerStateMaster.JoyOn) {
		
			character.rigidbody.useGravity = false;
			character.rigidbody.velocity = Vector3.zero;
			direction = Vector3.zero;
		} else {
			character.GetComponent<JoyInput> ().JoyBurst ();
	
		} 

		
	}
			
	public override void  Sleep ()
	{
		base.Sleep ();
		character.rigidbody.useGravity = true;
		

	}
	
	public override void FixedUpdate ()
	{
		// Stuck for maxStick seconds from Wake, then the wall slide takes over.
		stickTimer -= Time.deltaTime;
		if (stickTimer <= 0)
			SwapState (PlayerStateMaster.WALL);
	}
	
	public override void Update ()
	{

		if (!PlayerStateMaster.JoyOn) {
			if (Input.GetAxisRaw ("Vertical") == -1) {
				OnDown ();
				SwapState (PlayerStateMaster.AIR);
			} 

		} else {

			// Unlike the keyboard path, joystick down only calls OnDown and does not leave this
			// state here.
			if (Input.GetAxisRaw ("JoyVertical") == -1) {
				OnDown ();
			} 
		
		}
	}
	
	public override void DoJump ()
	{
		SwapState (PlayerStateMaster.JUMP);
	}
	
	public override void Fly ()
	{
		SwapState (PlayerStateMaster.JETPACK);
	}
	
	public override void Unavailable ()
	{
		SwapState (PlayerStateMaster.INACTIVE);
	}
	
	public override void Stuned ()
	{
		SwapState (PlayerStateMaster.STUN);
	}
}
