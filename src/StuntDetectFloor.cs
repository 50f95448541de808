/*
 * Casts a ray down (length rayLenght) and a ray up (length rayLenghtCeil) from the
 * StuntStateMaster instance each physics step, ignoring the Projectile, Stunt and Feet layers.
 * Each hit goes to WallLogic with a flag for its side. Update draws both rays as red debug lines.
 */
using UnityEngine;

public class StuntDetectFloor: MonoBehaviour {
	#region vars
	RaycastHit floor;
	RaycastHit ceil;
	Vector3 pos;
	public float rayLenght;
	public float rayLenghtCeil;
	public float offset;
	Vector3 rePos;
	// LayerMask
	int layerMask;

	StuntStateMaster ssm;
	#endregion

	#region MainFunsies

	void Start() {
		ssm = StuntStateMaster.instance;
	}

	void FixedUpdate () {
		pos = StuntStateMaster.instance.transform.position;

		//// Layer Masking
		layerMask = (1 << LayerMask.NameToLayer("Projectile")) | (1 << LayerMask.NameToLayer("Stunt")) | (1 << LayerMask.NameToLayer("Feet"));
		layerMask = ~layerMask;

		// Floor
		if (Physics.Raycast (pos, Vector3.down, out floor, rayLenght, layerMask)) {

			WallLogic (false, true, floor);

		}
		// Ceiling
		if (Physics.Raycast (pos, Vector3.up, out ceil, rayLenghtCeil, layerMask)) {

			WallLogic (true, false, ceil);

		}
	}
	void WallLogic (bool up, bool down, RaycastHit tempRay) {
		// Moving down onto the floor
		bool intoFloor = StuntStateMaster.instance.currentState.direction.y < 0 && down;
		// Moving up into the ceiling
		bool intoCeiling = StuntStateMaster.instance.currentState.direction.y > 0 && up;

		// Hazzard Death
		if (tempRay.collider.gameObject.layer == LayerMask.NameToLayer ("Hazzard")) {
			ssm.currentState.OnDeath ();
		}

		// Off The Grid
		if (tempRay.collider.gameObject.layer == LayerMask.NameToLayer ("Offblast") || tempRay.collider.gameObject.layer == LayerMask.NameToLayer ("Exit")) {
			ssm.currentState.Unavailable ();
		}

		// Truly
		if (intoFloor || intoCeiling) {
			StuntStateMaster.fakeBurst = 100;
			StuntStateMaster.instance.currentState.direction = MathUtil.SetReflection (StuntStateMaster.instance.currentState.direction, tempRay.normal);
			StuntStateMaster.wallComboCount += 1;
		}
	}

	void Update () {
		pos = StuntStateMaster.instance.transform.position;
		Vector3 offset = pos;
		Vector3 upNow = pos;
		offset.y += -rayLenght;
		Debug.DrawLine (pos, offset, Color.red);
		upNow.y += rayLenghtCeil;
		Debug.DrawLine (pos, upNow, Color.red);
	}

	#endregion
}
