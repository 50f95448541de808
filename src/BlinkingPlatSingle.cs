/*
 * Drives one platform through alternating phases. In the on phase its collider is solid and its
 * mesh grows back to the starting scale. In the off phase the collider is a trigger and the mesh
 * shrinks to zero. vanishTimer sets how long it stays on, returnTimer how long it stays off, and
 * initTimer delays the start. With repeatInitTimer set, that delay is applied again after every
 * vanish. While something stays inside the trigger, the collider is kept as a trigger even in the
 * on phase. Going off knocks a player clinging at this platform's position into the air.
 */
using UnityEngine;

public class BlinkingPlatSingle : MonoBehaviour {

	public float scaleSpeed = 5;

	[HideInInspector]
	public float vanishTimer;
	public float MaxReturnTimer;
	private float returnTimer;
	public bool startVanish;
	private float maxVanish;

	public float initTimer;


	private bool stay;
	private bool on;
	private bool off;
	
	private float maxInitTimer;
	public bool repeatInitTimer;
	private Vector3 mainScale;
	private Transform meshTrans;

	// Use this for initialization
	void Awake () {
		stay = false;
		on = true;
		off = false;
		maxInitTimer = initTimer;
		// maxVanish and maxInitTimer keep the configured lengths, because the live timers count
		// down in place.
		maxVanish = vanishTimer;
		meshTrans = GetComponentInChildren<Transform> ();

		// The scale that ResSize grows back toward.
		mainScale = meshTrans.localScale;


		// Starts flat and non-solid, but on is true, so after initTimer the on branch makes it
		// solid and grows it in.
		if (startVanish) {
			collider.isTrigger = true;
			meshTrans.localScale = new Vector3(0,0,1);
		}
		else
			collider.isTrigger = false;
	}
	
	void FixedUpdate () {
		if (initTimer > 0) {
			initTimer -= Time.deltaTime;
			return;
		} else {
			// An occupant keeps the collider a trigger, so the platform never turns solid around
			// it.
			if(stay){
				if(on){
					if(!collider.isTrigger)
						collider.isTrigger = true;
				}
				else if(off){
					if(!collider.isTrigger){
						collider.isTrigger = true;
						CheckCling();
					}
				}
			}
			else if(on){
				// Turning solid only happens when coming back from a trigger, so the blink sound
				// plays once per return and only when the renderer is visible.
				if(collider.isTrigger){
					collider.isTrigger = false;
					if(SoundManager.instance != null && GetComponentInChildren<Renderer>().isVisible)
						SoundManager.instance.PlayFXWithCounter((int)SOUNDFX.BLINK,3);
				}
			}
			else if(off){
				if(!collider.isTrigger){
					collider.isTrigger = true;
					CheckCling();
				}
			}

			if(on){
				ResSize (true);
				// Once the time is used up, the timer is reset to maxVanish and then lowered by
				// one step below. For example, with maxVanish 2 and a step of 0.02, the next on
				// phase lasts about 100 steps.
				if(vanishTimer <= 0){
					on = false;
					off = true;
					returnTimer = MaxReturnTimer;
					vanishTimer = maxVanish;
					if(SoundManager.instance != null && GetComponentInChildren<Renderer>().isVisible)
						SoundManager.instance.PlayFXWithCounter((int)SOUNDFX.BLINK,3);
					if(repeatInitTimer)
						initTimer = maxInitTimer;
				}

				vanishTimer -= Time.deltaTime;
			}
			else if(off){
				// After switching back on, the rest of this branch still runs once, shrinking for
				// one more step before the on branch regrows it.
				if(returnTimer <= 0){
					on = true;
					off = false;
					returnTimer = MaxReturnTimer;
				}
			
				// The collider was already made a trigger above, where the cling check runs once per
				// vanish, so this finds it solid no more.
				if(!collider.isTrigger){
					collider.isTrigger = true;
					CheckCling();
				}
			
				returnTimer -= Time.deltaTime;
				ResSize(false);
			}

		}
	}


	void CheckCling(){
		// Only a player in the CLING state whose cling collider sits exactly at this platform's
		// position is affected.
		if (PlayerStateMaster.clingCollider != null && PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.CLING && PlayerStateMaster.clingCollider.transform.position == transform.position)
			PlayerStateMaster.instance.currentState.SwapState(PlayerStateMaster.AIR);
	}

	void ResSize(bool apear){
		if (apear) {
			// Grows until both axes reach their starting size, each stopping there.
			if(meshTrans.localScale.x < mainScale.x || meshTrans.localScale.y < mainScale.y)
				meshTrans.localScale = new Vector3(Mathf.Min(meshTrans.localScale.x + Time.deltaTime * scaleSpeed, mainScale.x) ,Mathf.Min(meshTrans.localScale.y + Time.deltaTime * scaleSpeed, mainScale.y),0.1f);
		}	
		else{
			// Shrinks while either axis is above zero, each stopping at zero, and snaps to zero once
			// both reach it.
			if(meshTrans.localScale.x > 0 || meshTrans.localScale.y > 0)
				meshTrans.localScale = new Vector3(Mathf.Max(meshTrans.localScale.x - Time.deltaTime * scaleSpeed, 0),Mathf.Max(meshTrans.localScale.y - Time.deltaTime * scaleSpeed, 0),0.1f);
			else
				meshTrans.localScale = new Vector3(0,0,0.1f);
		}
	}

	/// <summary>
	/// Any collider staying in the trigger counts, and leaving clears the flag.
	/// </summary>
	void OnTriggerStay(){
		stay = true;
	}
	void OnTriggerExit(){
		stay = false;
	}
}
