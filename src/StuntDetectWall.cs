using UnityEngine;

/// <summary>
/// Casts three rays to each side, at centre height and at plus and minus offset, to bounce off
/// walls.
/// </summary>
public class StuntDetectWall : MonoBehaviour {
	#region vars
	// Vectors
	RaycastHit infoL;
	RaycastHit infoR;
	Vector3 doLeft = -Vector3.right;
	Vector3 doRight = Vector3.right;
	// positions to raycast from
	Vector3 posL;
	Vector3 posR;
	public float rayLen;
	Vector3 rePos;

	// Extra Wall Detecting rays
	RaycastHit uperLeft;
	RaycastHit uperRight; 
	RaycastHit lowerLeft;
	RaycastHit lowerRight;
	public float offset;

	// for the Layer Mask
	int layerMask;

	// State Master Ref
	StuntStateMaster ssm;
	#endregion

	#region MainFuns
	void Start() {
		ssm = StuntStateMaster.instance;
	}
	/// <summary>
	/// Up to three rays per side can hit in one step, and each hit runs WallLogic separately, so
	/// one wall may count more than once.
	/// </summary>
	void FixedUpdate () {
		//// Layer Masking
		layerMask = (1 << LayerMask.NameToLayer("Projectile")) | (1 << LayerMask.NameToLayer("Stunt")) | (1 << LayerMask.NameToLayer("Feet"));
		layerMask = ~layerMask;

		// Far Left
		posL = transform.position;
		if (Physics.Raycast (posL, doLeft, out infoL, rayLen, layerMask)) {

			WallLogic (true, false, infoL);

		} // End of Ray Left


		// Far Right
		posR = transform.position;
		if (Physics.Raycast (posR, doRight, out infoR, rayLen, layerMask)) {

			WallLogic (false, true, infoR);


		} // End of Ray Right
	
//-------------------------------
/// extra rays
//-------------------------------
		//
		// Left
		//
		// Upper Left
		posL = transform.position;
		posL.y += offset;
		if (Physics.Raycast (posL, doLeft, out uperLeft, rayLen, layerMask)) {

			WallLogic (true, false, uperLeft);

		}

		// Lower Left
		posL = transform.position;
		posL.y -= offset;
		if (Physics.Raycast (posL, doLeft, out lowerLeft, rayLen, layerMask)) {

			WallLogic (true, false, lowerLeft);
			
		}

		//
		// Right
		//
		// Upper Right
		posR = transform.position;
		posR.y += offset;
		if (Physics.Raycast (posR, doRight, out uperRight, rayLen, layerMask)) {

			WallLogic (false, true, uperRight);

		}

		// Lower Right
		posR = transform.position;
		posR.y -= offset;
		if (Physics.Raycast (posR, doRight, out lowerRight, rayLen, layerMask)) {

			WallLogic (false, true, lowerRight);

		}


	} // End of FixedUpdate

	void Update () {
		Vector3 pos = StuntStateMaster.instance.transform.position;

		// Raycast Diag
		// Center
		Debug.DrawLine (StuntStateMaster.instance.transform.position, StuntStateMaster.instance.transform.position + doLeft * rayLen, Color.red);
		Debug.DrawLine (StuntStateMaster.instance.transform.position, StuntStateMaster.instance.transform.position + doRight * rayLen, Color.red);
		// Upper
		Vector3 uppLeft = pos;
		Vector3 uppRight = pos;
		uppLeft.y += offset;
		Debug.DrawLine (uppLeft, uppLeft + doLeft * rayLen, Color.red);
		uppRight.y += offset;
		Debug.DrawLine (uppRight, uppRight + doRight * rayLen, Color.red);

		// Lower
		Vector3 lowLeft = pos;
		Vector3 lowRight = pos;
		lowLeft.y -= offset;
		Debug.DrawLine (lowLeft, lowLeft + doLeft * rayLen, Color.red);
		lowRight.y -= offset;
		Debug.DrawLine (lowRight, lowRight + doRight * rayLen, Color.red);
	}
	#endregion

	#region Other Functions
	/// <summary>
	/// Only one side is handled per call, with left taking priority. A bounce needs state FLY
	/// and horizontal motion toward that side.
	/// </summary>
	void WallLogic (bool left, bool right, RaycastHit tempRay) {
		// Left Side
		if (left) {
			// "Hazzard" Death
			if (tempRay.collider.gameObject.layer == LayerMask.NameToLayer ("Hazzard")  && ssm.currentState.Name != StuntStateMaster.REST) {
				ssm.currentState.OnDeath ();
			}

			// Off The Grid
			if (tempRay.collider.gameObject.layer == LayerMask.NameToLayer ("Offblast") || tempRay.collider.gameObject.layer == LayerMask.NameToLayer ("Exit")) {
				ssm.currentState.Unavailable ();
			}

			// Truly
			if (StuntStateMaster.instance.currentState.Name == StuntStateMaster.FLY && StuntStateMaster.instance.currentState.direction.x < 0) {

				StuntStateMaster.fakeBurst = 100;
				StuntStateMaster.instance.currentState.direction = MathUtil.SetReflection (StuntStateMaster.instance.currentState.direction, tempRay.normal);
				StuntStateMaster.wallComboCount += 1;
			}

		} 
		// Right Side
		else if (right) {
			// "Hazzard" Death
			if (tempRay.collider.gameObject.layer == LayerMask.NameToLayer ("Hazzard")) {
				ssm.currentState.OnDeath ();
			}

			// Off The Grid
			if (tempRay.collider.gameObject.layer == LayerMask.NameToLayer ("Offblast") || tempRay.collider.gameObject.layer == LayerMask.NameToLayer ("Exit")) {
				ssm.currentState.Unavailable ();
			}

			// Truly
			if (StuntStateMaster.instance.currentState.Name == StuntStateMaster.FLY && StuntStateMaster.instance.currentState.direction.x > 0) {
				StuntStateMaster.fakeBurst = 100;
				StuntStateMaster.instance.currentState.direction = MathUtil.SetReflection (StuntStateMaster.instance.currentState.direction, tempRay.normal);
				StuntStateMaster.wallComboCount += 1;
			}


		}
	}
	#endregion
}
