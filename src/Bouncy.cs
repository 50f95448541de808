/*
 * Keeps this particle emitter on the player at z 1, emitting only during OFFBLAST, with particle
 * velocity set to the player's velocity divided by VELSCALE.
 */
using UnityEngine;

public class Bouncy : MonoBehaviour 
{
	const float VELSCALE = 1.5f;

	Vector3 pos;

	void Start()
	{
	}
	
	void FixedUpdate () 
	{
		if ( PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.OFFBLAST )
			particleEmitter.emit = true;
		else
			particleEmitter.emit = false;

		pos = PlayerStateMaster.instance.transform.position;
		pos.z = 1;

		transform.position = pos;
		particleEmitter.localVelocity = PlayerStateMaster.instance.rigidbody.velocity / VELSCALE;
	}
}
