/*
 * Moves the limit object to finalPos whenever the player enters this trigger.
 */
using UnityEngine;

public class SetLimitPos : MonoBehaviour {

    public GameObject limit;
    public Vector3 finalPos;

	void Awake () {
	}
	
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            limit.transform.position = finalPos;
        }
    }
}
