/*
 * Flips the particle animator's sizeGrow between -0.1 and +0.1 every maxGrow (2) seconds, counted
 * in fixed steps, so the particles swell and shrink in turns; Start sets their emit size to 0.5.
 */
using UnityEngine;

public class PBubble : MonoBehaviour 
{
    bool shrink;

    float maxGrow = 2f;

    ParticleAnimator pAnim;
    float swapTimer;

    int repeat;

    // Use this for initialization
	void Start () 
    {
        shrink = false;

        pAnim = GetComponent<ParticleAnimator>();

        particleEmitter.maxSize = 0.5f;
        particleEmitter.minSize = 0.5f;

        // The int Range excludes 3, so repeat starts at 1 or 2; each swap lowers it by one.
        repeat = UnityEngine.Random.Range(1, 3);
    }
	
	// Update is called once per frame
	void FixedUpdate () 
    {	
        if (shrink)
        {
            swapTimer += Time.deltaTime;
            if (swapTimer >= maxGrow)
            {
                shrink = false;
                swapTimer = 0;
                // Leaving the shrink state sets negative growth, and entering it sets positive
                // growth.
                pAnim.sizeGrow = -0.1f;
                repeat--;
            }
        }
        else
        {
            swapTimer += Time.deltaTime;
            if (swapTimer >= maxGrow)
            {
                swapTimer = 0;
                shrink = true;
                pAnim.sizeGrow = 0.1f;
                repeat--;
            }
        }
	}
}
