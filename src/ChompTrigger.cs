using UnityEngine;


public class ChompTrigger : MonoBehaviour {

	public float chompDist;
	public float chompSpeed;

	// Use this for initialization
	void Start () {
		((Collider)collider).name = (chompSpeed).ToString () + "," + (chompDist).ToString ();
	}

	void OnDrawGizmos(){
		Gizmos.color = Color.red;
		Gizmos.DrawCube (transform.position, transform.localScale);

	}
}
