/*
 * Knocks a brick's tile or tiles out of the wall once the object tagged objectToTag passes it,
 * then spins them and destroys the whole object two seconds later. Start picks the tiles and a
 * random force and spin. FixedUpdate ejects the tiles once, guarded by eject, and after that runs
 * the spin and the countdown.
 */
using UnityEngine;

public class WallDestroyedBrick : MonoBehaviour {

    float velocityForce;
    float velocityRotation;
    GameObject boss;//BOSS will be set depending on world
    public string objectToTag = "TheWall";
    GameObject tile;//particular to this gameobject
    GameObject tile2;
    bool eject;
    public bool dualTile;
    float offTimer;
    public bool finalBoss;
    public float finalBossOffset;
    

	// Use this for initialization
	void Start () {
        boss = GameObject.FindGameObjectWithTag(objectToTag);
        // GetComponentInChildren also searches this object, so its own renderer is picked first if
        // it has one.
        tile = this.GetComponentInChildren<Renderer>().gameObject;

        if (dualTile)
        {
            Renderer[] cr = GetComponentsInChildren<Renderer>();
            tile = cr[0].gameObject;
            tile2 = cr[1].gameObject;
        }
        eject = false;
        velocityForce = Random.Range(200f, 600f);
        velocityRotation = Random.Range(2f, 9f);
        offTimer = 2f;
	}
	
	void FixedUpdate () {

        if (!eject)
        {//make sure left part of the wall is destroyed
            // Fires once the boss is less than 0.7 units to the left of this brick, or anywhere to
            // its right.
            if (boss.transform.position.x > (this.transform.position.x - 0.7f))
            {
                if (dualTile)
                {
                    tile.AddComponent<Rigidbody>();
                    // The sideways push scales with height: at y 1.5 and velocityForce 400 it is
                    // 600. The upward push is an int from 800 to 1199, since the int Random.Range
                    // excludes its maximum.
                    tile.rigidbody.AddForce((this.transform.position.y) * velocityForce, Random.Range(800, 1200), 0f);
                    tile2.AddComponent<Rigidbody>();
                    tile2.rigidbody.AddForce((this.transform.position.y) * velocityForce, Random.Range(800, 1200), 0f);
                    eject = true;
                }
                else
                {
                    tile.AddComponent<Rigidbody>();
                    if (!finalBoss)
                    {
                        tile.rigidbody.AddForce((this.transform.position.y) * velocityForce, Random.Range(800, 1200), 0f);
                    }
                    else
                    {
                        // finalBossOffset moves the zero point, so a brick at that height gets no
                        // sideways push and lower bricks are pushed left.
                        tile.rigidbody.AddForce((this.transform.position.y-finalBossOffset) * velocityForce, Random.Range(800, 1200), 0f);
                    }
                    eject = true;
                }
            }
        }
        else
        {
            //after ejection
            if (dualTile)
            {
                tile.transform.Rotate(0f, 0f, velocityRotation);
                tile2.transform.Rotate(0f, 0f, velocityRotation);
            }
            else
            {
                tile.transform.Rotate(0f, 0f, velocityRotation);
            }
            

            offTimer -= Time.deltaTime;
            if (offTimer < 0f)//after 2 seconds from ejection, destroy everything
            {
                Destroy(this.gameObject);
            }
        }
	}
}
