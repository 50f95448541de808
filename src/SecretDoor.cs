/*
 * On player contact, sets SECRETLEVEL if AchievementManager exists, stores the current level index
 * in GameGUI.appLoad and loads SecretRoom.
 */
using UnityEngine;

public class SecretDoor : MonoBehaviour {


    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            //set the secret level achievement
            if (AchievementManager.instance != null)
            {
                AchievementManager.SetAchievementStat("SECRETLEVEL", 1, false);
            }

            ScoreManager.OnLevelWasLoaded();
            GameGUI.appLoad = Application.loadedLevel;
            Application.LoadLevel("SecretRoom");
        }
    }
}
