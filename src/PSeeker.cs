/*
 * Stops this particle system softly. TurnOffSeeker halts emission, and 0.15 seconds of fixed steps
 * later ResetSeeker deactivates the object and its children, clears leftover particles and turns
 * emission back on for the next activation.
 */
using UnityEngine;

public class PSeeker : MonoBehaviour 
{
    float shutdownTimer;
    bool shutdown;
	// Use this for initialization
	void Start () 
    {
        shutdownTimer = 0.15f;
        shutdown = false;
	}
	
	// Update is called once per frame
	void FixedUpdate () 
    {
	    if (shutdown)
        {
            if (shutdownTimer <= 0)
            {
                ResetSeeker();
            }
            else
            {
                shutdownTimer -= Time.deltaTime;
            }
        }
	}

    public void TurnOffSeeker()
    {
        shutdown = true;
        particleSystem.enableEmission = false;
    }

    void ResetSeeker()
    {
        // The timer and flag are restored before deactivation, because FixedUpdate stops running
        // once the object is inactive.
        shutdownTimer = 0.15f;
        shutdown = false;
        gameObject.SetActiveRecursively(false);
        particleSystem.Clear();
        particleSystem.enableEmission = true;
    }
}
