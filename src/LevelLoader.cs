/*
 * Tracks level progression over scene build indices. The first offset scenes are skipped, so a
 * level number plus offset gives the scene to load. A lazily built singleton holds the current and
 * selected levels, while static tables map level numbers to three worlds. NextLevel advances,
 * saves stats and loads the Loader scene, or the final cut past the last level; SelectLevel and
 * LoadSelected pick and load a level directly.
 */
using UnityEngine;

public class LevelLoader
{
    public static string dataPath = Application.dataPath;

    private int[] levelIndex;
    private int currentLevel;
    private int levelSelected;
    private int offset;

    public static int currentWorld;
    public static int maxWorlds = 3;
    public static int[] worldMaxLv = new int[maxWorlds];
    public static int[] worldMinLv = new int[maxWorlds];
    public static int lastLevel;
    public static GameObject[] managerControl;
    public static bool resetGame;

    public static int maxLevels;


    private static LevelLoader instance;

    /// <summary>
    /// Static members that read instance, such as GetRealLv, GetLvRaw, RawSelectedLevel and
    /// GetWorld, need this getter to have run first. The world ranges are rewritten on every
    /// access, not only when the instance is created.
    /// </summary>
    public static LevelLoader Instance
    {
        get
        {

            if (instance == null)
            {
                instance = new LevelLoader();
                instance.offset = 14;
                // With a levelCount of 62, levelIndex holds 48 entries, numbered 0 to 47.
                instance.levelIndex = new int[Application.levelCount - instance.offset];
                for (int i = 0; i < instance.levelIndex.Length; i++)
                {
                    instance.levelIndex[i] = i;
                }
                instance.currentLevel = 0;
                maxLevels = instance.levelIndex.Length;
            }
            for(int c = 0; c < maxWorlds;c++)
            {
                switch(c)
                {
                    case 0:
                        worldMinLv[c] = 0;
                        worldMaxLv[c] = 17;
                        break;
                    case 1:
                        worldMinLv[c] = 18;
                        worldMaxLv[c] = 32;
                        break;
                    case 2:
                        worldMinLv[c] = 33;
                        worldMaxLv[c] = 47;
                        break;
                }
            }

            return instance;
        }
    }

    public static int GetRealLv()
    {
        // Gives the level's position inside its world; for example, level 20 in world 1 gives 20 -
        // 18 = 2.
        return instance.currentLevel - worldMinLv[currentWorld];
    }

    public static int GetLvRaw()
    {
        return instance.currentLevel;
    }

    public static void GetWorld()
    {
        for (int i = 0; i < maxWorlds; i++)
        {
            // If no range matches, currentWorld keeps its old value.
            if (RawSelectedLevel >= worldMinLv[i] && RawSelectedLevel <= worldMaxLv[i])
            {  
                currentWorld = i;
                break;
            }
        }
        if (Screen.showCursor)
        {
            Screen.showCursor = false;
        }
    }


    public static int RetWorld()
    {
        for (int i = 0; i < maxWorlds; i++)
        {
            if (lastLevel >= worldMinLv[i] && lastLevel <= worldMaxLv[i])
            {
                return i;
            }
        }
        // -1 means lastLevel lies outside every world range.
        return -1;
    }

    public static int LevelWorld(int lev)
    {
        for (int i = 0; i < maxWorlds; i++)
        {
            if (lev >= worldMinLv[i] && lev <= worldMaxLv[i])
            {
                return i;
            }
        }
        return -1;
    }

    public static int RawSelectedLevel
    {
        get
        {
            return instance.levelSelected - instance.offset;
        }
    }

    public void NextLevel()
    {
        if (GameGUI.demoVer)
        {
			if (currentLevel + 1 < instance.levelIndex.Length)
			{
				// In the demo, only levels up to worldMaxLv[0] - 8 = 9 can be reached. Going past
				// that loads Splash, and on the last level nothing is loaded.
				if((currentLevel+1)<=(worldMaxLv[0]-8))
				{
					GameDataXml.SavePlayerStats(1);
		            currentLevel++;
		            levelSelected = currentLevel + offset;
		            Application.LoadLevel("Loader");
				}
				else
				{
					Application.LoadLevel("Splash");
				}
			}
        }
        else
        {
            if (currentLevel + 1 < instance.levelIndex.Length)
            {
                currentLevel++;
            }
            else
            {
                // resetGame is true only between here and the save below, so only the Loader
                // load (left out, so the final cut plays) and that save see it.
                resetGame = true;
                FinalCut();
            }

            // On the last level currentLevel is unchanged, so levelSelected still points at that
            // level's scene.
            levelSelected = currentLevel + offset;
            GetWorld();
            if (!resetGame)
                Application.LoadLevel("Loader");
            GameDataXml.SavePlayerStats();
            resetGame = false;
        }

        if (ParticleManager.instance != null)
        {
            ParticleManager.instance.ResetPool();
        }
    }

    public void SelectLevel(int level)
    {
        levelSelected = level + offset;
        GetWorld();
    }

    public void FinalCut()
    {
        Application.LoadLevel("FinalCut");
    }

    public void ResetLevels()
    {
        currentLevel = 0;
    }

    public void SetCurrent(int curr)
    {
        currentLevel = curr;
        GetWorld();
    }

    public int getCurrent()
    {
        return currentLevel;
    }

    public int GetSelectedLevel()
    {
        return levelSelected;
    }

    public void LoadSelected()
    {
        GameDataXml.LoadPlayerStats();
        // levelSelected is a build index, so offset is taken off to get the level number before it
        // is stored.
        SetCurrent(levelSelected - offset);
        GetWorld();

        // The scene being left is recorded before the load replaces it.
        GameGUI.appLoad = Application.loadedLevel;

        Application.LoadLevel(levelSelected);

    }

    public static void SetManagers(GameObject[] arr)
    {
        // The array is copied first, and then each non-null entry is activated.
        managerControl = new GameObject[arr.Length];
        for (int i = 0; i < arr.Length; i++)
        {
            managerControl[i] = arr[i];
        }
        if (managerControl != null)
        {
            for (int i = 0; i < managerControl.Length; i++)
            {
                if (managerControl[i] != null)
                {
                    managerControl[i].active = true;
                }
            }
        }
    }
}
