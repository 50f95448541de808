using UnityEngine;

/// <summary>
/// Keeps score in statics, so the values are shared by all instances and survive scene loads.
/// </summary>
public class ScoreManager : MonoBehaviour {

    public const int COIN = 5;
    public const int BAG = 25;
    public const int BAR = 50;

    public ScoreManager instance;
    /// <summary>
    /// score holds what has been banked; tempScore holds the total at the last level load, which
    /// ResetScore returns to.
    /// </summary>
    public static int score; //Score that will be saved aslong as no fatts
    private static int tempScore; //Score acmulating from last checkpoint

    public static int debugScore;
    public static int lvRaw;

    public static int lvCollect;

    void Awake(){
        score = 0;
        lvCollect = 0;
    }
    /// <summary>
    /// Runs on every enable, including the first, so score goes back to the value from the last
    /// level load.
    /// </summary>
    void OnEnable(){
        lvCollect = 0; //clear the check pointer
        ResetScore(); //Reset the score (temp score)
    }

    /// <summary>
    /// Static and taking no arguments, so it is only run when something calls it directly.
    /// </summary>
    public static void OnLevelWasLoaded(){
        tempScore = score; //store the score 

        lvCollect = 0; //clear the level score
    }
    void Start()
    {
        instance = this;
    }

    //amount collected added to the saved score
    public static void AddScore(int amount){
        score += amount;
        lvCollect += amount;
    }
    //amount taken awway from the saved score
    //if they had enog for the b
    public static bool MoneySpent(int amount)
    {
        // Refuses any spend that would drop score below zero and leaves score unchanged; a
        // negative amount would raise score.
        if (score - amount >= 0)
            { 
                score -= amount;
                return true;
            }
        else
            { return false; }

    }
    public static int GetLvCollect(){
        return lvCollect;
    }

    //resets the score for the current x level, before checkpoints
    public static void ResetScore(){
        // Progress since the last level load is lost; tempScore starts at zero, so before any
        // level load this clears the score.
        score = tempScore;
        lvCollect = 0;
    }
    //clears out all score for a new save
    public static void ClearScore(){
        // tempScore is cleared too, so a later ResetScore cannot bring back the old total.
        score = 0; 
        tempScore = 0;
        lvCollect = 0;
    }
    public static void DebugScore(){
        Debug.Log("Total Loot"+ debugScore);
        Debug.Log("Level Booty" + lvRaw);
        lvRaw = 0;
    }
}
