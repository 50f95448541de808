using UnityEngine;

/// <summary>
/// Start has no body; the component does nothing.
/// </summary>
public class LoadBossLv : MonoBehaviour {

	// Use this for initialization
	void Start () {
    }
}
