using UnityEngine;

/// <summary>
/// Shows a gathering effect at the player while a burst is charging and not cancelled, except in
/// burst, death or warp states.
/// </summary>
public class PEnergyGather : MonoBehaviour
{
    ParticleRenderer pRender;

	// Use this for initialization
	void Start () 
    {
        pRender = GetComponent<ParticleRenderer>();
	}
	
	// Update is called once per frame
	void FixedUpdate () 
    {
        if (PlayerStateMaster.chargeBurst && !PlayerStateMaster.cancelBurst &&
            PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.BURST &&
            PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.DEATH &&
            PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.WARP)
        {
            particleEmitter.emit = true;
            // The int overload gives a length scale of 1, 2 or 3 each step, which flickers the
            // streaks.
            pRender.lengthScale = UnityEngine.Random.Range(1, 4);
        }
        else
            particleEmitter.emit = false;

        transform.position = PlayerStateMaster.instance.transform.position;
	}
}
