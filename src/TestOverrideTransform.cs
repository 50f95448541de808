using UnityEngine;

/// <summary>
/// Forces a named descendant's local rotation every LateUpdate, after animation has run.
/// </summary>
public class TestOverrideTransform : MonoBehaviour {

	public string tName;
	public Vector3 rot;
	public bool startWithCurrentRotation;
	private Transform toOverride;
	// Use this for initialization
	void Start () 
	{
		Transform[] ts = GetComponentsInChildren<Transform>();
		foreach(Transform t in ts)
		{
			// If several descendants share the name, the last one found wins.
			if(t.name == tName)
			{
				toOverride = t;
			}
		}
		if(startWithCurrentRotation)
		{
			// Read as a local rotation, as LateUpdate writes it back.
			rot = toOverride.localEulerAngles;
		}
		
	}

	void LateUpdate()
	{
		toOverride.localEulerAngles = rot;
	}
}
