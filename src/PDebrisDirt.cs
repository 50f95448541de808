/*
 * Turns three debris particle systems on while floor.vanish is true and off otherwise, checking
 * once per frame after the updates.
 */
using UnityEngine;

public class PDebrisDirt : MonoBehaviour {

    public Desintegrator floor;
    public ParticleSystem[] debris;
    
    void Awake()
    {
        // debris needs at least three entries, and any beyond the third are left alone. Awake and
        // Start both switch emission off, so nothing shows before the first LateUpdate.
        debris[0].enableEmission = false;
        debris[1].enableEmission = false;
        debris[2].enableEmission = false;
    }

	// Use this for initialization
	void Start () 
    {
        debris[0].enableEmission = false;
        debris[1].enableEmission = false;
        debris[2].enableEmission = false;
	}
	
	// Update is called once per frame
	void LateUpdate () 
    {
	    if (floor.vanish)
        {
            debris[0].enableEmission = true;
            debris[1].enableEmission = true;
            debris[2].enableEmission = true;
        }
        else
        {
            debris[0].enableEmission = false;
            debris[1].enableEmission = false;
            debris[2].enableEmission = false;
        }
	}
}
