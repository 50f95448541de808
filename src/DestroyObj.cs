using UnityEngine;

public class DestroyObj : MonoBehaviour{
    Object[] trigger;
    WallTrigger wTrigger;
    void Awake(){
       // Throws if the scene has no WallTrigger; only the first one found is watched.
       trigger = FindSceneObjectsOfType(typeof(WallTrigger));
       wTrigger = trigger[0] as WallTrigger;
    }

	void FixedUpdate () {
        // Removed once that trigger's component is disabled.
        if(!wTrigger.GetComponent<WallTrigger>().enabled){ //if the trigger which kills all objects is active, destroy me
            DestroyImmediate(gameObject);
        }
        
	}
}
