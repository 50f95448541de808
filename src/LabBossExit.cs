/*
 * Works like the FinalBossExit fade-out, but awards BOSS1 and calls SoundManager.MusicFadeOut with
 * musicFade and 0 on each physics step. Once the black overlay is fully opaque, it goes to the
 * next level through LevelLoader.
 */
using UnityEngine;

public class LabBossExit : MonoBehaviour {

    private GameObject blackOut;
    public float alphaSpeed = 0.1f;
    private Color alphaIn;
    public float musicFade = 0.5f;

    //to transition over
    private bool goal;

    void Awake()
    {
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
            // Once alpha reaches 1, restores gravity, clears sleepWalking and puts the player in
            // AIR before saving and calling NextLevel.
            if (blackOut.renderer.sharedMaterial.color.a >= 1f)
            {
                PlayerStateMaster.instance.currentState.SwapState(PlayerStateMaster.AIR);
                PlayerStateMaster.sleepWalking = false;
                PlayerStateMaster.instance.rigidbody.useGravity = true;
                ScoreManager.OnLevelWasLoaded();
                GameDataXml.SavePlayerStats();
                GameGUI.appLoad = Application.loadedLevel;
                LevelLoader.Instance.NextLevel();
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
                // alphaIn keeps the running value, and writing it back is what darkens the
                // overlay; with alphaSpeed 0.1 the fade takes about 10 seconds of physics time.
                alphaIn.a += (Time.deltaTime * alphaSpeed);
                blackOut.renderer.sharedMaterial.color = alphaIn;
            }

            if (PlayerStateMaster.Floored)
            {
                PlayerStateMaster.instance.GetComponentInChildren<Animation>().Play("goal");
            }

            if (SoundManager.instance != null)
            {
                // Called on every step of the fade, not once.
                SoundManager.instance.MusicFadeOut(musicFade, 0f);
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // The goal check makes the trigger act only once, even if the player enters again.
        if (!goal && col.tag == "Player")
        {
            PlayerStateMaster.sleepWalking = true;
            PlayerStateMaster.Floored = false;
            PlayerStateMaster.instance.rigidbody.velocity = Vector3.zero;
            PlayerStateMaster.instance.currentState.SwapState(PlayerStateMaster.AIR);

            if (AchievementManager.instance != null)
            {
                AchievementManager.SetAchievementStat("BOSS1", 1, false);
            }

            goal = true;
        }
    }
}
