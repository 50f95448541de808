/*
 * Runs the player's airborne state. Each physics step reads horizontal input from the keys or from
 * the JoyInput component. It then handles a held aim button: that switches gravity off, pins
 * velocity to the entry direction and turns the character toward the mouse or stick, while the
 * shared PlayerStateMaster.canFloat budget drains. Under gravity it spins the model once sideways
 * speed is high. Wake and Sleep refill the budget and clear the per-flight latches, and Sleep
 * restores the model's default pose. Ground, climb, stun, death, fly and thrust events swap to the
 * matching state, and Thrust is gated by burst level and burst count.
 */
using UnityEngine;

public class Air : BaseState
{

	/// <summary>
	/// Unit-length velocity captured on the first aim frame and written back as the body's velocity
	/// on every aim frame. For example, entering at (3,-4,0) stores (0.6,-0.8,0).
	/// </summary>
	private Vector3 oldDir;
	/// <summary>
	/// Latch so oldDir is captured once per stay in this state. Only Wake and Sleep clear it, so
	/// releasing and pressing aim again reuses the first direction.
	/// </summary>
	private bool selectedDir;

	/// <summary>
	/// Set once vertical velocity is zero or below after a Jump; until then, aiming after a jump
	/// does nothing. It stays set until Wake or Sleep.
	/// </summary>
	private bool ableToFloat;

	private const float minSpinVelocity = 5f;
	private const float SpinConstant = 3f;
	private const float maxSpinConstant = 4f;
	/// <summary>
	/// Degrees-per-second factor on |vx| for spin. Example: vx 6 with deltaTime 0.02 gives
	/// 6*75*0.02 = 9, which is above maxSpinConstant, so that step adds 4 degrees.
	/// </summary>
	private const float spinScale = 75f;
	private bool startSpin;
	/// <summary>
	/// Model yaw accumulated while spinning; seeded from the model's current y angle when a spin
	/// starts.
	/// </summary>
	float tempRoty;

	/// <summary>
	/// Model z scale (+1 or -1) sampled when a spin starts or when joystick aiming begins. Its sign
	/// sets the spin direction and replaces a zero stick x.
	/// </summary>
	float initScale;

	/// <summary>
	/// Grows by 50 per second of active aiming and is reset to 0 when the float budget runs out.
	/// </summary>
	float pointTimer;
	/// <summary>
	/// True while the aim pose is applied. The false-to-true step sets up the pose, and the release
	/// check below resets it once.
	/// </summary>
	bool onBulletTime;

	Vector3 modelLocalPos;
	Vector3 modelLocalScale;
	/// <summary>
	/// Aim pose chosen on the first aim frame and re-applied each aim frame. A y scale of -1 marks
	/// a leftward aim, which ResetRotation reads.
	/// </summary>
	Vector3 modelLocalAngle;

	public Air ()
	{
	}
	/// <summary>
	/// Zeroing the pose means a ResetRotation before any aim treats the facing as right, since
	/// modelLocalScale.y is not -1.
	/// </summary>
	public override void  Awake ()
	{
		name = PlayerStateMaster.AIR;
		GetSpeedStats ();
		
		modelLocalPos = Vector3.zero;
		modelLocalScale = Vector3.zero;
		modelLocalAngle = Vector3.zero;
	}
	
	public override void  Wake ()
	{
		selectedDir = false;
		ableToFloat = false;
		// Plays jump while rising and crossfades to fall otherwise, so entering at vy 0 counts as
		// falling.
		if (character.rigidbody.velocity.y > 0)
			characterAnimation.Play ("jump");
		else
			characterAnimation.CrossFade ("fall");
		
		startSpin = false;
		
		pointTimer = 0;
		onBulletTime = false;
		
		selectedDir = false;
		ableToFloat = false;
		
		// The float budget is refilled on every entry, so each airborne stretch gets the full
		// maxFloat seconds of aiming.
		PlayerStateMaster.canFloat = PlayerStateMaster.instance.maxFloat;
		
		// Aiming turns gravity off, so entry turns it back on.
		character.rigidbody.useGravity = true;
	}
	
	public override void  Start ()
	{
		GetUpgrades ();
		// characterAnimation is fetched here and used in Wake and LateUpdate, so Start must run
		// before this state first wakes.
		characterAnimation = character.GetComponentInChildren<Animation> ();
	}
	
	public override void  FixedUpdate ()
	{
		// Input and aiming are skipped while sleepWalking, but RotateModel still runs, so spinning
		// continues during scripted movement.
		if (!PlayerStateMaster.sleepWalking) {
	
			if (!PlayerStateMaster.JoyOn) {
				KeyMove ();
		
			} else {
				character.GetComponent<JoyInput> ().JoyAir ();
			}
			BulletTime ();
		}
		RotateModel ();
	}

	/// <summary>
	/// Four near-identical branches: mouse or stick, crossed with whether the last state was Jump.
	/// Aiming is ignored right after a Burst. After a Jump it waits for descent; after other states
	/// it applies at once. Each aim frame turns gravity off, then either ends the float when the
	/// budget is spent or poses, rotates and drains.
	/// </summary>
	void BulletTime ()
	{

		//bullet time
		if (!PlayerStateMaster.JoyOn) {
			if (Input.GetAxisRaw ("Fire1") > 0 && !PlayerStateMaster.cancelInAir) {
				//Select a direction
				if (!selectedDir) {
					// Normalizing keeps only the direction. A zero velocity gives a zero vector,
					// which leaves the player hanging still while aiming.
					oldDir = character.rigidbody.velocity.normalized;
					selectedDir = true;
				}
			
				if (LastState.Name != PlayerStateMaster.BURST) {
					if (lastState.Name == PlayerStateMaster.JUMP) {
						if (character.rigidbody.velocity.y <= 0)
							ableToFloat = true;
						if (ableToFloat) {
							character.rigidbody.useGravity = false;
							// Gravity was switched off just above and comes back here.
							// onBulletTime becomes false, so the release check below does not
							// reset the pose a second time.
							if (PlayerStateMaster.canFloat <= 0) {
								character.rigidbody.useGravity = true;
								characterAnimation.Play ("fall");
					
								ResetRotation ();
								pointTimer = 0f;
						
								onBulletTime = false;
					
							} else {
								// The world point is measured from the character with z dropped,
								// so the angle depends on screen x and y only.
								Vector3 mousePosInWorld = Camera.main.ScreenToWorldPoint (Input.mousePosition);

								Vector3 dir = mousePosInWorld - character.transform.position;
								dir.z = 0;
								// Atan2 returns (-180,180] degrees. For example, dir (-1,1) gives
								// 135.
								float angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg;

								// On the first aim frame only, aiming left mirrors the model on y
								// and moves its local y offset from -1 to +1. The character's roll
								// is then snapped straight to the aim angle.
								if (!onBulletTime) {							
									modelLocalAngle = Vector3.zero;
									modelLocalScale = new Vector3 (1, 1, 1);
									modelLocalPos = new Vector3 (0, -1, 0);
									if (dir.x < 0) {
										modelLocalScale = new Vector3 (1, -1, 1);
										modelLocalPos = new Vector3 (0, 1, 0);
									}
									
									PlayerStateMaster.instance.modelTransform.localEulerAngles = modelLocalAngle;
									PlayerStateMaster.instance.modelTransform.localScale = modelLocalScale;
									PlayerStateMaster.instance.modelTransform.localPosition = modelLocalPos;
									character.transform.localEulerAngles = new Vector3 (0f, 0, angle);
								}
						
								
								// Maps the angle to 0-360 to match localEulerAngles.z. For
								// example, -45 becomes 315.
								if (angle < 0)
									angle = 360f + angle;
					
								PlayerStateMaster.instance.modelTransform.localEulerAngles = modelLocalAngle;
								PlayerStateMaster.instance.modelTransform.localScale = modelLocalScale;
								PlayerStateMaster.instance.modelTransform.localPosition = modelLocalPos;
						
								// Turns by at most 0.5 degrees per step along the shorter arc.
								// From 10 toward 350 it goes to 9.5, not up toward 350.
								character.transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (character.transform.localEulerAngles.z, angle, 0.5f));
								
								characterAnimation.Play ("on_bumper");
								
								// Rewriting velocity each step keeps the player drifting at speed
								// 1 along oldDir instead of keeping any earlier speed.
								character.rigidbody.velocity = oldDir;
								
								// Budget drains in seconds. A maxFloat of 2 allows two seconds of
								// held aim per entry to this state.
								PlayerStateMaster.canFloat -= Time.deltaTime;
								pointTimer += Time.deltaTime * 50f;
								
								onBulletTime = true;
							}
						}
					} else {					
						// When not arriving from a Jump, there is no wait for descent; the aim
						// applies on the first frame the button is held.
						character.rigidbody.useGravity = false;
						if (PlayerStateMaster.canFloat <= 0) {
							character.rigidbody.useGravity = true;
							characterAnimation.Play ("fall");	
							
							ResetRotation ();
							pointTimer = 0f;
							
							onBulletTime = false;
							
						} else {
							Vector3 mousePosInWorld = Camera.main.ScreenToWorldPoint (Input.mousePosition);
							
							Vector3 dir = mousePosInWorld - character.transform.position;
							dir.z = 0;
							float angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg;		
												
							if (!onBulletTime) {
												
								modelLocalAngle = Vector3.zero;
								modelLocalScale = new Vector3 (1, 1, 1);
								modelLocalPos = new Vector3 (0, -1, 0);
								if (dir.x < 0) {
									modelLocalScale = new Vector3 (1, -1, 1);
									modelLocalPos = new Vector3 (0, 1, 0);
								}
									
								PlayerStateMaster.instance.modelTransform.localEulerAngles = modelLocalAngle;
								PlayerStateMaster.instance.modelTransform.localScale = modelLocalScale;
								PlayerStateMaster.instance.modelTransform.localPosition = modelLocalPos;
								character.transform.localEulerAngles = new Vector3 (0f, 0, angle);
							}		
								
							if (angle < 0)
								angle = 360f + angle;
					
							PlayerStateMaster.instance.modelTransform.localEulerAngles = modelLocalAngle;
							PlayerStateMaster.instance.modelTransform.localScale = modelLocalScale;
							PlayerStateMaster.instance.modelTransform.localPosition = modelLocalPos;

							character.transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (character.transform.localEulerAngles.z, angle, 0.5f));
							
							characterAnimation.Play ("on_bumper");
							
							character.rigidbody.velocity = oldDir;
							
							PlayerStateMaster.canFloat -= Time.deltaTime;
							pointTimer += Time.deltaTime * 50f;
							
							onBulletTime = true;
						}
					}
				}
		
			}
		} else {
			// The joystick path repeats the mouse logic using the JoyBurst button and stick axes
			// in place of the mouse position.
			if (Input.GetButton ("JoyBurst") && !PlayerStateMaster.cancelInAir) {
				//Select a direction
				if (!selectedDir) {
					oldDir = character.rigidbody.velocity.normalized;
					selectedDir = true;
					// Sampled with the direction so a stick held at zero x still leans toward the
					// model's current facing.
					initScale = PlayerStateMaster.instance.modelTransform.localScale.z;
				}
			
				if (LastState.Name != PlayerStateMaster.BURST) {
					if (lastState.Name == PlayerStateMaster.JUMP) {
						if (character.rigidbody.velocity.y <= 0)
							ableToFloat = true;
						if (ableToFloat) {
							character.rigidbody.useGravity = false;
							if (PlayerStateMaster.canFloat <= 0) {
								character.rigidbody.useGravity = true;
								characterAnimation.Play ("fall");
					
								ResetRotation ();
								pointTimer = 0f;
						
								onBulletTime = false;
					
							} else {
								Vector3 joyDir = new Vector3 (Input.GetAxisRaw ("JoyHorizontal"), Input.GetAxisRaw ("JoyVertical"), 0);
								// A stick x of exactly 0 becomes ±1. Stick (0,1) with facing -1
								// becomes (-1,1), or 135°, and a centred stick gives 0° or 180°.
								if (joyDir.x == 0)
									joyDir.x = initScale;
								
								float angle = Mathf.Atan2 (joyDir.y, joyDir.x) * Mathf.Rad2Deg;

								if (!onBulletTime) {							
									modelLocalAngle = Vector3.zero;
									modelLocalScale = new Vector3 (1, 1, 1);
									modelLocalPos = new Vector3 (0, -1, 0);
									if (joyDir.x < 0) {
										modelLocalScale = new Vector3 (1, -1, 1);
										modelLocalPos = new Vector3 (0, 1, 0);
									}
									
									PlayerStateMaster.instance.modelTransform.localEulerAngles = modelLocalAngle;
									PlayerStateMaster.instance.modelTransform.localScale = modelLocalScale;
									PlayerStateMaster.instance.modelTransform.localPosition = modelLocalPos;
									character.transform.localEulerAngles = new Vector3 (0f, 0, angle);
								}
						
								
								if (angle < 0)
									angle = 360f + angle;
					
								PlayerStateMaster.instance.modelTransform.localEulerAngles = modelLocalAngle;
								PlayerStateMaster.instance.modelTransform.localScale = modelLocalScale;
								PlayerStateMaster.instance.modelTransform.localPosition = modelLocalPos;
						
								character.transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (character.transform.localEulerAngles.z, angle, 0.5f));
								
								characterAnimation.Play ("on_bumper");
								
								character.rigidbody.velocity = oldDir;
								
								PlayerStateMaster.canFloat -= Time.deltaTime;
								pointTimer += Time.deltaTime * 50f;
								
								onBulletTime = true;
							}
						}
					} else {					
						character.rigidbody.useGravity = false;
						if (PlayerStateMaster.canFloat <= 0) {
							character.rigidbody.useGravity = true;
							characterAnimation.Play ("fall");	
							
							ResetRotation ();
							pointTimer = 0f;
							
							onBulletTime = false;
							
						} else {

							Vector3 joyDir = new Vector3 (Input.GetAxisRaw ("JoyHorizontal"), Input.GetAxisRaw ("JoyVertical"), 0);
							// Same zero-x substitution as the Jump branch, so a vertical-only
							// stick never aims straight up or down.
							if (joyDir.x == 0)
								joyDir.x = initScale;

							float angle = Mathf.Atan2 (joyDir.y, joyDir.x) * Mathf.Rad2Deg;
							
							if (!onBulletTime) {

								modelLocalAngle = Vector3.zero;
								modelLocalScale = new Vector3 (1, 1, 1);
								modelLocalPos = new Vector3 (0, -1, 0);
								if (joyDir.x < 0) {
									modelLocalScale = new Vector3 (1, -1, 1);
									modelLocalPos = new Vector3 (0, 1, 0);
								}
									
								PlayerStateMaster.instance.modelTransform.localEulerAngles = modelLocalAngle;
								PlayerStateMaster.instance.modelTransform.localScale = modelLocalScale;
								PlayerStateMaster.instance.modelTransform.localPosition = modelLocalPos;
								character.transform.localEulerAngles = new Vector3 (0f, 0, angle);
							}		
								
							if (angle < 0)
								angle = 360f + angle;
					
							PlayerStateMaster.instance.modelTransform.localEulerAngles = modelLocalAngle;
							PlayerStateMaster.instance.modelTransform.localScale = modelLocalScale;
							PlayerStateMaster.instance.modelTransform.localPosition = modelLocalPos;

							character.transform.localEulerAngles = new Vector3 (0, 0, Mathf.MoveTowardsAngle (character.transform.localEulerAngles.z, angle, 0.5f));
							
							characterAnimation.Play ("on_bumper");
							
							character.rigidbody.velocity = oldDir;
							
							PlayerStateMaster.canFloat -= Time.deltaTime;
							pointTimer += Time.deltaTime * 50f;
							
							onBulletTime = true;
						}
					}
				}
		
			}
		}
		// Cancelling mid-aim, or letting go without a burst (a cancelled charge), turns gravity back
		// on and resets the pose just once, since onBulletTime is then false.
		if (PlayerStateMaster.cancelInAir || !(PlayerStateMaster.JoyOn ? Input.GetButton ("JoyBurst") : Input.GetAxisRaw ("Fire1") > 0)) {
			if (onBulletTime) {
				character.rigidbody.useGravity = true;
				ResetRotation ();
				characterAnimation.Play ("fall");
				onBulletTime = false;
			}
		}
	}
	
	/// <summary>
	/// Restores the idle model pose: yaw 90, local y -1 and zero character roll. The z scale
	/// becomes -1 only if the last aim was leftward. Clearing startSpin makes RotateModel resample
	/// yaw and scale before the next spin.
	/// </summary>
	void ResetRotation ()
	{
		PlayerStateMaster.instance.modelTransform.localEulerAngles = new Vector3 (0f, 90, 0f);
		
		if (modelLocalScale.y == -1)
			PlayerStateMaster.instance.modelTransform.localScale = new Vector3 (1, 1, -1);
		else
			PlayerStateMaster.instance.modelTransform.localScale = new Vector3 (1, 1, 1);
		
		PlayerStateMaster.instance.modelTransform.localPosition = new Vector3 (0, -1, 0);
		
		character.transform.localEulerAngles = new Vector3 (0, 0, 0);
		
		startSpin = false;
	}
	
	/// <summary>
	/// Acts only under gravity. The spin starts at |vx| ≥ 5 and then adds |vx|*75*deltaTime degrees
	/// per step, capped at 4 and signed by initScale. Once started it continues even if vx drops,
	/// until gravity goes off or ResetRotation runs. Example: vx 2 with deltaTime 0.02 adds 3
	/// degrees.
	/// </summary>
	void RotateModel ()
	{
		if (character.rigidbody.useGravity) {
			if (!startSpin) {
				//Start the spinning when x velocity is greater then 5
				if (Mathf.Abs (character.rigidbody.velocity.x) >= minSpinVelocity) {
					startSpin = true;
					tempRoty = PlayerStateMaster.instance.modelTransform.localEulerAngles.y;
					initScale = PlayerStateMaster.instance.modelTransform.localScale.z;
				}
			} else {
				if (Mathf.Abs (character.rigidbody.velocity.x) * spinScale * Time.deltaTime >= maxSpinConstant)
					//Spin speed cap
					tempRoty += maxSpinConstant * initScale;
				else
					tempRoty += Mathf.Abs (character.rigidbody.velocity.x) * spinScale * Time.deltaTime * initScale;
				// Re-applies the sampled facing every step so the spin direction and mirroring
				// stay consistent.
				PlayerStateMaster.instance.modelTransform.localScale = new Vector3 (1, 1, initScale);
				PlayerStateMaster.instance.modelTransform.localEulerAngles = new Vector3 (0, tempRoty, 0);
			}
		} else {
			startSpin = false;
		}
	}

	//horizontal key movement
	void KeyMove ()
	{
		// Force is added only while horizontal speed is under us.GetSpeed(), so held input cannot
		// push the player past that value.
		if (Mathf.Abs (character.rigidbody.velocity.x) < us.GetSpeed ()) {
			direction.x = Input.GetAxisRaw ("Horizontal") * (us.GetSpeed () * ss.maxAirSpeed);
			character.rigidbody.AddForce (direction, ss.airMode);
		}
	
		//bounce off the ground
		if (Input.GetAxisRaw ("Vertical") == -1) {
			OnDown ();
		}
	}
	
	public override void Thrust ()
	{

		// At the highest burst level, bursts can chain from a Burst while burstCount is below
		// maxBurstCount. Below that level, a burst is refused directly after a Burst. Burst.Wake
		// increments the count and Cling.Wake resets it.
		if (us.GetBurstLevel () == us.burst.Length - 1) { 
			//Final upgrade - taze teleport
			if (PlayerStateMaster.instance.burstCount < PlayerStateMaster.instance.maxBurstCount) {
				SwapState (PlayerStateMaster.BURST);
			}
				
		} else if (lastState.Name != PlayerStateMaster.BURST) {
			SwapState (PlayerStateMaster.BURST);
		}
	}

	public override void LateUpdate ()
	{
		// The fall crossfade happens only under gravity, so it never overrides the on_bumper
		// animation played while aiming.
		if (character.rigidbody.velocity.y < 0 && character.rigidbody.useGravity)
			characterAnimation.CrossFade ("fall");
	}
	
	/// <summary>
	/// Clears cancelInAir and refills the budget for the next state. Facing comes from the sign of
	/// vx, and the current z scale is kept when vx is exactly 0.
	/// </summary>
	public override void Sleep ()
	{
		base.Sleep ();
		
		characterAnimation.Stop ("fall");
		characterAnimation.Stop ("jump");
		
		selectedDir = false;
		ableToFloat = false;		
		
		PlayerStateMaster.canFloat = PlayerStateMaster.instance.maxFloat;
		PlayerStateMaster.cancelInAir = false;
		
		PlayerStateMaster.instance.modelTransform.localEulerAngles = new Vector3 (0f, 90, 0f);
		character.transform.localEulerAngles = new Vector3 (0, 0, 0);
		
		PlayerStateMaster.instance.modelTransform.localPosition = new Vector3 (0, -1, 0);
		if (character.rigidbody.velocity.x > 0)
			PlayerStateMaster.instance.modelTransform.localScale = new Vector3 (1, 1, 1);
		else if (character.rigidbody.velocity.x < 0)
			PlayerStateMaster.instance.modelTransform.localScale = new Vector3 (1, 1, -1);
		else
			PlayerStateMaster.instance.modelTransform.localScale = new Vector3 (1, 1, PlayerStateMaster.instance.modelTransform.localScale.z);
	}
	
	public override void OnBumper ()
	{
		base.OnBumper ();
	}
	
	public override void Ground ()
	{
		SwapState (PlayerStateMaster.IDLE);
	}

	public override void Climb ()
	{
		SwapState (PlayerStateMaster.WALL);
	}
	
	public override void Unavailable ()
	{
		SwapState (PlayerStateMaster.INACTIVE);
	}
	
	public override void Stuned ()
	{
		SwapState (PlayerStateMaster.STUN);
	}
	
	public override void OnDeath ()
	{
		SwapState (PlayerStateMaster.DEATH);
	}
	
	public override void Fly ()
	{
		SwapState (PlayerStateMaster.JETPACK);
	}
}
