/*
 * Places this object 50 units to Mandragora's right, then moves toward its x at 60 units per
 * second while tracking its y. If Mandragora stays still, it arrives in about 0.83 s.
 */
using UnityEngine;

public class ManSpikeKill : MonoBehaviour {
	
	GameObject mandy;
	float speed = 60;
	float timer = 5;
	void Start () {
		mandy = GameObject.Find ("Mandragora");
		transform.position = new Vector3 (mandy.transform.position.x + 50, mandy.transform.position.y, transform.position.z);
	}
	
	void FixedUpdate ()
	{
		// MoveTowards never overshoots its target, so the exact x comparison below can succeed.
		transform.position = new Vector3 (Mathf.MoveTowards (transform.position.x, mandy.transform.position.x, Time.deltaTime * speed), mandy.transform.position.y, transform.position.z);
		// After reaching it, waits 5 seconds, then swaps the player to DEATH every step.
		if (transform.position.x == mandy.transform.position.x)
		{
			if(timer <= 0)
				PlayerStateMaster.instance.currentState.SwapState(PlayerStateMaster.DEATH);
			else
				timer -= Time.deltaTime;
		}

	
	}


		
}
