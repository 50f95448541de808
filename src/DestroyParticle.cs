/*
 * Counts deathTimer down each fixed step and destroys its game object immediately once the timer
 * reaches 0 or less.
 */
using UnityEngine;

public class DestroyParticle : MonoBehaviour 
{
    public float deathTimer;
    
    // Use this for initialization
	void Start () 
    {

	}
    void Death()
    {
        DestroyImmediate(gameObject);
    }
	void FixedUpdate () 
    {
        if (deathTimer <= 0)
            Death();
        else
            deathTimer -= Time.deltaTime;
	}


}
