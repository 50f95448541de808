using UnityEngine;

/// <summary>
/// Awake checks for ParticleManager and does nothing else; amount is not used.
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
