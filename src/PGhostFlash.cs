/*
 * Starts at the player's position, then follows the StuntStateMaster instance's position each
 * fixed step.
 */
using UnityEngine;

public class PGhostFlash : MonoBehaviour 
{   
	// Use this for initialization
	void Awake () 
    {
        transform.position = PlayerStateMaster.instance.transform.position;
	}
	
	void Start () 
    {
	
	}

    void FixedUpdate()
    {
        transform.position = StuntStateMaster.instance.transform.position;
    }
}
