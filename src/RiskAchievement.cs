/*
 * Awards RISKANDREWARD once every CoinTrigger found at Start is gone, checking each frame and
 * setting the stat on every frame after that.
 */
using UnityEngine;

public class RiskAchievement : MonoBehaviour
{
    Object[] lootArr;
	// Use this for initialization
	void Start ()
    {
        if (lootArr == null) { lootArr = FindObjectsOfType(typeof(CoinTrigger)); }
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if(AchievementManager.instance != null)
	    {
	        if(IsAllMapLooted())
	        {
                AchievementManager.SetAchievementStat("RISKANDREWARD", 1, false);
	        }
	    }
	}

    public bool IsAllMapLooted()
    {
        for(int i = 0; i < lootArr.Length; i++)
        {
            // Unity's null check is true for destroyed objects, so one surviving coin keeps the
            // result false; an empty array returns true.
            if (lootArr[i] != null)
            {
                return false;
            }
        }

        return true;
    }
}
