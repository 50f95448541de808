/*
 * Runs the upgrade shop screen: it draws layered textures, four tabs that each show one GameObject
 * from pages, a label naming the next level, and buttons that go to the splash menu or onward.
 * Mouse input is handled inside OnGUI, while joypad input is handled in LateUpdate through three
 * JoystickButtonMenu objects, with currentPart choosing the active row. Every page swap and
 * navigation first asks GetAbleness whether an item on the shown page is busy, and does nothing
 * while it is. The static instance and currentValue are shared with other classes.
 */
using UnityEngine;
using System.Xml;

public class SceneShop : MonoBehaviour
{
	public const int NONE = -1;
	public const int SPEED = 0;
	public const int BURST = 1;
	public const int WALLGRIP = 2;
	public const int JUMP = 3;
	public const int BURSTSPEED = 4;

	public GameObject[] pages;
	public Rect GuiTips;
	public Rect label;
	public Rect speed;
	public Rect burst;
	public Rect wallGrip;
	public Rect jump;
	public Rect nextLevel;
	public Rect back;
	public Rect main;
	public Rect backSplash;
	public Rect shopTitle;
	public Rect continueRect;
	public static SceneShop instance;
	bool musicFade;
	float musicFliterTimer;
	public GUISkin upgradeSkin;
	public Texture2D mainBG;
	public Texture2D backShop;
	public Texture2D frontShop;
	public Texture2D titleBG;
	public Texture2D titleTxt;
	public Texture2D btnBGTxt;
	public Rect btnBGRect;
	public Texture2D continueTxt;
	public Texture2D alphaTxt;
	public GUIStyle speedTab;
	public GUIStyle burstTab;
	public GUIStyle wallGripTab;
	public GUIStyle jumpTab;
	public GUIStyle backButton;
	public GUIStyle menuButton;
	public GUIStyle continueButton;
	string nextLvStr;
	bool contained;
	Rect lastRect;
	bool firstEnter;
	int joyLastButton;

	Rect[] joyUpgradeRect;
	string[] joyUpgradeText;
	GUIStyle[] upgradeStyleArr;
	JoystickButtonMenu JoyUpgradeMenu;

	Rect[] joyBackRect;
	string[] joyBackText;
	GUIStyle[] backStyleArr;
	JoystickButtonMenu JoyBackMenu;

	Rect[] joyNextRect;
	string[] joyNextText;
	GUIStyle[] nextStyleArr;
	JoystickButtonMenu JoynextMenu;

	Rect[] joyPurchaseRect;
	string[] joyPurchaseText;
	GUIStyle[] purchaseStyleArr;
	JoystickButtonMenu JoyPurchaseRect;

	public int currentPart;
	float verticalTimer;

	Rect mainBGRect = new Rect(0, 0, GameGUI.nativeWidth, GameGUI.nativeHeight);
	Rect alphaTxtRect = new Rect(0, 0, GameGUI.nativeWidth, GameGUI.nativeHeight);
	Rect backShopRect = new Rect(192, 171.5f, 640, 425);
	Rect titleBGRect = new Rect(0, 75, GameGUI.nativeWidth, 103);
	Rect frontShopRect = new Rect(0, 0, GameGUI.nativeWidth, GameGUI.nativeHeight);

	/// <summary>
	/// Indexed by the SPEED to BURSTSPEED constants; LateUpdate compares the first four entries
	/// against the last item index of each page.
	/// </summary>
	public static int[] currentValue = new int[5];

	void Awake()
	{
		// Rect is a struct, so these arrays hold copies of the inspector rects as they are at
		// Awake; later edits to speed and the other rects do not move the joypad buttons.
		joyUpgradeRect = new Rect[4];
		joyUpgradeRect[0] = speed;
		joyUpgradeRect[1] = burst;
		joyUpgradeRect[2] = wallGrip;
		joyUpgradeRect[3] = jump;
		joyUpgradeText = new string[4];
		joyUpgradeText[0] = string.Empty;
		joyUpgradeText[1] = string.Empty;
		joyUpgradeText[2] = string.Empty;
		joyUpgradeText[3] = string.Empty;
		upgradeStyleArr = new GUIStyle[4];
		upgradeStyleArr[0] = speedTab;
		upgradeStyleArr[1] = burstTab;
		upgradeStyleArr[2] = wallGripTab;
		upgradeStyleArr[3] = jumpTab;
		JoyUpgradeMenu = new JoystickButtonMenu(joyUpgradeRect.Length, joyUpgradeRect, joyUpgradeText, "JoyJump", JoystickButtonMenu.JoyAxis.Horizontal, upgradeStyleArr, true);

		joyBackRect = new Rect[1];
		joyBackRect[0] = backSplash;
		joyBackText = new string[1];
		joyBackText[0] = string.Empty;
		backStyleArr = new GUIStyle[1];
		backStyleArr[0] = backButton;
		JoyBackMenu = new JoystickButtonMenu(joyBackRect.Length, joyBackRect, joyBackText, "JoyJump", JoystickButtonMenu.JoyAxis.Horizontal, backStyleArr, false);

		joyNextRect = new Rect[2];
		joyNextRect[0] = continueRect;
		joyNextRect[1] = main;
		joyNextText = new string[2];
		joyNextText[0] = string.Empty;
		// Only the menu button gets text; on the joypad path the continue button's picture is
		// drawn by OnGUI as a label.
		joyNextText[1] = "Menu";
		nextStyleArr = new GUIStyle[2];
		nextStyleArr[0] = continueButton;
		nextStyleArr[1] = menuButton;
		JoynextMenu = new JoystickButtonMenu(joyNextRect.Length, joyNextRect, joyNextText, "JoyJump", JoystickButtonMenu.JoyAxis.Horizontal, nextStyleArr, false);
	}

	public void OnEnable()
	{
		// Only the first enabled shop becomes the static instance that SwapPage and GetAbleness
		// read.
		if(instance == null)
			instance = this;
		// NONE matches no page index, so this hides every page until OnGUI picks one.
		SwapPage(NONE);
		if(Application.loadedLevelName != "Splash")
		{
			GameDataXml.LoadForMobilShop();
			// Appends the world and level numbers to the name. When the current level is its
			// world's last, the next is the first of the following world, so world 0 gives "2 -
			// 1". Otherwise the level number is GetRealLv() + 2, so 3 gives "1 - 5". World 0
			// compares GetRealLv(), while other worlds compare GetLvRaw().
			nextLvStr = GetNextLvName();
			if(LevelLoader.currentWorld == 0)
			{
				if(LevelLoader.GetRealLv() == LevelLoader.worldMaxLv[LevelLoader.currentWorld])
					nextLvStr = nextLvStr + " " + (LevelLoader.currentWorld + 2) + " - " + 1;
				else
					nextLvStr = nextLvStr + " " + (LevelLoader.currentWorld + 1) + " - " + (LevelLoader.GetRealLv() + 2);
			}
			else if(LevelLoader.GetLvRaw() == LevelLoader.worldMaxLv[LevelLoader.currentWorld])
				nextLvStr = nextLvStr + " " + (LevelLoader.currentWorld + 2) + " - " + 1;
			else
				nextLvStr = nextLvStr + " " + (LevelLoader.currentWorld + 1) + " - " + (LevelLoader.GetRealLv() + 2);
		}
		if(SoundManager.instance != null)
		{
			if(Application.loadedLevelName != "Splash")
			{
				SoundManager.instance.StopBackSound();
				// Outside the splash scene the music is cut and a low-pass sweep starts in OnGUI;
				// on the splash scene the shop keeps or starts SHOPMUSIC unfiltered.
				musicFade = true;
			}
			else
			{
				musicFade = false;
				if(!SoundManager.instance.IsMusicPlaying((int)SOUNDFX.SHOPMUSIC))
					SoundManager.instance.PlayMusic((int)SOUNDFX.SHOPMUSIC);
			}
		}
		musicFliterTimer = 0;
		firstEnter = false;
	}

	public void OnGUI()
	{
		GameGUI.SetAspect();
		if(!firstEnter)
		{
			// Random.Range with ints excludes its upper bound, so the first frame opens one of
			// pages 0 to 3 at random, and the joypad tab focus moves to that page.
			SwapPage(Random.Range(0, 4));
			firstEnter = true;
			if(GameGUI.joyPad)
				JoyUpgradeMenu.SetFocusIndex(GetCurrentPage());
		}
		// As musicFliterTimer goes from 0 to 1, the cutoff slides from mainFrequence down to 1.5
		// times minMusicFrequence and the second argument from 1 to 2. Lerp clamps, so both values
		// hold once the timer passes 1.
		if(musicFade)
			SoundManager.instance.MusicLowPassFilter(Mathf.Lerp(SoundManager.mainFrequence, SoundManager.instance.minMusicFrequence * 1.5f, musicFliterTimer), Mathf.Lerp(1, 2, musicFliterTimer));
		if(SoundManager.instance != null)
			musicFliterTimer += Time.deltaTime * SoundManager.instance.filterTimeScale;

		if(mainBG != null)
		{
			GUI.depth = 0;
			GUI.DrawTexture(mainBGRect, mainBG);
			GUI.depth = 10;
		}
		if(alphaTxt != null)
		{
			GUI.depth = 1;
			GUI.DrawTexture(alphaTxtRect, alphaTxt);
			GUI.depth = 10;
		}
		if(backShop != null)
		{
			GUI.depth = 2;
			GUI.DrawTexture(backShopRect, backShop);
			GUI.depth = 10;
		}
		if(titleBG != null)
		{
			GUI.depth = 15;
			GUI.DrawTexture(titleBGRect, titleBG);
			GUI.depth = 10;
		}
		if(frontShop != null)
		{
			GUI.depth = 20;
			GUI.DrawTexture(frontShopRect, frontShop);
			GUI.depth = 10;
		}
		GUI.skin = upgradeSkin;
		GUI.Box(shopTitle, titleTxt);
		GUI.Label(nextLevel, nextLvStr);

		if(!GameGUI.joyPad)
		{
			// Each RectContain call plays a hover sound when the mouse first enters that tab; the
			// contained flag blocks repeats until the check at the end of OnGUI clears it.
			RectContain(speed);
			RectContain(burst);
			RectContain(wallGrip);
			RectContain(jump);
			// GUI.Button is evaluated first, so a click is taken even when demoVer blocks the page
			// change.
			if(GUI.Button(speed, string.Empty, speedTab) && !GameGUI.demoVer)
			{
				if(SoundManager.instance != null)
					SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
				SwapPage(SPEED);
			}
			if(GUI.Button(burst, string.Empty, burstTab) && !GameGUI.demoVer)
			{
				if(SoundManager.instance != null)
					SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
				SwapPage(BURST);
			}
			if(GUI.Button(wallGrip, string.Empty, wallGripTab) && !GameGUI.demoVer)
			{
				if(SoundManager.instance != null)
					SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
				SwapPage(WALLGRIP);
			}
			if(GUI.Button(jump, string.Empty, jumpTab) && !GameGUI.demoVer)
			{
				if(SoundManager.instance != null)
					SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
				SwapPage(JUMP);
			}
		}
		else
			JoyUpgradeMenu.DisplayButtons();

		// On the splash scene only a back button is offered; inside a level the shop offers
		// continue and a return to the splash menu.
		if(Application.loadedLevelName == "Splash")
		{
			if(!GameGUI.joyPad)
			{
				RectContain(backSplash);
				if(GUI.Button(backSplash, string.Empty, backButton) && !GetAbleness())
				{
					if(SoundManager.instance != null)
						SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONBACK);
					SplashGUI.instance.SwapPage(SplashGUI.MAIN);
				}
			}
			else
				JoyBackMenu.DisplayButtons();
		}
		else if(!GameGUI.joyPad)
		{
			RectContain(back);
			RectContain(main);
			GUI.DrawTexture(btnBGRect, btnBGTxt);
			if(GUI.Button(continueRect, continueTxt, continueButton) && !GetAbleness())
			{
				if(SoundManager.instance != null)
					SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
				LevelLoader.Instance.NextLevel();
			}
			if(GUI.Button(main, "Menu", menuButton) && !GetAbleness())
			{
				if(SoundManager.instance != null)
					SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
				// appLoad keeps the index of the level being left before Splash loads.
				GameGUI.appLoad = Application.loadedLevel;
				Application.LoadLevel("Splash");
			}
		}
		else
		{
			GUI.DrawTexture(btnBGRect, btnBGTxt);
			JoynextMenu.DisplayButtons();
			// The joypad continue button has empty text, so continueTxt is drawn over it using the
			// skin's second custom style.
			GUI.Label(continueRect, continueTxt, GUI.skin.customStyles[1]);
		}

		// Clears the hover latch once the mouse leaves the rect that set it, so entering another
		// button plays the sound again.
		if(!lastRect.Contains(Event.current.mousePosition) && contained)
		{
			lastRect = new Rect(0, 0, 0, 0);
			contained = false;
		}
	}

	/// <summary>
	/// Returns true, meaning busy, when any active item on an active page reports GetSecurity. It
	/// reads the static instance, so OnEnable must have set it first.
	/// </summary>
	static bool GetAbleness()
	{
		bool busy = false;
		for(int i = 0; i < instance.pages.Length; i++)
		{
			if(instance.pages[i].active)
			{
				UpgradeSelect select = instance.pages[i].GetComponent<UpgradeSelect>();
				for(int j = 0; j < select.items.Length; j++)
				{
					if(select.items[j].gameObject.active && select.items[j].GetSecurity())
						busy = true;
				}
			}
		}
		return busy;
	}

	public void LateUpdate()
	{
		// ALLUPGRADES is set once each of the first four upgrades has reached its page's last item
		// index, for example 4 on a page with 5 items.
		if(AchievementManager.instance != null
			&& currentValue[0] == pages[0].GetComponent<UpgradeSelect>().items.Length - 1
			&& currentValue[1] == pages[1].GetComponent<UpgradeSelect>().items.Length - 1
			&& currentValue[2] == pages[2].GetComponent<UpgradeSelect>().items.Length - 1
			&& currentValue[3] == pages[3].GetComponent<UpgradeSelect>().items.Length - 1)
		{
			AchievementManager.SetAchievementStat("ALLUPGRADES", 1, false);
		}
		if(Application.loadedLevelName == "Splash" && Input.GetKeyUp(KeyCode.Escape) && !GetAbleness())
		{
			if(SoundManager.instance != null)
				SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONBACK);
			SplashGUI.instance.SwapPage(SplashGUI.MAIN);
		}
		if(GameGUI.joyPad)
		{
			// verticalTimer allows one row move per 0.5 s. The axis must read exactly 1 or -1, and
			// no move happens while GetAbleness reports busy.
			if(verticalTimer >= 0.5f)
			{
				if(!GetAbleness())
				{
					if(Input.GetAxis("JoyVertical") == 1f)
					{
						// currentPart is the row: 0 for the upgrade tabs, 1 for a row where no
						// menu has focus, and 2 for the bottom buttons. Up from 0 wraps to 2 and
						// down from 2 wraps to 0; returning to row 0 puts tab focus back on the
						// shown page.
						if(currentPart == 0)
							currentPart = 2;
						else
						{
							if(currentPart == 1)
								JoyUpgradeMenu.SetFocusIndex(GetCurrentPage());
							currentPart--;
						}
						verticalTimer = 0;
					}
					else if(Input.GetAxis("JoyVertical") == -1f)
					{
						if(currentPart == 2)
						{
							currentPart = 0;
							JoyUpgradeMenu.SetFocusIndex(GetCurrentPage());
						}
						else
							currentPart++;
						verticalTimer = 0;
					}
				}
			}
			else
				verticalTimer += Time.deltaTime;

			int pressed = -1;
			switch(currentPart)
			{
			case 0:
				JoyUpgradeMenu.enabled = true;
				JoyBackMenu.SetFocusIndex(-1);
				if(Application.loadedLevelName != "Splash")
					JoynextMenu.SetFocusIndex(-1);
				// When a menu reports an axis move, Delay runs 0.5 s later and clears
				// isCheckingJoy on each enabled menu.
				if(JoyUpgradeMenu.CheckJoystickAxis())
					Invoke("Delay", 0.5f);
				pressed = JoyUpgradeMenu.CheckJoystickButton();
				// The shown page follows tab focus, so moving along the tabs switches pages
				// without a press; a press only plays the select sound.
				SwapPage(JoyUpgradeMenu.currentFocus);
				if(SoundManager.instance != null && pressed != -1)
					SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
				break;
			case 1:
				JoyBackMenu.SetFocusIndex(-1);
				JoyUpgradeMenu.SetFocusIndex(-1);
				if(Application.loadedLevelName != "Splash")
					JoynextMenu.SetFocusIndex(-1);
				break;
			case 2:
				if(Application.loadedLevelName == "Splash")
				{
					JoyUpgradeMenu.SetFocusIndex(-1);
					JoyBackMenu.enabled = true;
					if(JoyBackMenu.currentFocus == -1)
						JoyBackMenu.SetFocusIndex(0);
					if(JoyBackMenu.CheckJoystickAxis())
						Invoke("Delay", 0.5f);
					pressed = JoyBackMenu.CheckJoystickButton();
					if(pressed == 0)
					{
						if(SoundManager.instance != null)
							SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONBACK);
						SplashGUI.instance.SwapPage(SplashGUI.MAIN);
						// Input axes are reset right after the button acts and the splash page
						// changes.
						Input.ResetInputAxes();
					}
				}
				else
				{
					JoynextMenu.enabled = true;
					// Entering the bottom row with no focus starts it on continue.
					if(JoynextMenu.currentFocus == -1)
						JoynextMenu.SetFocusIndex(0);
					if(JoynextMenu.CheckJoystickAxis())
						Invoke("Delay", 0.5f);
					pressed = JoynextMenu.CheckJoystickButton();
					switch(pressed)
					{
					case 0:
						if(SoundManager.instance != null)
							SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
						LevelLoader.Instance.NextLevel();
						Input.ResetInputAxes();
						break;
					case 1:
						if(SoundManager.instance != null)
							SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
						GameGUI.appLoad = Application.loadedLevel;
						Application.LoadLevel("Splash");
						Input.ResetInputAxes();
						break;
					}
				}
				break;
			}
		}
	}

	void Delay()
	{
		if(JoyUpgradeMenu.enabled)
			JoyUpgradeMenu.isCheckingJoy = false;
		if(JoyBackMenu.enabled)
			JoyBackMenu.isCheckingJoy = false;
		if(JoynextMenu.enabled)
			JoynextMenu.isCheckingJoy = false;
	}

	/// <summary>
	/// Activates only pageTo's own GameObject and deactivates every other page along with its
	/// children. An index outside the array, such as NONE, hides all pages. While GetAbleness is
	/// true, nothing changes.
	/// </summary>
	public static void SwapPage(int pageTo)
	{
		bool busy = GetAbleness();
		if(!busy)
		{
			for(int i = 0; i < instance.pages.Length; i++)
			{
				if(i == pageTo)
					instance.pages[i].active = true;
				else
					instance.pages[i].SetActiveRecursively(false);
			}
		}
	}

	/// <summary>
	/// Returns the first active page's index, or -1 when no page is shown.
	/// </summary>
	public int GetCurrentPage()
	{
		for(int i = 0; i < instance.pages.Length; i++)
		{
			if(instance.pages[i].active)
				return i;
		}
		return -1;
	}

	public void RectContain(Rect toCheck)
	{
		if(toCheck.Contains(Event.current.mousePosition) && !GetAbleness() && !contained)
		{
			lastRect = toCheck;
			if(SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BUTTONOVER))
				SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONOVER, 0.45f);
			contained = true;
		}
	}

	string GetNextLvName()
	{
		// Looks up the name of level getCurrent() + 1 in the list for the world that level belongs
		// to, prefixed with "B O S S : " or "Next : ".
		string name = string.Empty;
		// The next level's world picks the names, so a world's last level names the next world's first.
		if(Application.loadedLevelName.Contains("Tutorial"))
			name = "Turorial";
		else if(LevelLoader.LevelWorld(LevelLoader.Instance.getCurrent() + 1) == 0)
		{
			// The next level is the boss when this one is the level before worldMaxLv.
			if(LevelLoader.GetRealLv() + 1 == LevelLoader.worldMaxLv[LevelLoader.currentWorld])
				name = "B O S S : " + GameGUI.instance.levelNames.world1[LevelLoader.Instance.getCurrent() + 1];
			else
				name = "Next : " + GameGUI.instance.levelNames.world1[LevelLoader.Instance.getCurrent() + 1];
		}
		else
		{
			if(LevelLoader.LevelWorld(LevelLoader.Instance.getCurrent() + 1) == 1)
			{
				// Global level indices run through world1 and then world2, so subtracting world1's
				// length gives the index inside world2; with 10 names in world1, level 12 maps to
				// world2[2].
				int index = LevelLoader.Instance.getCurrent() + 1 - GameGUI.instance.levelNames.world1.Length;
				if(LevelLoader.GetLvRaw() + 1 == LevelLoader.worldMaxLv[LevelLoader.currentWorld])
					name = "B O S S : " + GameGUI.instance.levelNames.world2[index];
				else
					name = "Next : " + GameGUI.instance.levelNames.world2[index];
			}
			if(LevelLoader.LevelWorld(LevelLoader.Instance.getCurrent() + 1) == 2)
			{
				// Subtracting the lengths of both earlier lists gives the index inside world3.
				int index = LevelLoader.Instance.getCurrent() + 1 - GameGUI.instance.levelNames.world1.Length - GameGUI.instance.levelNames.world2.Length;
				if(LevelLoader.GetLvRaw() + 1 == LevelLoader.worldMaxLv[LevelLoader.currentWorld])
					name = "B O S S : " + GameGUI.instance.levelNames.world3[index];
				else
					name = "Next : " + GameGUI.instance.levelNames.world3[index];
			}
		}
		// If the scene is no tutorial and the next level's world is not 0, 1 or 2, the name stays
		// empty.
		return name;
	}
}

public class XMLReader:MonoBehaviour
{
	XmlReader xmlRead;

	public void OnEnable()
	{}
	public void Awake()
	{
	}
	public void Start()
	{
	}
}
