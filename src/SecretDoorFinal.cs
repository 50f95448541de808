using UnityEngine;

/// <summary>
/// Same shrink-and-pull exit as the fake prison door, but it loads Level2-3.
/// </summary>
public class SecretDoorFinal : MonoBehaviour {

    private Vector3 initPos;
    private float posTimer;
    private bool startExit;

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            startExit = true;
            SetStats();
        }
    }

    /// <summary>
    /// Hands the player over to transform control, so collisions, gravity and velocity no longer
    /// move him.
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
        if (PlayerStateMaster.instance.transform.rotation.y <= 0f)
        {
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
        if (startExit)
        {
            PlayerStateMaster.instance.transform.position = Vector3.Lerp(initPos, this.transform.position, posTimer);
            PlayerStateMaster.instance.transform.localScale = Vector3.Lerp(new Vector3(1f, 1f, 1f), new Vector3(0.01f, 0.01f, 0.01f), posTimer);
            PlayerStateMaster.instance.transform.Rotate(200f * Mathf.Deg2Rad, 0f, 0f);



            posTimer += Time.deltaTime;


            if (SoundManager.instance != null)
            {
                // Loading needs both at least one second of pull and LEVELPASSED to be silent.
                if (!SoundManager.instance.IsFxPlaying((int)SOUNDFX.LEVELPASSED)
                    && posTimer >= 1f)
                {
                    if (PlayerStateMaster.sleepWalking)
                    {
                        // Player control is given back before the scene changes.
                        PlayerStateMaster.sleepWalking = false;
                    }
                    ScoreManager.OnLevelWasLoaded();
                    GameGUI.appLoad = Application.loadedLevel;
                    Application.LoadLevel("Level2-3");
                }
            }
            else
            {
                if (posTimer >= 1f)
                {
                    if (PlayerStateMaster.sleepWalking)
                    {
                        PlayerStateMaster.sleepWalking = false;
                    }
                    ScoreManager.OnLevelWasLoaded();
                    GameGUI.appLoad = Application.loadedLevel;
                    Application.LoadLevel("Level2-3");
                }
            }
        }
    }
}
