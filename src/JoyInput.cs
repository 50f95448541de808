/*
 * Turns joystick axes and buttons into player actions by reading and writing the static flags and
 * the current state on PlayerStateMaster. Each physics step JoyHandleInput turns the model, calls
 * Move, DoJump and Thrust on the current state, and handles burst charging, cancelling and
 * steering. Update clears jumpUp once jump is released, so each press gives one jump. JoyRun,
 * JoyAir and JoyBurst hold per-state movement and read the stats fetched in Start, and JoyPause
 * toggles pausing.
 */
using UnityEngine;

public class JoyInput : MonoBehaviour
{
	/// <summary>
	/// Fetched from the player in Start. JoyRun, JoyAir and JoyBurst read them, so those must not
	/// run earlier.
	/// </summary>
	private SpeedStats ss;
	private UpgradeStats us;
	/// <summary>
	/// Latch so that JoyPause acts once per press. It clears when the pause button is released.
	/// </summary>
	private bool pauseState; 
	private int xRunDir;
	public void Awake()
	{
		pauseState = false;
	}

	// Use this for initialization
	public void Start () 
	{

		us = PlayerStateMaster.instance.GetComponent<UpgradeStats>();
		ss = PlayerStateMaster.instance.GetComponent<SpeedStats>();
		pauseState = false;
	}
	
	public void FixedUpdate () 
	{
		JoyHandleInput();
	}

	public void Update()
	{
		if(PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.DEATH && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.GOAL && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.INACTIVE && !PlayerStateMaster.sleepWalking)
		{
			if(Input.GetButton("JoyJump") == false)
			{
				PlayerStateMaster.jumpUp = false;
			}
		}
	}

	//framerate independent stuff for the movement and things
	public void JoyHandleInput()
	{
		
		if(PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.DEATH && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.GOAL && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.INACTIVE && !PlayerStateMaster.sleepWalking)
		{

			if(Input.GetAxisRaw("JoyHorizontal") != 0)
			{
				if(Input.GetAxisRaw("JoyHorizontal") > 0)
				{
					// Facing is not flipped in the air, while bursting or on a wall, so the model
					// keeps its direction there.
					if(PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.AIR
					   && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.BURST
					   && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.WALL)
					{
						PlayerStateMaster.instance.modelTransform.localScale = new Vector3(1,1,1);
					}
				}
				else
				{

					if(PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.AIR
					   && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.BURST
					   && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.WALL)
					{
						PlayerStateMaster.instance.modelTransform.localScale = new Vector3(1,1,-1);
					}

				}
				PlayerStateMaster.instance.currentState.Move();
			}
			if(Input.GetButton("JoyJump") && PlayerStateMaster.jumpUp == false)
			{
				PlayerStateMaster.instance.currentState.DoJump();
				PlayerStateMaster.jumpUp = true;
			}
			// Holding burst outside BURST keeps chargeBurst set. The else branch runs on the first
			// step after release, or after BURST is entered, while chargeBurst is still true.
			if(Input.GetButton("JoyBurst") && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.BURST)
			{
				PlayerStateMaster.chargeBurst = true;
				
			}else if(PlayerStateMaster.chargeBurst)
			{
				PlayerStateMaster.chargeBurst = false;
				// A burst starts only if some axis is nonzero at release. With no direction, the
				// charge just ends and sets cancelInAir if released in the air.
				if(Input.GetAxis("AnaX") != 0 || Input.GetAxis("AnaY") != 0 || Input.GetAxis("JoyHorizontal") != 0 || Input.GetAxis("JoyVertical") != 0)
				{
					PlayerStateMaster.burstLvCounter = 0;
					PlayerStateMaster.burstLv = 0;
					PlayerStateMaster.canFloat = PlayerStateMaster.instance.maxFloat;
					// cancelBurst was set by the cancel check at the end of this method on an
					// earlier step. In that case the capsule and rays are left alone, and gravity
					// is turned back on for this object's own rigidbody.
					if(!PlayerStateMaster.cancelBurst)
					{
						PlayerStateMaster.capsule.height = 1f;
						BurstRays.SetRaysLenght(true);
						DetectWall.SetRaysLenght(true);
						DetectFloor3.SetRaysLenght(true);
					}else{
						rigidbody.useGravity = true;
					}
					//to start the burst, on top of here
					PlayerStateMaster.instance.currentState.Thrust();
				}else if(PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.AIR)
				{
					PlayerStateMaster.cancelInAir = true;
				}
				// Cleared on every release, so a cancel applies to one charge only.
				PlayerStateMaster.cancelBurst = false;
			}
			if(PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST)
			{
				// Aim is nudged .01 per physics step and stops growing once an axis reaches magnitude
				// 1, possibly slightly past it; a nudge back toward 0 always goes.
				if(Input.GetAxis("JoyHorizontal") != 0 && (Mathf.Abs(PlayerStateMaster.instance.currentState.direction.x) < 1 || PlayerStateMaster.instance.currentState.direction.x*Input.GetAxisRaw("JoyHorizontal") < 0))
				{
					PlayerStateMaster.instance.currentState.direction.x+=Input.GetAxisRaw("JoyHorizontal")*.01f;
				}
				if(Input.GetAxis("JoyVertical") != 0 && (Mathf.Abs(PlayerStateMaster.instance.currentState.direction.y) < 1 || PlayerStateMaster.instance.currentState.direction.y*Input.GetAxisRaw("JoyVertical") < 0))
				{
					PlayerStateMaster.instance.currentState.direction.y+=Input.GetAxisRaw("JoyVertical")*.01f;
				}
				
				if(Input.GetButton("JoyCancelBurst") && !PlayerStateMaster.sleepWalking)
				{
					PlayerStateMaster.instance.currentState.SwapState(PlayerStateMaster.AIR);
				}
				if(Input.GetButton("JoyBurst"))
				{
					PlayerStateMaster.instance.currentState.OnCling();
				}
			}
			// Cancel pressed while charging marks the charge as cancelled, which the release
			// branch above reads.
			if(Input.GetButton("JoyCancelBurst") && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.BURST && PlayerStateMaster.chargeBurst)
			{
				PlayerStateMaster.cancelBurst = true;
				if(PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.AIR)
				{
					PlayerStateMaster.cancelInAir = true;
				}
			}
			
		}
	}

	public void JoyRun()
	{
		if(PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.DEATH && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.GOAL && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.INACTIVE && !PlayerStateMaster.sleepWalking)
		{

			if(Input.GetAxisRaw("JoyHorizontal") > 0)
			{
				
				// Pushing against x velocity: with GetSpeed 9 and x velocity -4 while pushing
				// right, -4 <= -3, so the skid plays unless it is already playing, and velocity x
				// becomes the raw axis value 1 with z 0.
				if(PlayerStateMaster.instance.rigidbody.velocity.x < 0f)
				{
					if(SoundManager.instance != null)
					{
						if(!SoundManager.instance.IsFxPlaying((int)SOUNDFX.SKID))
						{
							if(PlayerStateMaster.instance.rigidbody.velocity.x <= -(us.GetSpeed()/3))
							{
								SoundManager.instance.PlayFX((int)SOUNDFX.SKID,.4f);
							}
						}
					}
					PlayerStateMaster.instance.rigidbody.velocity = new Vector3(Input.GetAxisRaw("JoyHorizontal"),PlayerStateMaster.instance.rigidbody.velocity.y);
				}
			}
			else if(Input.GetAxisRaw("JoyHorizontal") < 0)
			{
				
				if(PlayerStateMaster.instance.rigidbody.velocity.x > 0f)
				{
					if(SoundManager.instance != null)
					{
						if(!SoundManager.instance.IsFxPlaying((int)SOUNDFX.SKID))
						{
							if(PlayerStateMaster.instance.rigidbody.velocity.x >= (us.GetSpeed()/3))
							{
								SoundManager.instance.PlayFX((int)SOUNDFX.SKID,.4f);
							}
						}
					}
					PlayerStateMaster.instance.rigidbody.velocity = new Vector3(Input.GetAxisRaw("JoyHorizontal"),PlayerStateMaster.instance.rigidbody.velocity.y);
				}
			}

			// Inside the speed band, a force along the input is added, with y equal to minus the
			// vertical velocity. At or past either limit, x velocity is set to axis times top
			// speed instead.
			if(PlayerStateMaster.instance.rigidbody.velocity.x < us.GetSpeed())
			{
				if(PlayerStateMaster.instance.rigidbody.velocity.x > -us.GetSpeed())
				{
					PlayerStateMaster.instance.currentState.direction.x = Input.GetAxisRaw("JoyHorizontal")*us.GetSpeed();
					PlayerStateMaster.instance.rigidbody.AddForce(PlayerStateMaster.instance.currentState.direction.x,-PlayerStateMaster.instance.rigidbody.velocity.y,0f,ss.runMode);
				}else{
					PlayerStateMaster.instance.currentState.direction.x = Input.GetAxisRaw("JoyHorizontal")*us.GetSpeed();
					PlayerStateMaster.instance.rigidbody.velocity = new Vector3(Input.GetAxisRaw("JoyHorizontal")*us.GetSpeed(),PlayerStateMaster.instance.rigidbody.velocity.y,0f);
				}
			}else{
				PlayerStateMaster.instance.currentState.direction.x = Input.GetAxisRaw("JoyHorizontal")*us.GetSpeed();
				PlayerStateMaster.instance.rigidbody.velocity = new Vector3(Input.GetAxisRaw("JoyHorizontal")*us.GetSpeed(),PlayerStateMaster.instance.rigidbody.velocity.y,0f);
			}
			if(Input.GetAxisRaw("JoyHorizontal") == 0)
			{
				
				PlayerStateMaster.instance.currentState.SwapState(PlayerStateMaster.IDLE);
			}
		}
	}

	public void JoyAir()
	{
		if(PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.DEATH && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.GOAL && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.INACTIVE && !PlayerStateMaster.sleepWalking)
		{
			// The whole direction vector is applied as force, y included, only while the x speed
			// is under the ground top speed.
			if(Mathf.Abs(PlayerStateMaster.instance.rigidbody.velocity.x) < us.GetSpeed())
			{
				PlayerStateMaster.instance.currentState.direction.x = Input.GetAxisRaw("JoyHorizontal")*(us.GetSpeed()*ss.maxAirSpeed);
				PlayerStateMaster.instance.rigidbody.AddForce(PlayerStateMaster.instance.currentState.direction,ss.airMode);
			}
						
			if(Input.GetAxisRaw("JoyVertical") == -1)
			{
				PlayerStateMaster.instance.currentState.OnDown();
				
			}
		}
	}

	public void JoyBurst()
	{
		// The burst starts from rest. The direction is taken raw from the axes and not normalized,
		// so it may be shorter than 1 or zero.
		PlayerStateMaster.instance.rigidbody.useGravity = false;
		PlayerStateMaster.instance.rigidbody.velocity = Vector3.zero;
		PlayerStateMaster.instance.collider.sharedMaterial = ss.burstMaterial;
		//Setup the bursting direction

		if(Input.GetAxis("AnaX") != 0 || Input.GetAxis("AnaY") != 0) // prioritize the dpadd and then the joy
		{
			PlayerStateMaster.instance.currentState.direction = new Vector3(Input.GetAxis("AnaX"),Input.GetAxis("AnaY"),0);
		}else
		{
			PlayerStateMaster.instance.currentState.direction = new Vector3(Input.GetAxis("JoyHorizontal"),Input.GetAxis("JoyVertical"),0);
		}
	}

	public void JoyPause()
	{
		if(Input.GetButton("JoyPause"))
		{
			if(!PlayerStateMaster.sleepWalking && !pauseState)
			{

				if(SoundManager.instance != null)
				{
					GameGUI.currVol = SoundManager.instance.GetMasterVolume();
				}
				// A time scale of 1 counts as running, so the press pauses. Any other scale
				// unpauses and sets the music volume to currVol, which was just read from the
				// master volume.
				if(Time.timeScale == 1)
				{
					Options.OnPause = true;
				}else
				{
					Options.OnPause = false;
					if(SoundManager.instance != null)
					{
						SoundManager.instance.MusicVolume(GameGUI.currVol);
					}
				}
				pauseState = true;
			}
		}else
		{
			if(pauseState)
			{
				pauseState = false;
			}

		}
	}
}
