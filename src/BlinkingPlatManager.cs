/*
 * Keeps a set of blinking groups cycling: during the start delay every group is forced off, and
 * afterwards, once every group reports off, a cooldown runs and then all groups are switched back
 * on together. Each step it only reads and writes the groups' groupOn and setOn flags. An empty
 * array counts as all off, since zero equals zero.
 */
using UnityEngine;

public class BlinkingPlatManager : MonoBehaviour {

	private float maxCooldownTimer;
	public float cooldownTimer;

	public BlinkingGroup[] blinkGroup;
	private int maxGroups;
	private int currentAmountOff;

	public float initTimer;
	private bool hadInitTimer;

	// Use this for initialization
	void Awake () {
		maxGroups = blinkGroup.Length;
		currentAmountOff = 0;
		// Saved so the cooldown can be restored to its Inspector value after each full cycle.
		maxCooldownTimer = cooldownTimer;
	}
	
	void FixedUpdate () {
		if (initTimer > 0) {
			SetGroupOn (false);
			initTimer -= Time.deltaTime;
			// Marks that the delay ran, so the step after it expires turns every group on exactly
			// once.
			hadInitTimer = true;
			return;
		}
		else if (hadInitTimer) {
			SetGroupOn (true);
			hadInitTimer = false;
		}

		for (int i = 0; i < blinkGroup.Length; i++) {
			if(!blinkGroup[i].groupOn)
				currentAmountOff++;
		}

		if (currentAmountOff == maxGroups) {
			if(cooldownTimer <= 0){
				SetGroupOn(true);
				cooldownTimer = maxCooldownTimer;
			}
			else{
				cooldownTimer -= Time.deltaTime;
			}
		}

		// The count is rebuilt from zero every step, and without this reset it would grow past
		// maxGroups and never match again.
		currentAmountOff = 0;
	}

	void SetGroupOn(bool on){
		if (on) {
			for(int i = 0; i < blinkGroup.Length; i++){
				blinkGroup [i].groupOn = true;
				blinkGroup [i].setOn = true;
			}
		} else {
			for(int i = 0; i < blinkGroup.Length; i++){
				blinkGroup [i].groupOn = false;
				blinkGroup [i].setOn = false;
			}
		}
	}
}
