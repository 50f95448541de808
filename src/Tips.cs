/*
 * Holds 24 tip strings and an integer from 1 to 100 for each tip, both filled in Awake. Callers
 * read a tip and its number by index, and use GetTipLen for the valid range of 0 to 23.
 */
using UnityEngine;

public class Tips : MonoBehaviour {

    /// <summary>
    /// Both arrays are re-sized from this in Awake, so it must match the number of tips assigned
    /// there.
    /// </summary>
    private int tipLen = 24;
    private string[] tipArr = new string[24];
    private int[] percentageArr = new int[24];
	void Awake () {
        tipArr = new string[tipLen];
        percentageArr = new int[tipLen];
        
        tipArr[0] = "Each level complete unlocks the next two";
        tipArr[1] = "You can use the MOVE keys to steer your direction while bouncing";
        tipArr[2] = "Bounce into walls to gain momentum";
        tipArr[3] = "Collect money quickly to obtain a bonus";
        tipArr[4] = "RIGHT CLICK cancels burst and the expected projection";
        tipArr[5] = "if a level gets too hard try buying ugrades";
        tipArr[6] = "Press DOWN to fall faster (increases with speed upgrade)";
        tipArr[7] = "No matter how many tries it takes, you can do this";
        tipArr[8] = "The average escapist knows how to collect his money";
        tipArr[9] = "A good escapist doesn't need a route";
        tipArr[10] = "Only excellent escapist can predict his next ten moves";
        tipArr[11] = "Never give up!";
        tipArr[12] = "The key factor of any escapist is to remain calmed and focused";
        tipArr[13] = "LEFT CLICK while bouncing to stick to the wall/ceil";
        tipArr[14] = "Don't forget to check out the shop, we might have something for you";
        tipArr[15] = "DISCOUNT IN UPGRADES JUST FOR TODAY!!!......(Nah just kidding lol)";
        tipArr[16] = "Delusion is a misconception of information";
        tipArr[17] = "Illusions are distortions of perceptions";
        tipArr[18] = "Hallucinations are false visions";
        tipArr[19] = "Escapism is avoidance from reality";
        tipArr[20] = "Psychotaxis: an involuntary ajustment of thought to keep the nice and trash the bad";
        tipArr[21] = "Watch out for those seeker bullets";
        tipArr[22] = "Remember that you can break burst mode with RIGHT or LEFT CLICK";
        tipArr[23] = "This probably is a good time to go to the bathroom";
        
        // Most tips get 100; a few get less, down to 1 for tip 20.
        percentageArr[0] = 100;
        percentageArr[1] = 100;
        percentageArr[2] = 100;
        percentageArr[3] = 100;
        percentageArr[4] = 100;
        percentageArr[5] = 100;
        percentageArr[6] = 100;
        percentageArr[7] = 100;
        percentageArr[8] = 100;
        percentageArr[9] = 100;
        percentageArr[10] = 100;
        percentageArr[11] = 100;
        percentageArr[12] = 100;
        percentageArr[13] = 100;
        percentageArr[14] = 100;
        percentageArr[15] = 30;
        percentageArr[16] = 20;
        percentageArr[17] = 20;
        percentageArr[18] = 20;
        percentageArr[19] = 20;
        percentageArr[20] = 1;
        percentageArr[21] = 100;
        percentageArr[22] = 100;
        percentageArr[23] = 60;
	}
    
    /// <summary>
    /// No range check, so any index outside 0 to 23 throws IndexOutOfRangeException.
    /// </summary>
    public string GetTip(int tipIndex) {
        return tipArr[tipIndex];
    }
    
    public int GetTipPercentage(int tipIndex) {
        // Out of range gives -1 instead of throwing. For example, 24 returns -1 and 20 returns 1.
        if (tipIndex >= 0 && tipIndex < tipLen) {
            return percentageArr[tipIndex];
        } else {
            return -1;
        }
    }
    
    public int GetTipLen() {
        return tipLen;
    }
}
