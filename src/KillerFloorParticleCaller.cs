using UnityEngine;

/// <summary>
/// Awake checks for ParticleManager and does nothing else.
/// </summary>
public class KillerFloorParticleCaller : MonoBehaviour {

	void Awake()
    {
        if (ParticleManager.instance != null)
        {
            
        }
    }
}
