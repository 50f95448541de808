using UnityEngine;

/// <summary>
/// Drives the burst preview, the "ghost": while the player charges a burst with the mouse (Fire1
/// held), this second body flies the burst being aimed, from the player toward the mouse, at the
/// player's burst speed and for the burst's duration. StuntBurstRays, StuntDetectFloor and
/// StuntDetectWall bounce it, refill fakeBurst, count wallComboCount and report hazards and
/// exits to currentState. When a flight ends it starts again from the player, so the path follows
/// the aim. CancelBurst (right click) stops the preview with the burst.
/// </summary>
public class StuntStateMaster : MonoBehaviour {

	/// <summary>
	/// The ghost's own state numbers (not PlayerStateMaster's): flying a burst, and at rest (on
	/// the player, or where its last flight ended). StuntDetectWall bounces only while FLY; at
	/// rest OnDeath and Unavailable do nothing.
	/// </summary>
	public const int FLY = 1;
	public const int REST = 2;

	public static StuntStateMaster instance;

	[HideInInspector]
	public BaseState currentState;
	BaseState fly;
	BaseState rest;

	/// <summary>
	/// True when the last flight ended on a hazard: the burst being aimed would kill the player.
	/// PStuntTrail draws the trail red then.
	/// </summary>
	public bool hasDied = false;

	/// <summary>
	/// The ghost's burst fuel, as PlayerStateMaster.burstDuration is the player's: it drains each
	/// step and every bounce sets it back to 100.
	/// </summary>
	public static float fakeBurst = 100;
	public static int wallComboCount = 0;
	float comboTime;

	UpgradeStats us;
	SpeedStats ss;

	void Awake () {
		instance = this;
		fly = new FlyState();
		rest = new RestState();
		currentState = rest;
		// Like the player's burst, the flight is a straight line with no gravity.
		rigidbody.useGravity = false;
	}

	void Start () {
		us = PlayerStateMaster.instance.GetComponent<UpgradeStats>();
		ss = PlayerStateMaster.instance.GetComponent<SpeedStats>();
	}

	void FixedUpdate () {
		if (PlayerStateMaster.chargeBurst && !PlayerStateMaster.cancelBurst && !PlayerStateMaster.JoyOn) {
			if (currentState.Name == REST) {
				Launch();
			}
			Flight();
		} else {
			// Nothing aimed: the ghost waits on the player and the trail goes back to green.
			currentState = rest;
			hasDied = false;
			rigidbody.velocity = Vector3.zero;
			transform.position = PlayerStateMaster.instance.transform.position;
		}
	}

	/// <summary>
	/// Starts a flight from the player toward the mouse, as Burst.Wake aims the player's burst.
	/// </summary>
	void Launch () {
		transform.position = PlayerStateMaster.instance.transform.position;
		Vector3 mousePosInWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		fly.direction = mousePosInWorld - transform.position;
		fly.direction.z = 0;
		fly.direction = Vector3.Normalize(fly.direction);
		fakeBurst = 100;
		wallComboCount = 0;
		comboTime = 0f;
		currentState = fly;
	}

	/// <summary>
	/// One step of the flight, with Burst.FixedUpdate's timing and speeds: thrust speed, ramping
	/// up by the wall combo speed after the first bounce.
	/// </summary>
	void Flight () {
		if (fakeBurst <= 0) {
			EndFlight(false);
			return;
		}
		fakeBurst -= us.GetBurst();

		if (wallComboCount == 0) {
			rigidbody.velocity = fly.direction * us.GetThrustSpeed();
		} else {
			comboTime += Time.deltaTime * ss.burstVelScale;
			if (comboTime >= 1)
				comboTime = 1;
			rigidbody.velocity = Vector3.Lerp(fly.direction * us.GetThrustSpeed(), fly.direction * (us.GetThrustSpeed() + us.GetWallComboSpeed()), comboTime);
		}
	}

	/// <summary>
	/// The ghost stops where the flight ended; the next step launches it again while the burst is
	/// still charged.
	/// </summary>
	void EndFlight (bool died) {
		hasDied = died;
		rigidbody.velocity = Vector3.zero;
		currentState = rest;
	}

	class FlyState : BaseState {
		public FlyState () {
			name = FLY;
		}

		public override void OnDeath () {
			instance.EndFlight(true);
		}

		// An exit or offblast pad ends the burst without a death.
		public override void Unavailable () {
			instance.EndFlight(false);
		}
	}

	class RestState : BaseState {
		public RestState () {
			name = REST;
		}
	}
}
