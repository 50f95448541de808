/*
 * Holds the player on a wall, roof or floor. Wake sets a grip timer, turns gravity off, resets the
 * burst count and poses the model for the surface in PlayerStateMaster.clingDir. A floor goes
 * straight to Idle. LateUpdate zeroes velocity every frame. When the grip runs out on a roof or
 * side wall, the player moves to Wall. After a short lockout, jump, directional input or thrust
 * leave the cling.
 */
using UnityEngine;

public class Cling : BaseState
{
	
	float timer;
	/// <summary>
	/// Lockout after entry. Update accepts input once rdyForBurst ≤ 0.04, about 0.16 s in, and
	/// Thrust once it reaches 0 after 0.2 s.
	/// </summary>
	const float maxWait = 0.2f;
	
	/// <summary>
	/// Model offsets used by LocateModel for clingDir.x 1 (R) and -1 (L).
	/// </summary>
	Vector3 wallOffsetR = new Vector3 (-0.5f, -0.4f, 0);
	Vector3 wallOffsetL = new Vector3 (0.5f, -0.4f, 0);
	
	float rdyForBurst;
	
	float wait20;
	
	Vector3 localPos; 
	Vector3 localRot;
	public Cling ()
	{
	}
	
	public override void  Awake ()
	{
		name = PlayerStateMaster.CLING;
		GetSpeedStats ();

	}

	public override void Start ()
	{
		GetUpgrades ();
		characterAnimation = character.GetComponentInChildren<Animation> ();
		
		localPos = new Vector3 (0, -1f, 0);
		localRot = new Vector3 (0, 90, 0);

	}

	public override void Wake ()
	{
		timer = us.GetWallGrip ();
		character.rigidbody.useGravity = false;
		PlayerStateMaster.doCling = false;
		rdyForBurst = maxWait;
		// Resetting the count lets Air.Thrust allow bursts again after a cling.
		PlayerStateMaster.instance.burstCount = 0;
		characterAnimation.Play ("wallCling");
		//extra care on floors
		if (PlayerStateMaster.clingDir.y == 1) {
			characterAnimation.Play ("idle");
			SwapState (PlayerStateMaster.IDLE);
		}
		
		LocateModel ();
	}
	
	public override void FixedUpdate ()
	{
		if (timer <= 0) {
			// After the grip runs out, a roof (y -1) or a side (x ≠ 0) swaps to Wall. Any other
			// clingDir keeps the state.
			if (PlayerStateMaster.clingDir.y == -1)
				SwapState (PlayerStateMaster.WALL);
			else if (PlayerStateMaster.clingDir.x != 0)
				SwapState (PlayerStateMaster.WALL);
		} else
			timer -= Time.deltaTime;
		
		rdyForBurst -= Time.deltaTime;
		
		LocateModel ();
		
	}
	
	public override void Update ()
	{
		
		if (!PlayerStateMaster.sleepWalking && rdyForBurst <= 0.04f) {
				
			//JUMP
			if (Input.GetAxisRaw ("Jump") == 1) {
				// Jump from a side wall (y 0) goes to Jump; from a roof or floor it goes to Air.
				if (PlayerStateMaster.clingDir.y == 0)
					SwapState (PlayerStateMaster.JUMP);
				else
					SwapState (PlayerStateMaster.AIR);
			}
			
			//ATTACH
			else if (Input.GetAxisRaw ("Horizontal") != 0 || Input.GetAxisRaw ("Vertical") != 0) {
				//roof
				if (PlayerStateMaster.clingDir.y == -1) {
					SwapState (PlayerStateMaster.AIR);
				} else if ((PlayerStateMaster.clingDir.x == -1 && Input.GetAxisRaw ("Horizontal") > 0) || (PlayerStateMaster.clingDir.x == 1 && Input.GetAxisRaw ("Horizontal") < 0)) {
					SwapState (PlayerStateMaster.WALL);
				}
			}
		}
	}
	
	public override void LateUpdate ()
	{
		// Zeroing velocity every frame pins the player despite any forces applied elsewhere.
		character.rigidbody.velocity = Vector3.zero;
	}
	
	public override void Sleep ()
	{
		base.Sleep ();
		character.rigidbody.useGravity = true;
		// Only non-side clings restore the default model position and rotation here. A side-wall
		// pose is left for the next state.
		if (PlayerStateMaster.clingDir.x == 0) {
			PlayerStateMaster.instance.modelTransform.localPosition = localPos;
			PlayerStateMaster.instance.modelTransform.localEulerAngles = localRot;
		}
	}
	
	/// <summary>
	/// Called from Wake and every physics step. A roof flips the model 180° on x and raises it to y
	/// 0.5, with the z scale taken from the sign of vx. Side walls rotate the model 90° or 270° on
	/// x, apply the matching offset and set a fixed z scale.
	/// </summary>
	void LocateModel ()
	{
	
		if (PlayerStateMaster.clingDir.y != 0) {
			if (PlayerStateMaster.clingDir.y == -1) {
				PlayerStateMaster.instance.modelTransform.localEulerAngles = new Vector3 (180, 90, 0);
				PlayerStateMaster.instance.modelTransform.localPosition = new Vector3 (0, 0.5f, 0);
				if (character.rigidbody.velocity.x > 0)
					PlayerStateMaster.instance.modelTransform.localScale = new Vector3 (1, 1, -1);
				else if (character.rigidbody.velocity.x < 0)
					PlayerStateMaster.instance.modelTransform.localScale = new Vector3 (1, 1, 1);
			} else if (PlayerStateMaster.clingDir.y == 1) {
				PlayerStateMaster.instance.modelTransform.localEulerAngles = new Vector3 (0, 90, 0);
			}
		} else if (PlayerStateMaster.clingDir.x != 0) {
			if (PlayerStateMaster.clingDir.x == 1) {
				PlayerStateMaster.instance.modelTransform.localEulerAngles = new Vector3 (90, 90, 0);
				PlayerStateMaster.instance.modelTransform.localPosition = wallOffsetR;
				PlayerStateMaster.instance.modelTransform.localScale = new Vector3 (1, 1, -1);
			} else if (PlayerStateMaster.clingDir.x == -1) {
				PlayerStateMaster.instance.modelTransform.localScale = new Vector3 (1, 1, 1);
				PlayerStateMaster.instance.modelTransform.localEulerAngles = new Vector3 (270, 90, 0);
				PlayerStateMaster.instance.modelTransform.localPosition = wallOffsetL;
			}
		}
	}
	
	public override void Fly ()
	{
		SwapState (PlayerStateMaster.JETPACK);
	}
	
	public override void Thrust ()
	{
		if (rdyForBurst <= 0)
			SwapState (PlayerStateMaster.BURST);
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
}
