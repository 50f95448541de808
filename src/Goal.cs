/*
 * Goal state, entered when a level is completed: SetStats freezes the body, turns it to a random
 * side and picks either the burst-render orbit or a frozen mid-jump pose. With SoundManager
 * present, Wake starts the level-passed sound and FixedUpdate waits for it to end before choosing
 * the next scene; without SoundManager, Wake chooses at once. Meanwhile FixedUpdate moves, shrinks
 * and spins the player toward PlayerStateMaster.warpExit. Tutorial levels go to the next scene
 * index, and Tutorial8 goes to Splash or to level 0 depending on a saved game. Other levels go
 * through Inactive with the goal GUI, or to LevelLoader.FinalCut after the last level.
 */
using UnityEngine;

public class Goal : BaseState
{
    /// <summary>
    /// Position captured in SetStats; the non-burst path lerps from here to warpExit.
    /// </summary>
    private Vector3 initPos;
    /// <summary>
    /// Lerp parameter for position and scale, in seconds since SetStats; after 1 second the scale
    /// has reached 0.01.
    /// </summary>
    private float posTimer;
    /// <summary>
    /// Lerp parameter for the burst orbit's pull toward warpExit; it grows 20 times slower than
    /// posTimer, taking 20 seconds to reach 1.
    /// </summary>
    private float burstPosTimer = 0;
    private const float burstPosSpeed = 0.05f;
    public Goal()
        : base()
    {
    }

    public override void Awake()
    {
        name = PlayerStateMaster.GOAL;
    }
    public override void Start()
    {
        characterAnimation = character.GetComponentInChildren<Animation>();
    }
    public override void OnBumper()
    {


    }
    public void SetStats()
    {
        PlayerStateMaster.sleepWalking = true;
        posTimer = 0f;
        initPos = character.transform.position;
        character.collider.enabled = false;
        character.rigidbody.velocity = Vector3.zero;
        character.rigidbody.useGravity = false;

        // Random.Range with ints excludes the upper bound, so 0 to 4 of the values 0 to 9 choose
        // 90 degrees.
        if (Random.Range(0, 10) < 5) //50/50 chance for randomness
        {
            character.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        }
        else
        {
            character.transform.eulerAngles = new Vector3(0f, 270f, 0f);
        }
        // Coming from Burst swaps to the burst renderer and uses the orbit path in FixedUpdate;
        // otherwise the jump pose is frozen halfway through.
        if (PlayerStateMaster.instance.currentState.LastState.Name == PlayerStateMaster.BURST) {
            PlayerStateMaster.instance.render.enabled = false;
            PlayerStateMaster.instance.burstRender.enabled = true;
        }
        else
        {
            characterAnimation.Play("jump");
            characterAnimation["jump"].speed = 0;
            // Speed 0 freezes the clip, and a time of half its length holds the mid-jump pose.
            characterAnimation["jump"].time = characterAnimation["jump"].length / 2;
        }
    }
    public override void Wake()
    {
        SetStats();
        PlayerStateMaster.instance.burstCount = 0;

        if (SoundManager.instance != null)
        {
            // Checking IsFxPlaying first keeps a repeated Wake from restarting the sound.
            if (!SoundManager.instance.IsFxPlaying((int)SOUNDFX.LEVELPASSED))
            {
                SoundManager.instance.PlayFX((int)SOUNDFX.LEVELPASSED);
            }
        }
        else
        {
            // With no sound manager there is nothing for FixedUpdate to wait on, so the next scene
            // is chosen right here.
            if (Application.loadedLevelName.Contains("Tutorial"))
            {
                if (Application.loadedLevelName == "Tutorial8")
                {
                    // A saved game sends the player to Splash; otherwise
                    // ScoreManager.OnLevelWasLoaded runs and LevelLoader loads level 0.
                    if (GameDataXml.LoadPlayerStats()) //Had Level Save
                    {
                        if (PlayerStateMaster.sleepWalking)
                        {
                            PlayerStateMaster.sleepWalking = false;
                        }
                        GameGUI.appLoad = Application.loadedLevel;
                        Application.LoadLevel("Splash");
                    }
                    else
                    {
                        if (PlayerStateMaster.sleepWalking)
                        {
                            PlayerStateMaster.sleepWalking = false;
                        }
                        ScoreManager.OnLevelWasLoaded();
                        LevelLoader.Instance.SelectLevel(0);
                        LevelLoader.Instance.LoadSelected();
                    }
                }
                else
                {
                    if (PlayerStateMaster.sleepWalking)
                    {
                        PlayerStateMaster.sleepWalking = false;
                    }
                    ScoreManager.OnLevelWasLoaded();
                    GameGUI.appLoad = Application.loadedLevel;
                    // Tutorial scenes other than Tutorial8 load the next build index.
                    Application.LoadLevel(Application.loadedLevel + 1);
                }
		    }
            else
            {
                ScoreManager.OnLevelWasLoaded();
                GameGUI.appLoad = Application.loadedLevel;
                {
                    // Player stats are saved only when GameGUI.demoVer is false.
                    if (!GameGUI.demoVer)
                        GameDataXml.SavePlayerStats();
                }
                // getCurrent() + 1 < maxLevels means another level remains; for example, with
                // maxLevels 10, current level 9 goes to FinalCut.
                if (LevelLoader.Instance.getCurrent() + 1 < LevelLoader.maxLevels)
                {
                    Application.LoadLevel("Shop");
                }
                else
                {
                    LevelLoader.Instance.FinalCut();
                }
            }
        }

        // These three components are switched off after the scene choice, so they stay off while
        // the goal sequence plays.
        PlayerStateMaster.instance.GetComponent<DetectFloor3>().enabled = false;
        PlayerStateMaster.instance.GetComponent<DetectWall>().enabled = false;
        PlayerStateMaster.instance.GetComponent<BurstRays>().enabled = false;
    }
    public override void FixedUpdate()
    {
        // A zero warpExit skips the movement, leaving the player where SetStats froze it.
        if (PlayerStateMaster.warpExit != Vector3.zero)
        {
            if (PlayerStateMaster.instance.burstRender.enabled == true)
            {
                // Perform a tight left circling orbit.
                PlayerStateMaster.instance.transform.RotateAround(PlayerStateMaster.warpExit, Vector3.forward, 3);
                // burstPosTimer starts near zero, so each step pulls only a small fraction of the
                // remaining distance while RotateAround circles 3 degrees per step about warpExit.
                PlayerStateMaster.instance.transform.position = Vector3.Lerp(PlayerStateMaster.instance.transform.position, PlayerStateMaster.warpExit, burstPosTimer);
                PlayerStateMaster.instance.transform.localScale = Vector3.Lerp(new Vector3(1f, 1f, 1f), new Vector3(0.01f, 0.01f, 0.01f), posTimer);
                posTimer += Time.deltaTime;
                burstPosTimer += Time.deltaTime * burstPosSpeed;
            }
            else
            {
                PlayerStateMaster.instance.transform.position = Vector3.Lerp(initPos, PlayerStateMaster.warpExit, posTimer);
                PlayerStateMaster.instance.transform.localScale = Vector3.Lerp(new Vector3(1f, 1f, 1f), new Vector3(0.01f, 0.01f, 0.01f), posTimer);
                // Spins about the local x axis by a fixed amount each physics step while moving
                // and shrinking.
                PlayerStateMaster.instance.transform.Rotate(3.4906585f, 0, 0);
                posTimer += Time.deltaTime;
            }
        }
        if (SoundManager.instance != null)
        {
            // Advances only after the LEVELPASSED sound has finished, so the level change waits for the
            // sound.
            if (!SoundManager.instance.IsFxPlaying((int)SOUNDFX.LEVELPASSED))
            {
                if (Application.loadedLevelName.Contains("Tutorial"))
                {
                    if (Application.loadedLevelName == "Tutorial8")
                    {
                        if (GameDataXml.LoadPlayerStats()) //Had Level Save
                        {
                            if (PlayerStateMaster.sleepWalking)
                            {
                                PlayerStateMaster.sleepWalking = false;
                            }
                            GameGUI.appLoad = Application.loadedLevel;
                            Application.LoadLevel("Splash");
                        }
                        else
                        {
                            if (PlayerStateMaster.sleepWalking)
                            {
                                PlayerStateMaster.sleepWalking = false;
                            }
                            ScoreManager.OnLevelWasLoaded();
                            GameGUI.appLoad = Application.loadedLevel;
                            LevelLoader.Instance.SelectLevel(0);
                            LevelLoader.Instance.LoadSelected();
                        }
                    }
                    else
                    {
                        if (PlayerStateMaster.sleepWalking)
                        {
                            PlayerStateMaster.sleepWalking = false;
                        }
                        ScoreManager.OnLevelWasLoaded();
                        GameGUI.appLoad = Application.loadedLevel;
                        Application.LoadLevel(Application.loadedLevel + 1);
                    }
		        }
                else
                {
                    // Unlike the Wake path, non-tutorial levels here show the goal GUI and move to
                    // Inactive instead of loading the Shop scene directly.
                    if (LevelLoader.Instance.getCurrent() + 1 < LevelLoader.maxLevels)
                    {
                        GameGUI.SetGoal(true);
                        SwapState(PlayerStateMaster.INACTIVE);
                    }
                    else
                    {
                        LevelLoader.Instance.FinalCut();
                    }
                }
            }
        }
    }
    public override void Sleep()
    {
        // The level's collected money is reported to the achievement stat before the base Sleep
        // runs.
        AchievementManager.SetAchievementStat("MONEY", ScoreManager.GetLvCollect(), true);
        base.Sleep();
    }

}
