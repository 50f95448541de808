/*
 * Draws a white solid cube, scaled by local scale, at the object in the editor.
 */
using UnityEngine;

public class DoorGizmo : MonoBehaviour {

	void OnDrawGizmos(){
        Gizmos.color = Color.white;
        Gizmos.DrawCube(transform.position , transform.localScale);
	}
}
