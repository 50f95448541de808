using UnityEngine;

/// <summary>
/// Jitters this object's trail within rumbleRad of its position every MAXSKIP + 1 fixed steps.
/// </summary>
public class PRealElectric : MonoBehaviour 
{
    const int MAXSKIP = 10;
    int cycleSkip;

    public Material trailMat;
    bool once;

    TrailRenderer theTrail;
    float rumbleRad;
    Vector3 startPos;

	// Use this for initialization
	void Awake()
    {
        once = false;        
	}
	
	// Update is called once per frame
	void FixedUpdate () 
    {
        if (!once)
        {
            // cycleSkip starts at 0, so setup runs on the first fixed step.
            if (cycleSkip <= 0)
            {
                // Requires a TrailRenderer on the same object; without one every later step is
                // skipped.
                theTrail = GetComponent<TrailRenderer>();
                rumbleRad = 1;
                startPos = transform.position;
                theTrail.time = 0.5f;
                theTrail.startWidth = Random.Range(0.1f, 0.2f);
                theTrail.endWidth = 0;
                theTrail.material = trailMat;

                cycleSkip = 0;
                once = true;
            }
            else
            {
                cycleSkip--;
            }
        }
        else
        {
            if (theTrail != null)
            {
                if (cycleSkip <= 0)
                {
                    // The trail's transform is this object's transform, so each jump moves this
                    // object to within one unit on x and y of where it stood at setup.
                    theTrail.transform.position = startPos + new Vector3(Random.Range(-rumbleRad, rumbleRad), Random.Range(-rumbleRad, rumbleRad), 0);
                    cycleSkip = MAXSKIP;
                }
                else
                {
                    cycleSkip--;
                }
            }
        }
	}
}
