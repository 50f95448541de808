using UnityEngine;

/// <summary>
/// Body not yet wired to ParticleManager.
/// </summary>
public class KillerFloorParticleCaller : MonoBehaviour {

	void Awake()
    {
        if (ParticleManager.instance != null)
        {
            
        }
    }
}
