/*
 * Moves this object to pointerPos each fixed step, so it sits wherever pointerPos was last set.
 */
using UnityEngine;

public class PBulletLineUpdate : MonoBehaviour 
{
    public Vector3 pointerPos;

	void FixedUpdate () 
    {
        transform.position = pointerPos;
	}
}
