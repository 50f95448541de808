/*
 * Each physics step moves the particle system to the StuntStateMaster's x and y at depth zPos. It
 * sets the start rotation of new particles from the direction of that object's velocity, and tints
 * live particles red after a death and green otherwise.
 */
using UnityEngine;

public class PStuntTrail : MonoBehaviour {
	ParticleSystem.Particle[] gpart;
	private int len;
	public float zPos = 2.5f;
	
	void Start () {
		len = 100;
		// GetParticles fills at most this array's length, so only the first 100 live particles get
		// tinted.
		gpart = new ParticleSystem.Particle[len];
	}
	
	void FixedUpdate () {
		transform.position = new Vector3(StuntStateMaster.instance.transform.position.x, StuntStateMaster.instance.transform.position.y, zPos);
		len = particleSystem.GetParticles(gpart);
		int i = 0;
		float angle;
		
		if ( StuntStateMaster.instance.rigidbody.velocity.x > 0) {
			// Vector3.Angle is unsigned (0 to 180), so the sign comes from the x velocity. A
			// velocity of (1,1,0) gives 45°, about 0.785 rad, and (-1,1,0) gives -0.785.
			angle = Vector3.Angle(StuntStateMaster.instance.rigidbody.velocity, Vector3.up) * Mathf.Deg2Rad;		
		} else {
			angle = -Vector3.Angle(StuntStateMaster.instance.rigidbody.velocity, Vector3.up) * Mathf.Deg2Rad;	
		}

		particleSystem.startRotation = angle;
		
		i=0 ;
		while (i < len)
		{
			if (StuntStateMaster.instance.hasDied) {
				gpart[i].color = Color.red;
			} else {
				gpart[i].color = Color.green;
			}
			
			++i;
		}
	
		particleSystem.SetParticles(gpart, len);
	}
	
	
}
