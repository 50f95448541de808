using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the achievement stats by id ("MONEY", "BOSS1", "HOODY3"...) for the whole run. It lives on
/// the managers object and is kept across scene loads. Nothing shows achievements on screen; a
/// changed stat is printed to the log.
/// </summary>
public class AchievementManager : MonoBehaviour {

	public static AchievementManager instance;

	public static Dictionary<string, int> stats = new Dictionary<string, int>();

	void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public static void SetAchievementStat(string id, int value) {
		SetAchievementStat(id, value, false);
	}

	/// <summary>
	/// add true adds value to the stat (Goal adds each level's coins to MONEY); false sets it, so
	/// the one-off stats that are reported every step (FAKEENDING, ALLUPGRADES...) stay at 1.
	/// </summary>
	public static void SetAchievementStat(string id, int value, bool add) {
		int old;
		stats.TryGetValue(id, out old);					// 0 when never set
		int stat = add ? old + value : value;
		if (stat != old) {
			stats[id] = stat;
			Debug.Log("Achievement stat " + id + " = " + stat);
		}
	}

	static bool allHoodies;

	/// <summary>
	/// Tells whether HOODY1 to HOODY7 (the seven levels where the hoody peeks out) are all set,
	/// by a line in the log the first time they are (TheFearPopup calls it every step).
	/// </summary>
	public static void CheckAllHoodie() {
		for (int i = 1; i <= 7; i++) {
			int stat;
			stats.TryGetValue("HOODY" + i, out stat);
			if (stat == 0)
				return;
		}
		if (!allHoodies) {
			allHoodies = true;
			Debug.Log("Achievement: all hoodies found");
		}
	}
}
