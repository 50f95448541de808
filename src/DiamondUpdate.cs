using UnityEngine;

public class DiamondUpdate : MonoBehaviour {
    public Vector3 dir;
    public float speed;
    Vector3 toPos;

    bool cycle;

    float rotSpeed;


    // Use this for initialization
    void Start () {
        toPos = transform.position;
        cycle = false;

        rotSpeed = 5; //rotitaon spedd added
	}
	
	void FixedUpdate () {

        // Moves along dir at speed units per second; inside FixedUpdate, Time.deltaTime is the
        // fixed step.
        toPos.x += dir.x * (Time.deltaTime * speed);
        toPos.y += dir.y * (Time.deltaTime * speed);
        transform.position = toPos;

        // Rotates 5 degrees every physics step, so the turn rate follows the fixed step rate, not
        // real time.
        transform.Rotate(new Vector3(0, 0, rotSpeed));
	}

    void LateUpdate(){

        // Skips the first LateUpdate, since isVisible may not be true yet before the object has
        // been drawn once.
        if(!cycle){
            cycle = true;
        }
        else{
            if(!renderer.isVisible){ //if this is not visible to the camera, remove tge object as it is no longer needed.
                DestroyImmediate(gameObject);
            }
        }
    }
}
