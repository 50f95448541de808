/*
 * Drives the player's dash. Wake increments burstCount, turns off gravity and zeroes velocity. It
 * then aims direction at the mouse, or hands off to JoyInput, swaps the collider material and
 * shows the burst renderer. Each physics step drains PlayerStateMaster.burstDuration, sets
 * velocity along direction and rotates burstDash to the motion. During a wall combo the velocity
 * ramps to a faster speed. The dash returns to Air when the duration runs out or CancelBurst is
 * released. Climb and OnStick lead to Cling only if OnCling fired earlier in the same burst.
 */
using UnityEngine;

//Handles the player bursting through the air
public class Burst : BaseState
{

	private float wallComboSpeed;
	/// <summary>
	/// Lerp factor from 0 to 1 toward combo speed. Wake and Sleep reset it to 0.
	/// </summary>
	private float comboTime;
	/// <summary>
	/// Set by OnCling; Climb and OnStick act only while it is set. Wake and Sleep clear it.
	/// </summary>
	private bool triggerCling;

	GameObject burstDash;
	GameObject burstPuff;	// the burst upwards creates this
	/// <summary>
	/// Emission is enabled in Wake and disabled in Sleep. It is touched only when
	/// ParticleManager.instance is non-null.
	/// </summary>
	ParticleSystem[] particles;
	
	
	public Burst ()
	{
	}
	public override void  Awake ()
	{
		name = PlayerStateMaster.BURST;
		GetSpeedStats ();
		
		// These effects are requested once, at Awake, at the position the character then has.
		if (ParticleManager.instance != null) {
			ParticleManager.instance.GetFX (FXID.BURSTFLASH, character.rigidbody.transform.position, character.rigidbody.transform.rotation);
			ParticleManager.instance.GetFX (FXID.BURSTGUST, character.rigidbody.transform.position, character.rigidbody.transform.rotation);
		}
		
		burstDash = new GameObject ();
	}
	
	public override void  Start ()
	{
		GetUpgrades ();
		characterAnimation = character.GetComponentInChildren<Animation> ();
		
		if (ParticleManager.instance != null) {
			burstPuff = ParticleManager.instance.GetFXWithCopy (FXID.BURSTPUFF, character.rigidbody.transform.position, character.rigidbody.transform.rotation);
			particles = burstPuff.GetComponentsInChildren<ParticleSystem> ();
		}
	}

	public override void Wake ()
	{	
		if (ParticleManager.instance != null) {
			for (int i = 0; i < particles.Length; i++) {
				particles [i].enableEmission = true;
			}
		}
		// Counted before any input handling. Air.Thrust compares this count against maxBurstCount.
		PlayerStateMaster.instance.burstCount++;
		
		if (!PlayerStateMaster.sleepWalking) {

			if (!PlayerStateMaster.JoyOn) {
				character.rigidbody.useGravity = false;
				character.rigidbody.velocity = Vector3.zero;
				
				//set to an unstic sorta thing
				character.collider.sharedMaterial = ss.burstMaterial;

				Vector3 mousePosInWorld = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				direction = mousePosInWorld - character.transform.position;
				direction.z = 0;
				// A unit vector toward the mouse; (3,4) becomes (0.6,0.8). FixedUpdate multiplies
				// it by the thrust speed.
				direction = Vector3.Normalize (direction);
			} else {
				character.GetComponent<JoyInput> ().JoyBurst ();
				// The joystick path shortens the capsule and the detection rays.
				PlayerStateMaster.capsule.height = 1;
				BurstRays.SetRaysLenght (true);
				DetectWall.SetRaysLenght (true);
				DetectFloor3.SetRaysLenght (true);
			}
		}
		
		comboTime = 0f;
		
		if (SoundManager.instance != null)
			SoundManager.instance.PlayFX ((int)SOUNDFX.BURST);
		
		triggerCling = false;
		PlayerStateMaster.doCling = false;
		
		//MODEL VISIBILITY
		PlayerStateMaster.instance.render.enabled = false;
		PlayerStateMaster.instance.burstRender.enabled = true;
	}
	
	public override void Sleep ()
	{
		base.Sleep ();

		if (ParticleManager.instance != null) {
			for (int i = 0; i < particles.Length; i++) {
				particles [i].enableEmission = false;
			}
		}
		
		if (character.rigidbody.velocity.x > 0)
			PlayerStateMaster.instance.modelTransform.localScale = new Vector3 (1, 1, 1);
		else if (character.rigidbody.velocity.x < 0)
			PlayerStateMaster.instance.modelTransform.localScale = new Vector3 (1, 1, -1);
		character.rigidbody.useGravity = true;
		character.collider.sharedMaterial = ss.normalMaterial;
		PlayerStateMaster.wallCombo = false;
		PlayerStateMaster.wallComboCount = 0;
		comboTime = 0f;
		PlayerStateMaster.canX = false;
		PlayerStateMaster.canY = false;
		//Cling
		triggerCling = false;
		
		//MODEL VISIBILITY
		PlayerStateMaster.instance.render.enabled = true;
		PlayerStateMaster.instance.burstRender.enabled = false;
	}
	
	public override void FixedUpdate ()
	{
		//Dash timer
		if (PlayerStateMaster.burstDuration <= 0) {
			SwapState (PlayerStateMaster.AIR);
		} else
			PlayerStateMaster.burstDuration -= us.GetBurst ();

		if (!PlayerStateMaster.wallCombo) {
			character.rigidbody.velocity = direction * us.GetThrustSpeed ();
		} else {
			comboTime += Time.deltaTime * ss.burstVelScale;
			// comboTime grows by deltaTime*burstVelScale. With a scale of 5, full combo speed is
			// reached after 0.2 s and then held.
			if (comboTime >= 1)
				comboTime = 1;
			character.rigidbody.velocity = Vector3.Lerp (direction * us.GetThrustSpeed (), direction * (us.GetThrustSpeed () + us.GetWallComboSpeed ()), comboTime);
		}
		//ROTATE THE BURST MARKS

		Vector3 vl = character.rigidbody.velocity.normalized;

		// The Atan2 of absolute components lies in 0-90. Rising adds 270 and otherwise 90, so 45°
		// gives 315 going up and 135 going down.
		if (vl.y > 0) {
			burstDash.transform.localEulerAngles = new Vector3 (0, 0, (Mathf.Atan2 (Mathf.Abs (character.rigidbody.velocity.y), Mathf.Abs (character.rigidbody.velocity.x)) * Mathf.Rad2Deg) + 270f);
		} else if (vl.x > 0) {
			burstDash.transform.localEulerAngles = new Vector3 (0, 0, (Mathf.Atan2 (Mathf.Abs (character.rigidbody.velocity.y), Mathf.Abs (character.rigidbody.velocity.x)) * Mathf.Rad2Deg) - 90f + 180f);
		} else {
			burstDash.transform.localEulerAngles = new Vector3 (0, 0, (Mathf.Atan2 (Mathf.Abs (character.rigidbody.velocity.y), Mathf.Abs (character.rigidbody.velocity.x)) * Mathf.Rad2Deg) - 90f + 180f);
		}
	}
	
	//Stop bursting
	public override void LateUpdate ()
	{
		// Fires on the frame the CancelBurst button is released, not while it is held.
		if (Input.GetButtonUp ("CancelBurst") && !PlayerStateMaster.sleepWalking)
			SwapState (PlayerStateMaster.AIR);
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
	
	public override void OnCling ()
	{
		triggerCling = true;
	}
	
	public override void Climb ()
	{
		if (triggerCling)
			SwapState (PlayerStateMaster.CLING);
	}
	
	public override void OnStick (Vector3 pos, Vector2 dir)
	{
		if (triggerCling) {
			// clingDir is recorded only when cling was armed, so Cling.Wake reads the surface
			// passed here.
			PlayerStateMaster.clingDir = dir;
			SwapState (PlayerStateMaster.CLING);
		}
	}
	
	public override void OnDeath ()
	{
		SwapState (PlayerStateMaster.DEATH);
	}
}
