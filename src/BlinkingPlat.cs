/*
 * Shows or hides a platform by making its collider solid or a trigger and scaling its mesh. Each
 * FixedUpdate, ColliderCheck reads on, which BlinkingGroup sets. While something overlaps the
 * trigger (stay), the collider stays a trigger whatever on is, so the platform cannot turn solid
 * around it. Otherwise on makes it solid and grows the mesh, and off makes it a trigger and
 * shrinks the mesh. Each time the collider becomes a trigger, CheckCling moves a player clinging
 * to this platform into the air state.
 */
using UnityEngine;

public class BlinkingPlat : MonoBehaviour {
	public float vanishTimer;
	public float MaxReturnTimer;
	public bool startVanish;
	private float returnTimer;
	public float initTimer;
	public bool repeatInitTimer;
	private bool stay;
	public bool on;
	public bool off;
	private bool lastFrame;
	private Renderer rendering;
	private Vector3 mainScale;
	private Transform meshTrans;
	public float scaleSpeed = 5f;
	
	void Awake() {
		stay = false;	
		on = true;
		off = false;
		lastFrame = on;
		rendering = GetComponentInChildren<Renderer>();
		
		// The renderer is switched only here, so after Awake visibility comes from the mesh scale
		// alone.
		if (startVanish) {
			collider.isTrigger = true;
			rendering.enabled = false;
		} else {
			collider.isTrigger = false;
			rendering.enabled = true;
		}
		// GetComponentInChildren searches this GameObject first, so this returns the object's own
		// Transform.
		meshTrans = GetComponentInChildren<Transform>();
		mainScale = meshTrans.localScale;

	}

	void FixedUpdate () {
		ColliderCheck();
	}

	private void ColliderCheck() {
		// Anything inside the trigger keeps it passable, whether the platform is on or off.
		if (stay) {
			if (on) {
				if (!collider.isTrigger) {
					collider.isTrigger = true;
					CheckCling();
				}
			} else {
				if (!collider.isTrigger) {
					collider.isTrigger = true;
					CheckCling();
				}
			}
		} else {
			if (on) {
				if (collider.isTrigger) {
					collider.isTrigger = false;
				}
				ResSize(true);
			} else {
				if (!collider.isTrigger) {
					collider.isTrigger = true;
					CheckCling();
				}
				ResSize(false);
			}
		}
		lastFrame = on;
	}

	private void CheckCling() {
		// The player counts as clinging to this platform only if the cling collider's position
		// exactly equals this transform's position.
		if (PlayerStateMaster.clingCollider != null && PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.CLING && PlayerStateMaster.clingCollider.transform.position == transform.position) {
			PlayerStateMaster.instance.currentState.SwapState(PlayerStateMaster.AIR);
		}
	}
	
	private void ResSize ( bool apear) {
		if (apear) {
			// Grows both axes by scaleSpeed per second, each stopping at its original scale. z is
			// always forced to .1.
			if (meshTrans.localScale.x < mainScale.x || meshTrans.localScale.y < mainScale.y) {
				meshTrans.localScale = new Vector3(Mathf.Min(meshTrans.localScale.x + Time.deltaTime * scaleSpeed, mainScale.x), Mathf.Min(meshTrans.localScale.y + Time.deltaTime * scaleSpeed, mainScale.y), .1f);
			}
        } else if (meshTrans.localScale.x > 0 || meshTrans.localScale.y > 0) {
			// Shrinks while either axis is above zero, each stopping at zero. At scaleSpeed 5 with
			// 0.02 s steps, that is 0.1 per step, so 1 reaches 0 in 10 steps.
			meshTrans.localScale = new Vector3(Mathf.Max(meshTrans.localScale.x - Time.deltaTime * scaleSpeed, 0), Mathf.Max(meshTrans.localScale.y - Time.deltaTime * scaleSpeed, 0), .1f);
        } else {
             // Both axes are already at or below zero, so the scale is simply pinned to zero.
             meshTrans.localScale = new Vector3(0, 0, .1f);
        }
	}
	
	/// <summary>
	/// Declared without a parameter, so overlap with any collider sets stay, not just the player's.
	/// </summary>
	void OnTriggerStay () {
		stay = true;
	}

	void OnTriggerExit () {
		stay = false;
	}
}
