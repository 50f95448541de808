/*
 * Stops the music when the player enters the trigger, then deactivates this object and its
 * children so it fires once; the editor draws it as a black cube.
 */
using UnityEngine;

public class MusicTrigger : MonoBehaviour {

    void OnDrawGizmos()
    {
        Gizmos.color = Color.black;
        Gizmos.DrawCube(transform.position, transform.localScale);
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            if (SoundManager.instance != null)
            {
                SoundManager.instance.StopMusic();
            }
            this.gameObject.SetActiveRecursively(false);
        }
    }
}
