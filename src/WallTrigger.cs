/*
 * Draws a black editor cube over its bounds and disables itself when a collider tagged TheWall
 * enters.
 */
using UnityEngine;

public class WallTrigger : MonoBehaviour {
 
    void OnDrawGizmos()
    {
        Gizmos.color = Color.black;
        Gizmos.DrawCube( transform.position,transform.localScale );
    }
    public void OnTriggerEnter(Collider col)
    {
        if(col.tag == "TheWall")
        {
            enabled = false;
        }
    }
}
