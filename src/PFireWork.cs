/*
 * Rises straight up from its starting point at speed units per second, held at z 1, and destroys
 * itself after covering currentRange units.
 */
using UnityEngine;

public class PFireWork : MonoBehaviour 
{
    public float speed;

    Vector3 pos;

    public float minRange;
    public float maxRange;

    float currentRange;

	// Use this for initialization
	void Start () 
    {
        pos = transform.position;
        // The float Random.Range includes both ends, so the distance falls between minRange and
        // maxRange + 1; for example, 5 and 10 give 5 to 11 units.
        currentRange = UnityEngine.Random.Range(minRange, maxRange + 1);
	}
	
	// Update is called once per frame
	void FixedUpdate () 
    {
	    if (currentRange <= 0)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            currentRange -= Time.deltaTime * speed;
            pos.y += Time.deltaTime * speed;
            pos.z = 1;

            transform.position = pos;
        }
	}

    
}
