using UnityEngine;

/// <summary>
/// Not yet wired to ParticleManager; amount is not used.
/// </summary>
public class LabParticleCaller : MonoBehaviour {

    const int amount = 30;
	void Awake()
    {
        if (ParticleManager.instance != null)
        {
            
        }
    }
}
