/*
 * On Awake, moves the particle emitter to this object's position, raised by offSetY and 0.1
 * further along z.
 */
using UnityEngine;

public class PWoodsExit : MonoBehaviour {
	const float OFFSETZ = .1f;
	
	public float offSetY;
	Vector3 pos;
	// Use this for initialization
	void Awake() {
		pos = transform.position;
		pos.y += offSetY;
		pos.z = transform.position.z + OFFSETZ;
		particleEmitter.transform.position = pos;
	}
}
