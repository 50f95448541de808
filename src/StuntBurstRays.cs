/*
 * Casts eight rays each physics step around the StuntStateMaster instance's position: four
 * diagonals from its centre, plus an up ray and a down ray from points shifted left and right by
 * straightOffset. Every hit goes to DeathLogic. A hit also goes to BurstLogic first when the
 * current direction points into that ray's quadrant; BurstLogic reflects the direction off the hit
 * normal and counts a wall combo. Update draws matching red debug lines.
 */
using UnityEngine;

public class StuntBurstRays : MonoBehaviour {
	#region vars
	//// Bits of Geo
	// Diagnol Rays
	RaycastHit upLeft;
	RaycastHit upRight;
	RaycastHit downLeft;
	RaycastHit downRight;
	// Ray Vectors
	Vector3 upLeftDir = new Vector3 (-.5f, .5f, 0f);
	Vector3 upRightDir = new Vector3 (.5f, .5f, 0f);
	Vector3 downLeftDir = new Vector3 (-.5f, -.5f, 0f);
	Vector3 downRightDir = new Vector3 (.5f, -.5f, 0f);
	// Position Vector
	Vector3 pos;
	public float rayLenght;

	//// Straight Up and Down Geo
	// Straight Rays
	public float straightRayLenght;
	// Layer Masking
	int layerMask;
	// Straight Ray Rays
	RaycastHit straightUpLeft;
	RaycastHit straightUpRight;
	RaycastHit straightDownLeft;
	RaycastHit straightDownRight;
	// Straight Ray Vectors
	Vector3 striaghtLeft;
	Vector3 striaghtRight;
	public float straightOffset;

	// State Master Ref
	StuntStateMaster ssm;
	#endregion

	#region MainFunsies

	void Start() {
		// Cached once; DeathLogic reads the state through this reference, while the other methods
		// look up StuntStateMaster.instance each time.
		ssm = StuntStateMaster.instance;
	} // End of Start

	void FixedUpdate () {
		pos = StuntStateMaster.instance.transform.position;

		//// Layer Mask
		layerMask = (1 << LayerMask.NameToLayer("Projectile")) | (1 << LayerMask.NameToLayer("Stunt")) | (1 << LayerMask.NameToLayer("Feet"));
		// Inverting makes the raycasts hit every layer except Projectile, Stunt and Feet; the mask
		// is rebuilt each step.
		layerMask = ~layerMask;

		//// Diagonal Rays
		// Ray 1 Up Left
		if (Physics.Raycast (pos, upLeftDir, out upLeft, rayLenght, layerMask)) {
			// Burst only when both direction components point toward this ray: up-left needs y > 0
			// and x < 0, so a direction such as (0, 1) never bursts here, though DeathLogic still
			// runs.
			if (StuntStateMaster.instance.currentState.direction.y > 0 && StuntStateMaster.instance.currentState.direction.x < 0) {
				// Each later ray re-reads the direction, so a reflection here changes the checks
				// for the rest of the step; if it turns y negative, the straight up-left ray below
				// no longer bursts.
				BurstLogic (upLeft);
			}
			DeathLogic (upLeft);
		} // End of Ray1
		// Ray 2 Up Right
		if (Physics.Raycast (pos, upRightDir, out upRight, rayLenght, layerMask)) {
			if (StuntStateMaster.instance.currentState.direction.y > 0 && StuntStateMaster.instance.currentState.direction.x > 0) {
				BurstLogic (upRight);
			}
			DeathLogic (upRight);
		} // End of Ray2
		// Ray 3 Down Left
		if (Physics.Raycast (pos, downLeftDir, out downLeft, rayLenght, layerMask)) {
			if (StuntStateMaster.instance.currentState.direction.y < 0 && StuntStateMaster.instance.currentState.direction.x < 0) {
				BurstLogic (downLeft);
			}
			DeathLogic (downLeft);
		} // End of Ray3
		// Ray 4 Down Right
		if (Physics.Raycast (pos, downRightDir, out downRight, rayLenght, layerMask)) {
			if (StuntStateMaster.instance.currentState.direction.y < 0 && StuntStateMaster.instance.currentState.direction.x > 0) {
				BurstLogic (downRight);
			}
			DeathLogic (downRight);
		} // End of Ray4

		//// Striaght Up and Down Rays
		striaghtLeft = StuntStateMaster.instance.transform.position;
		// The left origin sits straightOffset units left of centre at the same height; its up and
		// down rays reuse the quadrant checks of the matching diagonals.
		striaghtLeft.x += -straightOffset;
		// Left
		if (Physics.Raycast (striaghtLeft, Vector3.up, out straightUpLeft, straightRayLenght, layerMask)) {
			if (StuntStateMaster.instance.currentState.direction.y > 0 && StuntStateMaster.instance.currentState.direction.x < 0) {
				BurstLogic (straightUpLeft);
			}
			DeathLogic (straightUpLeft);
		}
		if (Physics.Raycast (striaghtLeft, Vector3.down, out straightDownLeft, straightRayLenght, layerMask)) {
			if (StuntStateMaster.instance.currentState.direction.y < 0 && StuntStateMaster.instance.currentState.direction.x < 0) {
				BurstLogic (straightDownLeft);
			}
			DeathLogic (straightDownLeft);
		}

		// Right
		striaghtRight = StuntStateMaster.instance.transform.position;
		striaghtRight.x += straightOffset;
		if (Physics.Raycast (striaghtRight, Vector3.up, out straightUpRight, straightRayLenght, layerMask)) {
			if (StuntStateMaster.instance.currentState.direction.y > 0 && StuntStateMaster.instance.currentState.direction.x > 0) {
				BurstLogic (straightUpRight);
			}
			DeathLogic (straightUpRight);
		}
		if (Physics.Raycast (striaghtRight, Vector3.down, out straightDownRight, straightRayLenght, layerMask)) {
			if (StuntStateMaster.instance.currentState.direction.y < 0 && StuntStateMaster.instance.currentState.direction.x > 0) {
				BurstLogic (straightDownRight);
			}
			DeathLogic (straightDownRight);
		} // End of Side Straightup and Down
	} // End of FixedUpdate

	/// <summary>
	/// FixedUpdate recomputes pos and both offset origins before casting, so these writes only feed
	/// the debug drawing.
	/// </summary>
	void Update () {
		pos = StuntStateMaster.instance.transform.position;
		striaghtLeft = pos;
		striaghtLeft.x += -straightOffset;
		striaghtRight = pos;
		striaghtRight.x += straightOffset;

		// Offsets for the Geo
		Vector3 offsetUpRight = new Vector3 (striaghtRight.x, striaghtRight.y, 0f);
		Vector3 offsetUpLeft = new Vector3 (striaghtLeft.x, striaghtLeft.y, 0f);
		Vector3 offsetDownLeft = new Vector3 (striaghtLeft.x, striaghtLeft.y, 0f);
		Vector3 offsetDownRight = new Vector3 (striaghtRight.x, striaghtRight.y, 0f);

		// Pop the Offsets in 
		offsetUpRight.y += straightRayLenght;
		offsetUpLeft.y += straightRayLenght;
		offsetDownRight.y += -straightRayLenght;
		offsetDownLeft.y += -straightRayLenght;

		// Draw The Geo to the Debugger
		Debug.DrawLine (striaghtRight, offsetUpRight, Color.red);
		Debug.DrawLine (striaghtLeft, offsetUpLeft, Color.red);
		Debug.DrawLine (striaghtRight, offsetDownRight, Color.red);
		Debug.DrawLine (striaghtLeft, offsetDownLeft, Color.red);

		//// Diagnol Geo
		Debug.DrawLine (pos, pos + upLeftDir * rayLenght, Color.red);
		Debug.DrawLine (pos, pos + upRightDir * rayLenght, Color.red);
		Debug.DrawLine (pos, pos + downLeftDir * rayLenght, Color.red);
		Debug.DrawLine (pos, pos + downRightDir * rayLenght, Color.red);
	} // End of Update

	#endregion

	#region Other Functions
	/// <summary>
	/// Reflects the shared direction off the surface normal through MathUtil.SetReflection, sets
	/// fakeBurst to 100 and adds one to wallComboCount; callers check the motion first.
	/// </summary>
	void BurstLogic (RaycastHit tempRay) {
		StuntStateMaster.instance.currentState.direction = MathUtil.SetReflection (StuntStateMaster.instance.currentState.direction, tempRay.normal);
		StuntStateMaster.fakeBurst = 100;
		StuntStateMaster.wallComboCount += 1;
	}

	/// <summary>
	/// Runs on every hit whatever the motion: Hazzard calls OnDeath, and Offblast or Exit calls
	/// Unavailable.
	/// </summary>
	void DeathLogic (RaycastHit tempRay) {
		// Death
		if (tempRay.collider.gameObject.layer == LayerMask.NameToLayer ("Hazzard")) {
			ssm.currentState.OnDeath ();
		}
		// Le End
		if (tempRay.collider.gameObject.layer == LayerMask.NameToLayer ("Offblast") || tempRay.collider.gameObject.layer == LayerMask.NameToLayer ("Exit")) {
			ssm.currentState.Unavailable ();
		}
	} // End of DeathLogic

	#endregion
} // End of StuntBurstRays
