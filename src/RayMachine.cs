/*
 * Holds stat references and an anchor array. Start and FixedUpdate do nothing.
 */
using UnityEngine;

public class RayMachine : MonoBehaviour 
{
	SpeedStats ss;
	UpgradeStats us;

	Vector3[] currentAnchor;
	
	// Use this for initialization
	public void Start () 
	{
		
	}
	
	public void FixedUpdate () 
	{	
	}

}
