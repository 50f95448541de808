using UnityEngine;

/// <summary>
/// Awards the achievement while the player is in the DEATH state, checked every physics step.
/// </summary>
public class TutorialAchievement : MonoBehaviour {

    void FixedUpdate()
    {
        if(AchievementManager.instance != null)
        {
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.DEATH)
            {
                AchievementManager.SetAchievementStat("TUTORIALDEATH", 1, false);
            }
        }
    }
}
