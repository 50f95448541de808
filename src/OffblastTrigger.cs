/*
 * Handles the player entering this trigger. It flashes brighter for maxTimeLight seconds, turns
 * the player's gravity on and publishes its energy and up direction through static fields, then
 * plays a push sound. Because direction and offblastEnergy are static, the trigger entered last
 * sets them for all readers.
 */
using UnityEngine;

public class OffblastTrigger : MonoBehaviour
{
    public float energy;
    public static Vector3 direction;
    private Color tempColor;
    private Color mainColor;

    private Renderer tempRender;
    public float maxTimeLight = 0.4f;
    private float offTimer;

	void Awake () 
	{
        tempRender = GetComponentInChildren<Renderer>();
        mainColor = tempRender.material.color;
        offTimer = 0f;
        // The flash color adds 0.5 to each of red, green and blue and keeps alpha, so channels can
        // go past 1.
        tempColor = new Color(tempRender.material.color.r + 0.5f, tempRender.material.color.g + 0.5f, tempRender.material.color.b + 0.5f, tempRender.material.color.a);
	}

    void FixedUpdate()
    {
        // The base color is reapplied every step once the timer is out, so a flash lasts about
        // maxTimeLight after the latest entry.
        if (offTimer <= 0f)
        {
            tempRender.material.color = mainColor;
        }
        else
        {
            offTimer -= Time.deltaTime;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            offTimer = maxTimeLight;
            tempRender.material.color = tempColor;

            if (!PlayerStateMaster.instance.rigidbody.useGravity)
            {
                PlayerStateMaster.instance.rigidbody.useGravity = true;
            }

            // An energy of 0 means the player's offblastExplosion value is used. It is stored in
            // energy, so later entries reuse it.
            if(energy == 0)
            { 
                energy = PlayerStateMaster.instance.ss.offblastExplosion;
            }

            PlayerStateMaster.offblastEnergy = energy;
            direction = transform.up;

            if (SoundManager.instance != null)
            {
                int n = -1;
                
                // n ends as 2, so only the BUMPER3 case of the switch below runs.
                n = 2;

                //if a push sound is already playing, the new one would make it fade out too early
                //so stop them
                if (SoundManager.instance.IsFxPlaying((int)SOUNDFX.BUMPER) && SoundManager.instance.GetClipTimer((int)SOUNDFX.BUMPER) >= 0.1f)
                {
                    SoundManager.instance.StopFX((int)SOUNDFX.BUMPER);
                }

                if (SoundManager.instance.IsFxPlaying((int)SOUNDFX.BUMPER2))
                {
                    Debug.Log(SoundManager.instance.GetClipTimer((int)SOUNDFX.BUMPER2));
                    // Only clips that have played for at least 0.1 seconds are stopped; a clip
                    // that has just started keeps playing.
                    if (SoundManager.instance.GetClipTimer((int)SOUNDFX.BUMPER2) >= 0.1f)
                    {
                        SoundManager.instance.StopFX((int)SOUNDFX.BUMPER2);
                    }
                }

                if (SoundManager.instance.IsFxPlaying((int)SOUNDFX.BUMPER3) && SoundManager.instance.GetClipTimer((int)SOUNDFX.BUMPER3) >= 0.1f)
                {
                    SoundManager.instance.StopFX((int)SOUNDFX.BUMPER3);
                }

                switch (n)
                {
                    case 0:
                        n = (int)SOUNDFX.BUMPER;
                        SoundManager.instance.PlayFXWithCounter(n, 1);
                        break;
                    case 1:
                        n = (int)SOUNDFX.BUMPER2;
                        SoundManager.instance.PlayFXWithCounter(n, 1);
                        break;
                    case 2:
                        n = (int)SOUNDFX.BUMPER3;
                        SoundManager.instance.PlayFXWithCounter(n, 1);
                        break;
                }
            }
        }
    }
}
