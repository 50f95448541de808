using UnityEngine;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Saves and loads the player's progress, a UserData.DemoData written as plain XML to
/// GameData.xml in LevelLoader.dataPath (the file LevelSelection looks for).
/// The saved level is the level the player goes on from: Play continues it and LoadPlayerStats
/// sets it as LevelLoader's current level and lastLevel, which LevelSelection unlocks by. A save
/// never lowers it, so replaying an early level (level select, the fake ending) keeps the
/// progress. posList stays null: nothing in the game fills it.
/// </summary>
public static class GameDataXml {

	private static string FilePath {
		get { return LevelLoader.dataPath + "/GameData.xml"; }
	}

	/// <summary>
	/// Saves with the current level as the level to go on from (LevelLoader.NextLevel after
	/// raising it, the shop and options in Splash, the boss exits). When LevelLoader.resetGame is
	/// set the game has been finished and the run starts over: the level goes back to 0, money,
	/// upgrades and options are kept.
	/// </summary>
	public static void SavePlayerStats() {
		SavePlayerStats(0);
	}

	/// <summary>
	/// Saves with the level passed levels after the current one: the goal menu and the demo's
	/// NextLevel pass 1 while the finished level is still current, so Menu, Shop or Retry after a
	/// goal already keep the next level (finishing level 4 unlocks levels up to 6).
	/// </summary>
	public static void SavePlayerStats(int passed) {
		int level = LevelLoader.Instance.getCurrent() + passed;
		// Passing the last level leaves the saved level on it, so it stays a level Play can load.
		if (level >= LevelLoader.maxLevels)
			level = LevelLoader.maxLevels - 1;
		if (LevelLoader.resetGame)
			LevelLoader.lastLevel = 0;
		else if (level > LevelLoader.lastLevel)
			LevelLoader.lastLevel = level;

		UserData.DemoData data = new UserData.DemoData();
		data.level = LevelLoader.lastLevel;
		data.world = LevelLoader.LevelWorld(data.level);
		data.volume = 1f;
		if (SoundManager.instance != null) {
			data.volume = SoundManager.instance.GetMasterVolume();
			data.mute = SoundManager.instance.GetMasterMute();
		}
		data.joyInput = GameGUI.joyPad;
		SetShop(ref data);
		Write(data);
	}

	/// <summary>
	/// Gives false when there is no save. Otherwise restores the money (committed, so a death does
	/// not take it back), the level and world, the upgrades, volume, mute and the controller.
	/// </summary>
	public static bool LoadPlayerStats() {
		UserData.DemoData data;
		if (!Read(out data))
			return false;
		LevelLoader.Instance.SetCurrent(data.level);
		LevelLoader.lastLevel = data.level;
		LevelLoader.currentWorld = data.world;
		GetShop(data);
		if (SoundManager.instance != null) {
			SoundManager.instance.MasterVolume(data.volume);
			SoundManager.instance.Mute(data.mute);
		}
		GameGUI.joyPad = data.joyInput;
		return true;
	}

	/// <summary>
	/// The Shop scene between levels: the finished level is still LevelLoader's current level
	/// there (for the "Next" label and NextLevel), so only the money and the upgrades are read.
	/// </summary>
	public static void LoadForMobilShop() {
		UserData.DemoData data;
		if (Read(out data))
			GetShop(data);
	}

	/// <summary>
	/// A purchase in the Shop scene: writes the money and the upgrades into the save and keeps its
	/// level, world and options as they are.
	/// </summary>
	public static void SaveForMobilShop() {
		UserData.DemoData data;
		if (!Read(out data)) {
			SavePlayerStats();
			return;
		}
		SetShop(ref data);
		Write(data);
	}

	/// <summary>
	/// Deletes the save and resets the progress kept in memory (lastLevel, upgrades), so the
	/// options page's save on leaving does not write the old progress back. The caller clears the
	/// money; volume, mute and the controller are settings and stay.
	/// </summary>
	public static void ClearData() {
		File.Delete(FilePath);
		LevelLoader.lastLevel = 0;
		for (int i = 0; i < SceneShop.currentValue.Length; i++)
			SceneShop.currentValue[i] = 0;
	}

	// Money and the upgrade levels (SceneShop.currentValue by Upgrades index).
	private static void SetShop(ref UserData.DemoData data) {
		data.money = ScoreManager.score;
		data.shopSpeed = SceneShop.currentValue[(int)Upgrades.Speed];
		data.shopBurst = SceneShop.currentValue[(int)Upgrades.Burst];
		data.shopWallGrip = SceneShop.currentValue[(int)Upgrades.WallGrip];
		data.shopJump = SceneShop.currentValue[(int)Upgrades.Jump];
		data.shopBurstSpeed = SceneShop.currentValue[(int)Upgrades.BurstSpeed];
	}

	private static void GetShop(UserData.DemoData data) {
		ScoreManager.score = (int)data.money;
		ScoreManager.OnLevelWasLoaded();
		SceneShop.currentValue[(int)Upgrades.Speed] = data.shopSpeed;
		SceneShop.currentValue[(int)Upgrades.Burst] = data.shopBurst;
		SceneShop.currentValue[(int)Upgrades.WallGrip] = data.shopWallGrip;
		SceneShop.currentValue[(int)Upgrades.Jump] = data.shopJump;
		SceneShop.currentValue[(int)Upgrades.BurstSpeed] = data.shopBurstSpeed;
	}

	private static void Write(UserData.DemoData data) {
		using (StreamWriter w = new StreamWriter(FilePath)) {
			new XmlSerializer(typeof(UserData.DemoData)).Serialize(w, data);
		}
	}

	private static bool Read(out UserData.DemoData data) {
		data = new UserData.DemoData();
		if (!File.Exists(FilePath))
			return false;
		using (StreamReader r = new StreamReader(FilePath)) {
			data = (UserData.DemoData)new XmlSerializer(typeof(UserData.DemoData)).Deserialize(r);
		}
		return true;
	}
}
