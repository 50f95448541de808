/*
 * Makes a floor tile crumble after a player touches it. The touch spawns a dust effect and a sound
 * once and starts vanishTimer counting down. When the timer runs out, the tile loses its collider
 * and renderer, and its child debris object is switched on.
 */
using UnityEngine;

public class Desintegrator : MonoBehaviour 
{
    public float vanishTimer;
    public bool vanish;

    private DesintegratorParticles dParts;

    public Renderer tile;

    private PDebrisDirt particle;
    void Start()
    {
        vanish = false;
        dParts = GetComponentInChildren<DesintegratorParticles>();
        // The debris stays hidden until the tile vanishes; it is found once here and reused in
        // Update.
        dParts.gameObject.SetActiveRecursively(false);
    }

    void Update()
    {
        if (vanish)
        {
            // particle is never reset after the first spawn, so the effect and the sound start
            // only once for this tile. The effect also keeps a link back to this tile.
            if((ParticleManager.instance != null) && (particle == null))
            {
                GameObject part = ParticleManager.instance.GetFXWithCopy(FXID.LOOSEFLOOR,transform.position,Quaternion.identity);
                particle = part.GetComponent<PDebrisDirt>();
                particle.floor = this;

                if (SoundManager.instance != null)
                {
                    SoundManager.instance.PlayFX((int)SOUNDFX.LOOSEFLOOR, 0.5f);
                }
            }

            if (vanishTimer <= 0f)
            {
                // A player clinging to this tile is released to AIR, so they do not stay
                // held by a tile with no collider.
                if ((PlayerStateMaster.clingCollider != null) && (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.CLING))
                {
                    // The cling collider is tied to this tile only by exact equality of positions.
                    if (PlayerStateMaster.clingCollider.transform.position == transform.position)
                    {
                        PlayerStateMaster.instance.currentState.SwapState(PlayerStateMaster.AIR);
                    }
                }
                vanish = false;
                collider.enabled = false;
                tile.enabled = false;
                dParts.gameObject.SetActiveRecursively(true);
            }
            else
            {
                // The countdown runs only after a touch; a vanishTimer of 0 or less makes the tile
                // vanish on the first Update after the touch.
                vanishTimer -= Time.deltaTime;
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
            vanish = true;
        }
    }

}
