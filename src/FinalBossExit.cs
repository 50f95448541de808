/*
 * Fades a black overlay in once the player reaches this trigger, then loads the FinalCut scene.
 * OnTriggerEnter puts the player into AIR with sleepWalking, sets the achievements and raises
 * goal. FixedUpdate then keeps the overlay on the camera and raises its alpha. LateUpdate gives
 * the player back gravity and control, saves and loads once the alpha reaches 1.
 */
using UnityEngine;

public class FinalBossExit : MonoBehaviour {

    private GameObject blackOut;
    public float alphaSpeed = 0.1f;
    private Color alphaIn;

    //to transition over
    private bool goal;

    void Awake()
    {
        // The overlay starts at alpha 0; because sharedMaterial is written, the fade changes the
        // material that every renderer using it shares.
        blackOut = Instantiate(Resources.Load("BackG's/BlackBGAlpha")) as GameObject;
        alphaIn = blackOut.renderer.sharedMaterial.color;
        alphaIn.a = 0f;
        blackOut.renderer.sharedMaterial.color = alphaIn;
        goal = false;
    }

    void LateUpdate()
    {
        if (goal)
        {
            // Runs after FixedUpdate has raised the alpha, and puts the player back in AIR with
            // gravity before the scene changes.
            if (blackOut.renderer.sharedMaterial.color.a >= 1f)
            {
                PlayerStateMaster.instance.currentState.SwapState(PlayerStateMaster.AIR);
                PlayerStateMaster.sleepWalking = false;
                PlayerStateMaster.instance.rigidbody.useGravity = true;

                ScoreManager.OnLevelWasLoaded();
                GameDataXml.SavePlayerStats();
                GameGUI.appLoad = Application.loadedLevel;
                Application.LoadLevel("FinalCut");
            }
        }
    }

    void FixedUpdate()
    {
        if (goal)
        {
            blackOut.transform.position = new Vector3(Camera.mainCamera.transform.position.x,
                Camera.mainCamera.transform.position.y, -5f);

            if (blackOut.renderer.sharedMaterial.color.a < 1f)
            {
                // With alphaSpeed 0.1 and a 0.02 s step, alpha grows 0.002 per step and reaches 1
                // after about 10 seconds.
                alphaIn.a += (Time.deltaTime * alphaSpeed);
                blackOut.renderer.sharedMaterial.color = alphaIn;
            }

            if (PlayerStateMaster.Floored)
            {
                // Plays on every step of the fade that the player is on the ground.
                PlayerStateMaster.instance.GetComponentInChildren<Animation>().Play("goal");
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Only the player sets it off; the goal flag makes the trigger act only once.
        if (!goal && col.tag == "Player")
        {
            PlayerStateMaster.sleepWalking = true;
            PlayerStateMaster.Floored = false;
            PlayerStateMaster.instance.rigidbody.velocity = Vector3.zero;
            PlayerStateMaster.instance.currentState.SwapState(PlayerStateMaster.AIR);

            if (AchievementManager.instance != null)
            {
                AchievementManager.SetAchievementStat("BOSS3", 1, false);

                if (SceneShop.currentValue[0] == 0 &&
                    SceneShop.currentValue[1] == 0 &&
                   SceneShop.currentValue[2] == 0 &&
                  SceneShop.currentValue[3] == 0)
                {
                    AchievementManager.SetAchievementStat("UPGRADELESS", 1, false);
                }
            }

            goal = true;
        }
    }
}
