/*
 * Keeps a trail at the player's position. While the player's burst renderer is on, the trail's
 * time is held at 0.5 seconds; once the renderer is off, the time eases to 0.
 */
using UnityEngine;

public class PBurstFlash : MonoBehaviour 
{
    public TrailRenderer trail;

    float timer;

    public float maxTimer;

	// Use this for initialization
	void Start () 
    {
        timer = 0;
	}
	
	// Update is called once per frame
	void FixedUpdate () 
    {
        transform.position = PlayerStateMaster.instance.transform.position;
    }

    void LateUpdate()
    {
        if (PlayerStateMaster.instance.burstRender.enabled)
        {
            timer = 0;

            trail.time = 0.5f;
        }
        else if (!PlayerStateMaster.instance.burstRender.enabled)
        {
            timer += Time.deltaTime;

            // Lerp clamps the growing timer to 1, so the trail reaches 0 one second after the
            // burst ends; each earlier frame cuts a growing share of the remaining time.
            trail.time = Mathf.Lerp(trail.time, 0, timer);
        }
    }
}
