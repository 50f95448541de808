/*
 * Shows a trigger volume in the editor. When an object tagged Player enters it, it calls Shoot and
 * deactivates its own game object, so it gets no further entries.
 */
using UnityEngine;

public class FireWorkTrigger : MonoBehaviour {

    public GameObject[] fireArr;

	// Use this for initialization
	void Awake () 
    {
	
	}
    void OnDrawGizmos()
    {
        Gizmos.color = Color.black;
        Gizmos.DrawCube(transform.position, transform.localScale);

        // Every fireArr entry must be assigned, or reading its transform throws while gizmos draw.
        for (int i = 0; i < fireArr.Length; i++)
        {
            Gizmos.color = Color.black;
            Gizmos.DrawSphere(fireArr[i].transform.position, 1);
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            Shoot();
            
            gameObject.active = false;
        }
    }

    void Shoot()
    {
        for (int i = 0; i < fireArr.Length; i++)
        {
            if (ParticleManager.instance != null)
            {
            }
        }
    }

}
