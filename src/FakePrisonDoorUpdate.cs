/*
 * Pulls the player into this object and then loads level 0. OnTriggerEnter accepts only the
 * player, sets LvPass, turns off both camera scripts, starts LEVELPASSED, calls SetStats to freeze
 * the player's physics and record the start position, and disables its own collider. FixedUpdate
 * then moves, shrinks and spins the player on each physics step. Once the sound is over, it sets
 * the achievements, saves and loads the scene.
 */
using UnityEngine;

public class FakePrisonDoorUpdate : MonoBehaviour {

    private bool LvPass;
    private Vector3 initPos;
    /// <summary>
    /// Lerp factor for the pull, advanced by Time.deltaTime on each physics step; Vector3.Lerp
    /// clamps it at 1, so values past 1 change nothing.
    /// </summary>
    private float posTimer;
    private CameraControl cControl;
    private CameraBoss cBoss;

    /// <summary>
    /// Caches the camera scripts by object name; either field stays null if its object is missing.
    /// </summary>
    void Awake()
    {
        LvPass = false;
        GameObject temp = GameObject.Find("Main Camera");
        if (temp != null)
        {
            cControl = temp.GetComponent<CameraControl>();
        }
        temp = GameObject.Find("Boss Camera");
        if (temp != null)
        {
            cBoss = temp.GetComponent<CameraBoss>();
        }
    }

    /// <summary>
    /// Resets posTimer and records initPos, so it must run before FixedUpdate's first pull step;
    /// OnTriggerEnter calls it in the same callback that sets LvPass.
    /// </summary>
    void SetStats()
    {
        PlayerStateMaster.sleepWalking = true;

        posTimer = 0f;

        initPos = PlayerStateMaster.instance.transform.position;

        //Set the actual player entirely to act as if he was a static gameobject

        //------------------------
        //collider disabled -- cannot press against walls 
        PlayerStateMaster.instance.collider.enabled = false;
        //freeze all directions of the rigidbody, yet allowing it to move based on transform commands
        PlayerStateMaster.instance.rigidbody.velocity = Vector3.zero;
        PlayerStateMaster.instance.rigidbody.useGravity = false;


        //-------------------------
        if(PlayerStateMaster.instance.transform.rotation.y <= 0f)
        {
            // The test above reads the quaternion's raw y component, not an Euler angle: zero or
            // below gives yaw 90, and anything above gives yaw -90.
            PlayerStateMaster.instance.transform.rotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
        }
        else
        {
            PlayerStateMaster.instance.transform.rotation = Quaternion.Euler(new Vector3(0f, -90f, 0f));
        }

        //for certin levels where cutscenes MUST play charcaters in out way 
        PlayerStateMaster.instance.GetComponentInChildren<Animation>().Play("fall");
    }

    void FixedUpdate()
    {
        if (LvPass)
        {
            // With posTimer at 0.5 the player sits halfway from initPos to this object at scale
            // 0.505; from posTimer 1 on, the player stays here at scale 0.01.
            PlayerStateMaster.instance.transform.position = Vector3.Lerp(initPos, this.transform.position, posTimer);
            PlayerStateMaster.instance.transform.localScale = Vector3.Lerp(new Vector3(1f, 1f, 1f), new Vector3(0.01f, 0.01f, 0.01f), posTimer);
            // Rotate takes degrees, so each step turns the player about 3.49 degrees around x.
            PlayerStateMaster.instance.transform.Rotate(200f * Mathf.Deg2Rad, 0f, 0f);



            // Inside FixedUpdate, Time.deltaTime is the fixed step, so posTimer reaches 1 after
            // about one second of steps.
            posTimer += Time.deltaTime;


            // With sound, the scene change waits for LEVELPASSED to finish; without SoundManager it
            // loads on the first step.
            if (SoundManager.instance != null)
            {

                //set the ending achievement
                if (AchievementManager.instance != null)
                {
                    // Set again on every step until the load happens.
                    AchievementManager.SetAchievementStat("FAKEENDING", 1, false);

                    // UPGRADELESS needs all four shop values at zero.
                    if (SceneShop.currentValue[0] == 0 &&
                        SceneShop.currentValue[1] == 0 &&
                       SceneShop.currentValue[2] == 0 &&
                      SceneShop.currentValue[3] == 0)
                    {
                        AchievementManager.SetAchievementStat("UPGRADELESS", 1, false);
                    }
                }

                if (!SoundManager.instance.IsFxPlaying((int)SOUNDFX.LEVELPASSED))
                {
                    ScoreManager.OnLevelWasLoaded();
                    GameDataXml.SavePlayerStats();
                    GameGUI.appLoad = Application.loadedLevel;
                    LevelLoader.Instance.SelectLevel(0);
                    LevelLoader.Instance.LoadSelected();

                    // Stops FixedUpdate so the save and load run only once.
                    this.enabled = false;
                }
            }
            else
            {
                //set the ending achievement
                if (AchievementManager.instance != null)
                {
                    AchievementManager.SetAchievementStat("FAKEENDING", 1, false);

                    if (SceneShop.currentValue[0] == 0 &&
                        SceneShop.currentValue[1] == 0 &&
                       SceneShop.currentValue[2] == 0 &&
                      SceneShop.currentValue[3] == 0)
                    {
                        AchievementManager.SetAchievementStat("UPGRADELESS", 1, false);
                    }
                }
                ScoreManager.OnLevelWasLoaded();
                GameGUI.appLoad = Application.loadedLevel;
                GameDataXml.SavePlayerStats();
                LevelLoader.Instance.SelectLevel(0);
                LevelLoader.Instance.LoadSelected();

                this.enabled = false;
            }
        }
    }

    /// <summary>
    /// Fires for the player only.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.tag != "Player")
        {
            return;
        }
        LvPass = true;
        cControl.enabled = false;
        cBoss.enabled = false;

        if (SoundManager.instance != null)
        {
            // Plays LEVELPASSED only if it is not already playing, so FixedUpdate waits on this
            // one sound.
            if (!SoundManager.instance.IsFxPlaying((int)SOUNDFX.LEVELPASSED))
            {
                SoundManager.instance.PlayFX((int)SOUNDFX.LEVELPASSED);
            }
        }

        SetStats();
        // Turning off this collider keeps the trigger from firing a second time.
        this.collider.enabled = false;
    }
}
