/*
 * Drives a list of BlinkingPlat objects as one group. While groupOn holds, FixedUpdate switches
 * them all on once when setOn is true, counts offTimer down, then switches them all off, clears
 * groupOn and restores the timer. A blink sound plays at each switch if a SoundManager instance
 * exists and at least one platform renderer is visible. A new cycle needs groupOn set true again,
 * with setOn true to turn the platforms on.
 */
using UnityEngine;

public class BlinkingGroup : MonoBehaviour {
	public bool groupOn, setOn;
	private float maxoffTimer;
	public float offTimer;
	public BlinkingPlat[] blinkers;
	private bool inScreen;
	private Renderer[] groupRender;
	

	void Awake() {
		groupOn = true;
		setOn = true;
		// Holds the inspector's offTimer value so the countdown can be restored after each
		// switch-off.
		maxoffTimer = offTimer;
		inScreen = false;
		groupRender = new Renderer[blinkers.Length];
		
		for (int i=0; i<blinkers.Length; i++) {
			groupRender[i] = blinkers[i].GetComponentInChildren<Renderer>();
		}
	}
	
	void FixedUpdate () {
		if (groupOn) {
			if (setOn) {
				TurnOn();
				setOn = false;
			}
			
			offTimer -= Time.deltaTime;
			if (offTimer <= 0) {
				for ( int i=0; i < blinkers.Length; i++) {
					blinkers[i].on = false;
					
					// The off sound plays only if any platform was on screen when it switched off;
					// inScreen is cleared after the check.
					if (blinkers[i].GetComponentInChildren<Renderer>().isVisible) {
						inScreen = true;
					}
				}
					groupOn = false;
					offTimer = maxoffTimer;
					if (SoundManager.instance != null && inScreen) {
						SoundManager.instance.PlayFX((int)SOUNDFX.BLINK);
					}
					inScreen = false;
			}
		}
	}

	private void TurnOn() {
		for (int i=0; i < blinkers.Length; i++) {
			blinkers[i].on = true;
		}
		
		// Records only whether any cached renderer is visible; the later renderers do not change
		// the result.
		bool foundFirst = false;
		for (int i=0; i<groupRender.Length; i++) {
			if (!foundFirst && groupRender[i].isVisible) {
				foundFirst = true;
			}
		}

		if (SoundManager.instance != null && foundFirst) {
			SoundManager.instance.PlayFXWithCounter((int)SOUNDFX.BLINK, 1);
		}
	}
}
