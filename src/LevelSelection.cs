/*
 * Runs the level-selection page. It draws one world's grid of level buttons with previous, next
 * and back controls, and turns a click or a joystick press into a level load. Start reads
 * LevelLoader to fill locked, which every path then uses, and Awake builds five JoystickButtonMenu
 * objects from the same inspector Rects. With a joypad, LateUpdate moves focus between three parts
 * (world arrows, level grid, back) and handles presses, while OnGUI only draws. With a mouse,
 * OnGUI both draws and handles clicks. Changing world calls SetBackG to swap the background
 * object, and leaving sets killScene; LateUpdate then returns to the main page and clears
 * setBackGround, so the next OnGUI reruns Start.
 */
using UnityEngine;
using System.IO;

public class LevelSelection : MonoBehaviour {
	
	/// <summary>
	/// These rectangles are set in the inspector. OnGUI overwrites their x and y each frame from
	/// the matching *Off vector plus the aspect offsets.
	/// </summary>
	public Rect nameLabel;
	/// <summary>
	/// Indexed by global level number across all worlds; locked and levelOff use the same indexing.
	/// </summary>
	public Rect[] level;
	public Rect back;
	public Rect next;
	public Rect previous;
	
	/// <summary>
	/// True for every level above index. It is built in Start, so it is null until Start has run.
	/// </summary>
	private bool[] locked;
	
	public string currentName;
	/// <summary>
	/// Highest global level number that is unlocked; every level from 0 up to it is playable.
	/// </summary>
	private int index;
	private Rect frontGRect;

	public Rect lvNameBGRect;

	/// <summary>
	/// 0, 1 and 2 select the Lab, Dungeon and Prison worlds, matching worldName, the title textures
	/// and the three grid menus. Next and previous wrap it within 0 to LevelLoader.maxWorlds - 1.
	/// </summary>
	[HideInInspector]
	public int currentWorld;

	/// <summary>
	/// Background objects for each world. SetBackG destroys the other worlds' objects when it
	/// creates one, and leaving the page destroys all of them.
	/// </summary>
	private GameObject labB, dgnB, prisonB;

	/// <summary>
	/// Cleared when the page is left; OnGUI calls Start again while it is false, which rebuilds the
	/// background and the locked table.
	/// </summary>
	private bool setBackGround = false;

	public GUISkin lvSelect;
	public GUIStyle nextStyle, prevStyle, backStyle, lockStyle;
	public Texture2D LabTxt, DgnTxt, PrisonTxt, lvNameBG;
	private Texture2D worldTxt;

	/// <summary>
	/// Design positions captured in Awake, before any aspect offset is added.
	/// </summary>
	public Vector2 nameLabelOff;
	public Vector2[] levelOff;
	public Vector2 backOff;
	public Vector2 nextOff;
	public Vector2 previousOff;

	/// <summary>
	/// Hover state for RectContain: the rect that last made the hover sound, and whether the mouse
	/// is still inside it.
	/// </summary>
	private bool contained = false;
	private Rect lastRect;
	private string[] worldName = new string[LevelLoader.maxWorlds];

	/// <summary>
	/// Set by the back button or Escape and acted on at the end of LateUpdate.
	/// </summary>
	private bool killScene = false;

	private int joyLastButton = 0;

	/// <summary>
	/// Per-world grid menus for the joypad. Their slots are numbered from 0 within the world, not
	/// by global level number.
	/// </summary>
	private Rect[] joyLabRect;
	private string[] joyLabText;
	private GUIStyle[] LabStyleArr;
	[HideInInspector]
	public JoystickButtonMenu JoyLabMenu;

	private Rect[] joyDgnRect;
	private string[] joyDgnText;
	private GUIStyle[] DgnStyleArr;
	[HideInInspector]
	public JoystickButtonMenu JoyDgnMenu;

	private Rect[] joyPrisonRect;
	private string[] joyPrisonText;
	private GUIStyle[] PrisonStyleArr;
	[HideInInspector]
	public JoystickButtonMenu JoyPrisonMenu;

	private Rect[] joyBackRect;
	private string[] joyBackText;
	private GUIStyle[] backStyleArr;
	[HideInInspector]
	public JoystickButtonMenu JoyBackMenu;

	/// <summary>
	/// Two-slot menu with previous in slot 0 and next in slot 1; LateUpdate treats result 0 as
	/// previous.
	/// </summary>
	private Rect[] joyNextRect;
	private string[] joyNextText;
	private GUIStyle[] nextStyleArr;
	[HideInInspector]
	public JoystickButtonMenu JoynextMenu;

	/// <summary>
	/// verticalTimer limits vertical moves to one per half second. currentPart is the focused
	/// region: 0 world arrows, 1 level grid, 2 back button.
	/// </summary>
	private float verticalTimer = 0.0f;
	private int currentPart = 0;

	private void Awake()
	{
		// Keeping the inspector positions lets OnGUI re-add the AspectUtility offsets each frame
		// without the offsets piling up.
		nameLabelOff = new Vector2(nameLabel.x, nameLabel.y);
		levelOff = new Vector2[level.Length];
		backOff = new Vector2(back.x, back.y);
		nextOff = new Vector2(next.x, next.y);
		previousOff = new Vector2(previous.x, previous.y);

		for (int i = 0; i < level.Length; i++)
		{
			levelOff[i].x = level[i].x;
			levelOff[i].y = level[i].y;
		}

		frontGRect = new Rect(0, 0, GameGUI.nativeWidth, GameGUI.nativeHeight);

		killScene = false;

		// Fixed slot counts per world. Each must cover the number of levels in that world's
		// worldMinLv..worldMaxLv range, or the index writes below go out of range.
		joyLabRect = new Rect[18];
		joyLabText = new string[18];

		joyDgnRect = new Rect[15];
		joyDgnText = new string[15];

		joyPrisonRect = new Rect[15];
		joyPrisonText = new string[15];

		// Splits the global level list into the three menus. Lab slots keep the global index. A
		// Dungeon level i goes to slot i - 1 - worldMaxLv[0], so if worldMaxLv[0] were 17, level
		// 18 would be slot 0 labelled 1; Prison uses worldMaxLv[1] the same way.
		for (int i = 0; i < level.Length; i++)
		{
			if (i >= LevelLoader.worldMinLv[0] && i <= LevelLoader.worldMaxLv[0])
			{
				joyLabRect[i] = level[i];
				joyLabText[i] = (i + 1).ToString();
			}

			if (i >= LevelLoader.worldMinLv[1] && i <= LevelLoader.worldMaxLv[1])
			{
				joyDgnRect[i - 1 - LevelLoader.worldMaxLv[0]] = level[i];
				int tempIndex = i - 1 - LevelLoader.worldMaxLv[0];
				joyDgnText[i - 1 - LevelLoader.worldMaxLv[0]] = (tempIndex + 1).ToString();
			}
			if (i >= LevelLoader.worldMinLv[2] && i <= LevelLoader.worldMaxLv[2])
			{
				joyPrisonRect[i - 1 - LevelLoader.worldMaxLv[1]] = level[i];
				int tempIndex = i - 1 - LevelLoader.worldMaxLv[1];
				joyPrisonText[i - 1 - LevelLoader.worldMaxLv[1]] = (tempIndex + 1).ToString();
			}
		}

		// Rect is a struct, so these menus hold copies of the level positions as they are in
		// Awake, without the offsets OnGUI adds later.
		JoyLabMenu = new JoystickButtonMenu(joyLabRect.Length, joyLabRect, joyLabText, "JoyJump", JoystickButtonMenu.JoyAxis.Horizontal, true);
		JoyDgnMenu = new JoystickButtonMenu(joyDgnRect.Length, joyDgnRect, joyDgnText, "JoyJump", JoystickButtonMenu.JoyAxis.Horizontal, true);
		JoyPrisonMenu = new JoystickButtonMenu(joyPrisonRect.Length, joyPrisonRect, joyPrisonText, "JoyJump", JoystickButtonMenu.JoyAxis.Horizontal, true);

		joyBackRect = new Rect[1];
		joyBackRect[0] = back;
		
		joyBackText = new string[1];
		joyBackText[0] = string.Empty;

		backStyleArr = new GUIStyle[1];
		backStyleArr[0] = backStyle;
		
		JoyBackMenu = new JoystickButtonMenu(joyBackRect.Length, joyBackRect, joyBackText, "JoyJump", JoystickButtonMenu.JoyAxis.Horizontal, backStyleArr, false);

		joyNextRect = new Rect[2];
		joyNextRect[0] = previous;
		joyNextRect[1] = next;

		joyNextText = new string[2];
		joyNextText[0] = string.Empty;
		joyNextText[1] = string.Empty;
		
		nextStyleArr = new GUIStyle[2];
		nextStyleArr[0] = prevStyle;
		nextStyleArr[1] = nextStyle;
		
		JoynextMenu = new JoystickButtonMenu(joyNextRect.Length, joyNextRect, joyNextText, "JoyJump", JoystickButtonMenu.JoyAxis.Horizontal, nextStyleArr, false);

		// -1 leaves the grid menus unfocused; LateUpdate restores a focus from GetLastFocused once
		// the grid part becomes active.
		JoyLabMenu.SetFocusIndex(-1);
		JoyDgnMenu.SetFocusIndex(-1);
		JoyPrisonMenu.SetFocusIndex(-1);
	}

	public void LateUpdate()
	{
		// Joypad navigation and presses are handled here; in this mode OnGUI only draws the menus.
		if (GameGUI.joyPad)
		{
			// A vertical move needs the axis at exactly 1 or -1 and at least half a second since
			// the last move. The timer stops growing at 0.5 and is reset only after a move.
			if (verticalTimer >= 0.5f)
			{
				// On a positive axis, part 0 wraps to part 2. The grid either moves focus back one
				// row of 6 slots or hands focus to part 0. Part 2 goes to the grid, or straight to
				// part 0 when the world's first level is locked and the grid has nothing to focus.
				if (Input.GetAxis("JoyVertical") == 1)
				{
					if (currentPart == 0)
					{
						currentPart = 2;
					}
					else if (currentPart == 1)
					{
						// A row is 6 slots. When the step would fall before the world's first
						// slot, or the locked test holds, focus leaves the grid for the world
						// arrows instead.
						int tempFocus = 0;

						if (currentWorld == 0)
						{
							tempFocus = JoyLabMenu.currentFocus;
							
							if (tempFocus - 6 < LevelLoader.worldMinLv[0])
							{
								currentPart -= 1;
							}
							else if (locked[LevelLoader.worldMinLv[0] + tempFocus])
							{
								currentPart -= 1;
							}
							else
							{
								tempFocus -= 6;
								JoyLabMenu.SetFocusIndex(tempFocus);
							}
						}

						if (currentWorld == 1)
						{
							tempFocus = JoyDgnMenu.currentFocus;
							
							if (LevelLoader.worldMaxLv[0] + tempFocus - 5 < LevelLoader.worldMinLv[1])
							{
								currentPart -= 1;
							}
							else if (locked[LevelLoader.worldMinLv[1] + tempFocus])
							{
								currentPart -= 1;
							}
							else
							{
								tempFocus -= 6;
								JoyDgnMenu.SetFocusIndex(tempFocus);
							}
						}

						if (currentWorld == 2)
						{
							tempFocus = JoyPrisonMenu.currentFocus;
							
							if (LevelLoader.worldMaxLv[1] + tempFocus - 5 < LevelLoader.worldMinLv[2])
							{
								currentPart -= 1;
							}
							else if (locked[LevelLoader.worldMinLv[2] + tempFocus])
							{
								currentPart -= 1;
							}
							else
							{
								tempFocus -= 6;
								JoyPrisonMenu.SetFocusIndex(tempFocus);
							}
						}
					}
					else
					{
						if (locked[LevelLoader.worldMinLv[currentWorld]])
						{
							currentPart -= 2;
						}
						else
						{
							currentPart -= 1;
						}
					}

					verticalTimer = 0.0f;
				}
				else if (Input.GetAxis("JoyVertical") == -1)
				{
					if (currentPart == 2)
					{
						currentPart = 0;
					}
					else if (currentPart == 1)
					{
						int tempFocus = 0;
						
						if (currentWorld == 0)
						{
							tempFocus = JoyLabMenu.currentFocus;
							
							// Example: with focus 14 and worldMaxLv[0] = 17, 14 + 6 = 20 passes
							// the limit, so focus moves to the back button.
							if (tempFocus + 6 > LevelLoader.worldMaxLv[0])
							{
								currentPart += 1;
							}
							else if (locked[LevelLoader.worldMinLv[0] + (tempFocus + 6)])
							{
								currentPart += 1;
							}
							else
							{
								tempFocus += 6;
								JoyLabMenu.SetFocusIndex(tempFocus);
							}
						}
						
						if (currentWorld == 1)
						{
							tempFocus = JoyDgnMenu.currentFocus;
							
							if (LevelLoader.worldMaxLv[0] + tempFocus + 6 >= LevelLoader.worldMaxLv[1])
							{
								currentPart += 1;
							}
							else if (locked[LevelLoader.worldMinLv[1] + (tempFocus + 6)])
							{
								currentPart += 1;
							}
							else
							{
								tempFocus += 6;
								JoyDgnMenu.SetFocusIndex(tempFocus);
							}
						}
						
						if (currentWorld == 2)
						{
							tempFocus = JoyPrisonMenu.currentFocus;
							
							if (LevelLoader.worldMaxLv[1] + tempFocus + 6 >= LevelLoader.worldMaxLv[2])
							{
								currentPart += 1;
							}
							else if (locked[LevelLoader.worldMinLv[2] + (tempFocus + 6)])
							{
								currentPart += 1;
							}
							else
							{
								tempFocus += 6;
								JoyPrisonMenu.SetFocusIndex(tempFocus);
							}
						}
					}
					else
					{
						if (locked[LevelLoader.worldMinLv[currentWorld]])
						{
							currentPart += 2;
						}
						else
						{
							currentPart += 1;
						}
					}

					verticalTimer = 0.0f;
				}
			}
			else
			{
				verticalTimer += Time.deltaTime;
			}

			// Each part clears the focus of the menus it does not own, so only one button is
			// highlighted at a time.
			int result = -1;

			switch (currentPart)
			{
				case 0:
					JoyBackMenu.SetFocusIndex(-1);
					JoyLabMenu.SetFocusIndex(-1);
					JoyDgnMenu.SetFocusIndex(-1);
					JoyPrisonMenu.SetFocusIndex(-1);

					// On entering this part with no focus, the last focused arrow is restored.
					if (JoynextMenu.currentFocus == -1)
					{
						JoynextMenu.SetFocusIndex(JoynextMenu.GetLastFocused());
					}

					// When the menu reports axis movement, Delay is scheduled to reset
					// isCheckingJoy on all menus after the given number of seconds.
					if (JoynextMenu.CheckJoystickAxis())
					{
						Invoke("Delay", 0.5f);
					}

					result = JoynextMenu.CheckJoystickButton();
					
					// Previous and next both wrap. For example, with three worlds, previous from 0
					// gives 2; SetBackG then swaps the background to match.
					if (result == 0)
					{
						if (SoundManager.instance != null)
						{
							SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
						}
						
						if (currentWorld <= 0)
						{
							currentWorld = LevelLoader.maxWorlds-1;
						}
						else
						{
							currentWorld--;
						}
						
						SetBackG(currentWorld);
					}
					else if (result == 1)
					{
						if (SoundManager.instance != null)
						{
							SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
						}
						
						if(currentWorld >= LevelLoader.maxWorlds-1)
						{
							currentWorld = 0;
						}
						else
						{
							currentWorld++;
						}
						
						SetBackG(currentWorld);
					}
					break;
				case 1:
					JoyBackMenu.SetFocusIndex(-1);
					JoynextMenu.SetFocusIndex(-1);

					switch (currentWorld)
					{
						case 0:
							JoyDgnMenu.SetFocusIndex(-1);
							JoyPrisonMenu.SetFocusIndex(-1);

							if (JoyLabMenu.currentFocus == -1)
							{
								JoyLabMenu.SetFocusIndex(JoyLabMenu.GetLastFocused());
							}

							if (JoyLabMenu.CheckJoystickAxis())
							{
								Invoke("Delay", 0.2f);
							}

							// A focus on a locked level is moved. Normally it goes to slot 0. When
							// the last focus was already 0, it goes to the highest unlocked slot,
							// found by scanning down from the end; with levels 0 to 5 unlocked,
							// that is 5.
							if (locked[JoyLabMenu.currentFocus])
							{
								if (JoyLabMenu.GetLastFocused() != 0)
								{
									JoyLabMenu.SetFocusIndex(0);
								}
								else if (JoyLabMenu.GetLastFocused() == 0)
								{
									for (int i = joyLabRect.Length - 1; i >= 0; --i)
									{
										if (!locked[i])
										{
											JoyLabMenu.SetFocusIndex(i);
											break;
										}
									}
								}
							}

							result = JoyLabMenu.CheckJoystickButton();
							
							// result is the pressed slot; for the Lab it equals the global level
							// number.
							if (result != -1)
							{
								if (SoundManager.instance != null)
								{
									SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
								}
								
								// Without a saved GameData.xml the chosen level is ignored and the
								// tutorial scene loads instead; GameGUI.appLoad records the scene
								// being left.
								if (!File.Exists(LevelLoader.dataPath + "/GameData.xml"))
								{
									GameGUI.appLoad = Application.loadedLevel;
									Application.LoadLevel("Tutorial1");
								}
								else
								{
									LevelLoader.Instance.SelectLevel(result);
									GameGUI.appLoad = Application.loadedLevel;
									Application.LoadLevel("Loader");
								}
							}
							break;
						case 1:
							JoyLabMenu.SetFocusIndex(-1);
							JoyPrisonMenu.SetFocusIndex(-1);

							if (JoyDgnMenu.currentFocus == -1)
							{
								JoyDgnMenu.SetFocusIndex(JoyDgnMenu.GetLastFocused());
							}
							
							if (JoyDgnMenu.CheckJoystickAxis())
							{
								Invoke("Delay", 0.2f);
							}
							
							// If the world's first level is locked, every later one is too, so the
							// focus is cleared.
							if (locked[LevelLoader.worldMaxLv[0] + 1])
							{
								JoyDgnMenu.SetFocusIndex(-1);
							}
							else if (locked[LevelLoader.worldMaxLv[0] + 1 + JoyDgnMenu.currentFocus])
							{
								if (JoyDgnMenu.GetLastFocused() != 0)
								{
									JoyDgnMenu.SetFocusIndex(0);
								}
								else if (JoyDgnMenu.GetLastFocused() == 0)
								{
									for (int i = joyDgnRect.Length - 1; i >= 0; --i)
									{
										if (!locked[(LevelLoader.worldMaxLv[0] + 1) + i])
										{
											JoyDgnMenu.SetFocusIndex(i);
											break;
										}
									}
								}
							}
							
							// A pressed slot is turned back into a global level by worldMaxLv[0] +
							// result + 1, the inverse of the Awake mapping, so slot 0 is the level
							// right after the Lab's last.
							result = JoyDgnMenu.CheckJoystickButton();
							
							if (result != -1)
							{
								if (SoundManager.instance != null)
								{
									SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
								}
								
								if (!File.Exists(LevelLoader.dataPath + "/GameData.xml"))
								{
									GameGUI.appLoad = Application.loadedLevel;
									Application.LoadLevel("Tutorial1");
								}
								else
								{
									LevelLoader.Instance.SelectLevel(LevelLoader.worldMaxLv[0] + (result + 1)); // add plus 1 for lvlSelectStuff
									GameGUI.appLoad = Application.loadedLevel;
									Application.LoadLevel("Loader");
								}
							}
							break;
						case 2:
							JoyDgnMenu.SetFocusIndex(-1);
							JoyLabMenu.SetFocusIndex(-1);

							if (JoyPrisonMenu.currentFocus == -1)
							{
								JoyPrisonMenu.SetFocusIndex(JoyPrisonMenu.GetLastFocused());
							}
							
							if (JoyPrisonMenu.CheckJoystickAxis())
							{
								Invoke("Delay", 0.2f);
							}
							
							// Same handling as the Dungeon grid, offset by worldMaxLv[1] instead.
							if (locked[LevelLoader.worldMaxLv[1] + 1])
							{
								JoyPrisonMenu.SetFocusIndex(-1);
							}
							else if (locked[LevelLoader.worldMaxLv[1] + 1 + JoyPrisonMenu.currentFocus])
							{
								if (JoyPrisonMenu.GetLastFocused() != 0)
								{
									JoyPrisonMenu.SetFocusIndex(0);
								}
								else if (JoyPrisonMenu.GetLastFocused() == 0)
								{
									for (int i = joyPrisonRect.Length - 1; i >= 0; --i)
									{
										if (!locked[(LevelLoader.worldMaxLv[1] + 1) + i])
										{
											JoyPrisonMenu.SetFocusIndex(i);
											break;
										}
									}
								}
							}
							
							result = JoyPrisonMenu.CheckJoystickButton();
							
							if (result != -1)
							{
								if (SoundManager.instance != null)
								{
									SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
								}
								
								if (!File.Exists(LevelLoader.dataPath + "/GameData.xml"))
								{
									GameGUI.appLoad = Application.loadedLevel;
									Application.LoadLevel("Tutorial1");
								}
								else
								{
									LevelLoader.Instance.SelectLevel(LevelLoader.worldMaxLv[1] + (result + 1)); // add plus 1 for lvlSelectStuff
									GameGUI.appLoad = Application.loadedLevel;
									Application.LoadLevel("Loader");
								}
							}
							break;
					}

					break;
				case 2:
					JoyDgnMenu.SetFocusIndex(-1);
					JoyPrisonMenu.SetFocusIndex(-1);
					JoynextMenu.SetFocusIndex(-1);
					JoyLabMenu.SetFocusIndex(-1);

					// The back menu has one slot, so activating this part always focuses slot 0.
					if (JoyBackMenu.currentFocus != 0)
					{
						JoyBackMenu.SetFocusIndex(0);
					}

					if (JoyBackMenu.CheckJoystickAxis())
					{
						Invoke("Delay", 0.5f);
					}

					result = JoyBackMenu.CheckJoystickButton();
					
					// Only a press sets killScene; the page is torn down further down in the same
					// call.
					if (result == 0)
					{
						if (SoundManager.instance != null)
						{
							SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONBACK);
						}
						
						killScene = true;
					}
					break;
			}
		}

		// Runs in both input modes. It returns to the main page, destroys whichever backgrounds
		// exist and clears setBackGround, so reopening the page reruns Start.
		if (killScene)
		{
			SplashGUI.instance.SwapPage(SplashGUI.MAIN);
			
			if (dgnB != null)
			{
				DestroyImmediate(dgnB);
			}
			if (prisonB != null)
			{
				DestroyImmediate(prisonB);
			}
			if (labB != null)
			{
				DestroyImmediate(labB);
			}
			
			setBackGround = false;
			killScene = false;
		}
	}

	/// <summary>
	/// Scheduled by Invoke after axis movement in any part. It clears isCheckingJoy on all five
	/// menus together, whichever one triggered it.
	/// </summary>
	private void Delay()
	{
		JoynextMenu.isCheckingJoy = false;
		JoyBackMenu.isCheckingJoy = false;
		JoyLabMenu.isCheckingJoy = false;
		JoyDgnMenu.isCheckingJoy = false;
		JoyPrisonMenu.isCheckingJoy = false;
	}
	
	public void Start () 
	{
		// Unity calls this once, and OnGUI calls it again whenever setBackGround is false. The
		// null checks keep an existing background from being duplicated on a repeat call.
		worldName[0] = "Lab";
		worldName[1] = "Dungeon";
		worldName[2] = "Prison";
		
		switch (currentWorld)
		{
			case 0:
				if (labB == null)
				{
					labB = Instantiate(Resources.Load("BackG's/LabLevelSelect")) as GameObject;
				}
				break;
			case 1:
				if (dgnB == null)
				{
					dgnB = Instantiate(Resources.Load("BackG's/DgnLevelSelect")) as GameObject;
				}
				break;
			case 2:
				if (prisonB == null)
				{
					prisonB = Instantiate(Resources.Load("BackG's/PrisonLevelSelect")) as GameObject;
				}
				break;
		}
		
		setBackGround = true;

		// index becomes the highest unlocked global level. Outside the demo, RetWorld's result
		// first picks a world range. If lastLevel lies strictly inside that range, one more level
		// opens: with worldMinLv 0, worldMaxLv 17 and lastLevel 4, index is 5. At the range's
		// first or last level, index stays at lastLevel.
		if (GameGUI.demoVer)
		{
			index = LevelLoader.lastLevel;
		}
		else
		{
			index = LevelLoader.RetWorld();

			if (LevelLoader.lastLevel < LevelLoader.worldMaxLv[index] && LevelLoader.lastLevel > LevelLoader.worldMinLv[index])
			{
				index = LevelLoader.lastLevel + 1;
			}
			else
			{
				index = LevelLoader.lastLevel;
			}
		}

		locked = new bool[level.Length];
		
		// Every level up to index is open: index 5 unlocks 0 to 5 and locks 6 onward, across all
		// worlds.
		for (int i = 0; i < level.Length; i++)
		{
			if (index >= i)
			{
				locked[i] = false;
			}
			else
			{
				locked[i] = true;
			}
		}

		// The joypad starts in the grid unless the world's first level is locked, in which case
		// the world arrows get focus.
		if (locked[LevelLoader.worldMinLv[currentWorld]])
		{
			currentPart = 0;
		}
		else
		{
			currentPart = 1;
		}
	}
	
	public void OnGUI () 
	{
		GameGUI.SetAspect();
		GUI.skin = lvSelect;
		
		// Picks the world title texture that is drawn at nameLabel.
		switch (currentWorld)
		{
		case 0:
			if (worldTxt != LabTxt)
			{
				worldTxt = LabTxt;
			}
			break;
		case 1:
			if (worldTxt != DgnTxt)
			{
				worldTxt = DgnTxt;
			}
			break;
		case 2:
			if (worldTxt != PrisonTxt)
			{
				worldTxt = PrisonTxt;
			}
			break;
		}
		// After the page was left, the first OnGUI call rebuilds the background and the locked
		// table.
		if (!setBackGround)
		{
			Start();
		}
		
		GUI.DrawTexture(lvNameBGRect, lvNameBG);
		
		// Positions are rebuilt from the saved design offsets plus the current aspect offsets, so
		// repeated frames do not add up. When GetCam is null, the last positions are kept.
		if (AspectUtility.GetCam != null)
		{
			nameLabel.x = nameLabelOff.x + AspectUtility.xOffset;
			nameLabel.y = nameLabelOff.y + AspectUtility.yOffset;

			for (int i = 0; i < level.Length; i++)
			{
				level[i].x = levelOff[i].x + AspectUtility.xOffset;
				level[i].y = levelOff[i].y + AspectUtility.yOffset;
			}

			back.x = backOff.x + AspectUtility.xOffset;
			back.y = backOff.y + AspectUtility.yOffset;

			next.x = nextOff.x + AspectUtility.xOffset;
			next.y = nextOff.y + AspectUtility.yOffset;

			previous.x = previousOff.x + AspectUtility.xOffset;
			previous.y = previousOff.y + AspectUtility.yOffset;
		}
		
		LevelLoader.Instance.GetSelectedLevel();//can also be used to get the name of level
		
		GUI.Label(nameLabel, worldTxt);
		
		if (!GameGUI.joyPad)
		{
			// Mouse mode draws only the current world's levels. Locked ones appear as lockStyle
			// buttons whose clicks are ignored; the others are numbered buttons that load their
			// level on click.
			for (int i = 0; i < level.Length; i++)
			{
				if (i >= LevelLoader.worldMinLv[currentWorld] && i <= LevelLoader.worldMaxLv[currentWorld])
				{
					if (locked[i])
					{
						GUI.Button(level[i], string.Empty, lockStyle);
					}
					else
					{
						// Labels restart at 1 in each world, while SelectLevel still receives the
						// global index i; in the Dungeon, global i shows as i - 1 - worldMaxLv[0]
						// + 1.
						int displayInt = i;
						
						if(currentWorld == 1)
						{
							displayInt = i - 1 - LevelLoader.worldMaxLv[0];
						}
						if(currentWorld == 2)
						{
							displayInt = i - 1 - LevelLoader.worldMaxLv[1];
						}
						
						RectContain(level[i]);
						
						if (GUI.Button(level[i], (displayInt + 1).ToString()))
						{
							if (SoundManager.instance != null)
							{
								SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
							}
							
							if (!File.Exists(LevelLoader.dataPath + "/GameData.xml"))
							{
								GameGUI.appLoad = Application.loadedLevel;
								Application.LoadLevel("Tutorial1");
							}
							else
							{
								LevelLoader.Instance.SelectLevel(i);
								GameGUI.appLoad = Application.loadedLevel;
								Application.LoadLevel("Loader");
							}
						}
					}
				}
			}
			
			// Hover sounds for the arrows and the back button. RectContain sounds only for the
			// first rect entered until contained is cleared below.
			RectContain(next);
			RectContain(previous);
			RectContain(back);
			
			if (GUI.Button(next, string.Empty, nextStyle))
			{
				// In the demo version next and previous change nothing.
				if (!GameGUI.demoVer)
				{
					if (SoundManager.instance != null)
					{
						SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
					}
					
					if (currentWorld >= LevelLoader.maxWorlds-1)
					{
						currentWorld = 0;
					}
					else
					{
						currentWorld++;
					}
					
					SetBackG(currentWorld);
				}
			}
			
			if (GUI.Button(previous, string.Empty, prevStyle))
			{
				if (!GameGUI.demoVer)
				{
					if (SoundManager.instance != null)
					{
						SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
					}
					
					if (currentWorld <= 0)
					{
						currentWorld = LevelLoader.maxWorlds-1;
					}
					else
					{
						currentWorld--;
					}
					
					SetBackG(currentWorld);
				}
			}
			
			// Escape acts as back in mouse mode.
			if (GUI.Button(back, string.Empty, backStyle) || Input.GetKeyDown(KeyCode.Escape))
			{
				if (SoundManager.instance != null)
				{
					SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONBACK);
				}
				
				killScene = true;
			}
			
			// Once the mouse leaves the rect that made the last hover sound, contained is cleared
			// so the next rect entered can sound again.
			if (!lastRect.Contains(Event.current.mousePosition) && contained)
			{
				lastRect = new Rect(0, 0, 0, 0);
				contained = false;
			}
		}
		else
		{
			// Joypad mode: the menus draw their own buttons and focus, and locked levels are drawn
			// again on top with lockStyle.
			switch (currentWorld)
			{
				case 0:
					JoyLabMenu.DisplayButtons();
					break;
				case 1:
					JoyDgnMenu.DisplayButtons();
					break;
				case 2:
					JoyPrisonMenu.DisplayButtons();
					break;
			}

			JoynextMenu.DisplayButtons();
			JoyBackMenu.DisplayButtons();

			for (int i = 0; i < level.Length; i++)
			{
				if (i >= LevelLoader.worldMinLv[currentWorld] && i <= LevelLoader.worldMaxLv[currentWorld])
				{
					if (locked[i])
					{
						GUI.Button(level[i], string.Empty, lockStyle);
					}
				}
			}
		}
		
		// Drawn after everything else, over the whole native-size area, with the skin's box style.
		GUI.Box(frontGRect, string.Empty);

		if (GameGUI.joyPad)
		{
			JoyBackMenu.CheckJoystickButton();
		}
	}

	public void SetBackG(int currWorld)
	{
		// Loads a fresh background from Resources for currWorld, then destroys the other two
		// worlds' backgrounds if they exist.
		switch (currWorld)
		{
		case 0:
			labB = Instantiate(Resources.Load("BackG's/LabLevelSelect")) as GameObject;
			
			if(dgnB != null)
			{
				DestroyImmediate(dgnB);
			}
			if(prisonB != null)
			{
				DestroyImmediate(prisonB);
			}
			break;
		case 1:
			dgnB = Instantiate(Resources.Load("BackG's/DgnLevelSelect")) as GameObject;
			
			if(labB != null)
			{
				DestroyImmediate(labB);
			}
			if(prisonB != null)
			{
				DestroyImmediate(prisonB);
			}
			break;
		case 2:
			prisonB = Instantiate(Resources.Load("BackG's/PrisonLevelSelect")) as GameObject;
			
			if(labB != null)
			{
				DestroyImmediate(labB);
			}
			if(dgnB != null)
			{
				DestroyImmediate(dgnB);
			}
			break;
		}
	}
	
	/// <summary>
	/// Plays the hover sound once when the mouse first enters a rectangle. It stays silent until
	/// contained is cleared, and never overlaps itself while BUTTONOVER is still playing.
	/// </summary>
	public void RectContain(Rect toCheck)
	{
		if (toCheck.Contains(Event.current.mousePosition) && !contained)
		{
			lastRect = toCheck;
			
			if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BUTTONOVER))
			{
				SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONOVER, 0.45f);
			}
			
			contained = true;
		}
	}
}
