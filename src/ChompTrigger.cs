using UnityEngine;
using System.Globalization;


public class ChompTrigger : MonoBehaviour {

	public float chompDist;
	public float chompSpeed;

	// Use this for initialization
	void Start () {
		// Packs speed and distance into the collider's name with an invariant decimal point, so a
		// speed of 2.5 and a distance of 10 give "2.5,10".
		collider.name = chompSpeed.ToString (CultureInfo.InvariantCulture) + "," + chompDist.ToString (CultureInfo.InvariantCulture);
	}

	void OnDrawGizmos(){
		Gizmos.color = Color.red;
		Gizmos.DrawCube (transform.position, transform.localScale);

	}
}
