using UnityEngine;

/// <summary>
/// Keeps the fireflies centred on the screen at depth 1.
/// </summary>
public class PFirefly : MonoBehaviour 
{
    Vector3 pos;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () 
    {
        pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, 0));
        pos.z = 1;
        transform.position = pos;
	}
}
