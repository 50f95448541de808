using UnityEngine;

/// <summary>
/// Tutorial intro: the camera shakes, the player is moved right in BURST once the shake ends, and
/// control is given back on landing.
/// </summary>
public class TutorialStart : MonoBehaviour {

    bool once;
	// Use this for initialization
	void Start () {
        once = false;
        Camera.mainCamera.GetComponent<CameraControl>().setRumble(0.5f, 0.1f);
        PlayerStateMaster.sleepWalking = true;
        PlayerStateMaster.instance.currentState.SwapState(PlayerStateMaster.JETPACK);
        PlayerStateMaster.instance.rigidbody.useGravity = false;
        PlayerStateMaster.Floored = false;
	}
	
	void FixedUpdate () {

        // Until it is set, the switch to BURST waits for the camera to stop shaking and then
        // happens once.
        if (!once && !Camera.mainCamera.GetComponent<CameraControl>().rumble)
        {
            PlayerStateMaster.instance.states[PlayerStateMaster.BURST].direction = new Vector3(1f, 0f, 0f);//const RIGHT
            PlayerStateMaster.instance.currentState.SwapState(PlayerStateMaster.BURST);
            once = true;
        }

        if (PlayerStateMaster.Floored)
        {
            PlayerStateMaster.sleepWalking = false;
            this.enabled = false;
        }
        else
        {
            // Re-asserted every step because other code may clear sleepWalking before the player
            // lands.
            PlayerStateMaster.sleepWalking = true;
        }
	}
}
