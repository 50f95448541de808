/*
 * Drives the boss death sparks and three smoke objects from the TheWall component on the object
 * tagged TheWall. While deathAnim is set and deathRumble is not, Update turns the sparks on,
 * activates each inactive smoke and sets startResize on those already active. Otherwise the sparks
 * go off, and each smoke still lacking endResize is switched from resize to end.
 */
using UnityEngine;

public class World1BossSmokeStart : MonoBehaviour {

    public GameObject[] smoke;
    public ParticleSystem spark;
    GameObject boss;
    TheWall bossLogic;
    World1BossDeathSmoke[] system;

	void Awake () {
        spark.enableEmission = false;
	}

    // Use this for initialization
    void Start()
    {
        spark.enableEmission = false;
        boss = GameObject.FindGameObjectWithTag("TheWall");
        bossLogic = boss.GetComponent<TheWall>();
        // Fixed at three, so smoke must hold at least three objects, each with a
        // World1BossDeathSmoke.
        system = new World1BossDeathSmoke[3];
        system[0] = smoke[0].GetComponent<World1BossDeathSmoke>();
        system[1] = smoke[1].GetComponent<World1BossDeathSmoke>();
        system[2] = smoke[2].GetComponent<World1BossDeathSmoke>();
        
    }

    // Update is called once per frame
    void Update()
    {
        if (bossLogic.deathAnim && !bossLogic.deathRumble)
        {
            
            spark.enableEmission = true;
            //rebake each smoke into the level
            for (int i = 0; i < 3; i++)
            {
                if (!smoke[i].active)
                {
                    smoke[i].SetActiveRecursively(true);
                }
                else
                {
                    system[i].startResize = true;
                }
            }
        }
        else
        {
            spark.enableEmission = false;
            for (int i = 0; i < 3; i++)
            {
                if (!system[i].endResize)
                {
                    system[i].startResize = false;
                    system[i].endResize = true;
                }
            }
        }
    }
}
