using UnityEngine;

/// <summary>
/// Emits only while the player's state name is BURST, and always sits at the player's position.
/// </summary>
public class PBurstUpdate : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () 
    {
       if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST)
       {
           particleEmitter.emit = true;
       }
       else
       {
           particleEmitter.emit = false;
       }
       particleEmitter.transform.position = PlayerStateMaster.instance.transform.position;
	}
}
