/*
 * Start places four glass particle effect copies from ParticleManager at this trigger. When the
 * player enters, it plays the glass break sound, hides the fake mansion, turns on emission for
 * those effects and deactivates itself.
 */
using UnityEngine;

public class TutorialFakeMansion : MonoBehaviour 
{
	public GameObject fakeMansion;

	private ParticleSystem[] particles;

	public void Start()
	{
		if(ParticleManager.instance != null)
		{
			GameObject g = ParticleManager.instance.GetFXWithCopy(FXID.GLASSA, transform.position, transform.rotation);
			particles = new ParticleSystem[4];
			particles[0] = g.GetComponent<ParticleSystem>();
			g = ParticleManager.instance.GetFXWithCopy(FXID.GLASSB, transform.position, transform.rotation);
			particles[1] = g.GetComponent<ParticleSystem>();
			g = ParticleManager.instance.GetFXWithCopy(FXID.GLASSC, transform.position, transform.rotation);
			particles[2] = g.GetComponent<ParticleSystem>();
			g = ParticleManager.instance.GetFXWithCopy(FXID.GLASSFRAME, transform.position, transform.rotation);
			particles[3] = g.GetComponent<ParticleSystem>();
		}
	}

	public void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player")
		{
			if(SoundManager.instance != null)
			{
				SoundManager.instance.PlayFX((int)SOUNDFX.GLASSBREAK);
			}

			fakeMansion.SetActiveRecursively(false);
			// Stays null if ParticleManager was missing in Start, in which case only the hiding
			// happens.
			if(particles != null)
			{
				foreach(ParticleSystem sys in particles)
				{
					sys.enableEmission = true;
				}
			}
			// Deactivating this object stops the trigger from firing again.
			gameObject.SetActiveRecursively(false);
		}
	}
}
