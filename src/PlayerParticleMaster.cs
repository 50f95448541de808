/*
 * Keeps this object on the player every frame and drives two run dust emitters from the current
 * state. While in RUN, positive direction.x turns on only runParticleLeft and negative turns on
 * only runParticleRight. Any other state, enabling, or a level load turns both off.
 */
using UnityEngine;

public class PlayerParticleMaster : MonoBehaviour 
{
	public ParticleSystem runParticleLeft;
	public ParticleSystem runParticleRight;

	void OnEnable()
	{
		TurnEmmision(false,false);
	}

	void OnLevelWasLoaded()
	{
		TurnEmmision(false,false);
	}

	void FixedUpdate()
	{

	}

	void Update () 
	{
		if(PlayerStateMaster.instance != null)
		{
			transform.position = PlayerStateMaster.instance.transform.position;
			if(PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.RUN)
			{
				// With direction.x exactly 0 in RUN, both emitters keep their previous state.
				if(PlayerStateMaster.instance.currentState.direction.x > 0)
				{
					TurnEmmision(true,false);
				}

				if(PlayerStateMaster.instance.currentState.direction.x < 0)
				{
					TurnEmmision(false,true);
				}
			}
			else
			{
				TurnEmmision(false,false);
			}



		}
	}



	void TurnEmmision(bool leftOn, bool rightOn)
	{
		runParticleLeft.enableEmission = leftOn;
		runParticleRight.enableEmission = rightOn;
	}
}
