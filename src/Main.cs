/*
 * Runs the title menu: it draws the background and title, waits for a first mouse release or
 * joystick button, then fades the menu buttons in and sends each choice to a menu page, the
 * tutorial scene or the game loader. Mouse choices are read with GUI.Button inside OnGUI. Gamepad
 * choices come from a JoystickButtonMenu that LateUpdate polls and OnGUI draws. Both paths share
 * the start flag and the static GameGUI state (initSplash, joyPad, btnAlpha, clickBtnAlpha). Once
 * start is set, OnGUI loads the next scene.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
	private Rect backRect = new Rect(0, 0, GameGUI.nativeWidth, GameGUI.nativeHeight); 
	public Rect titleRect = new Rect(0, 210, GameGUI.nativeWidth, GameGUI.nativeHeight); 
	public Rect startGame;
	public Rect levelSelection;
	public Rect shop;
	public Rect tutorial;
	public Rect options;
	public Rect quit;
	public Rect clickToFadeRect;
	public Rect demoVerRect;
	public Rect demoSignRect;

	public Rect lockedStuffRect;
	public Rect demoShopRect;

	public Texture2D title;
	public Texture2D mainBG;
	public Texture2D lockedTxt;
	public Texture2D lockedTxtSmall;
	
	public Rect titleBGRect;
	
	/// <summary>
	/// Direction sign for tempDist, either +1 or -1, so the value swings back and forth between 0
	/// and splashMaxScale.
	/// </summary>
	private int scaleSum = 1;
	private bool SetBackG;
	public float splashScaleSpeed = 35.0f;
	public float splashMaxScale = 50.0f;
	private bool start;
	public GUISkin guiSkin;
	
	private int maxButtonId = 4;
	public float btnFadeInSpeed = 1.0f;
	
	/// <summary>
	/// Hover state: contained and lastRect make BUTTONOVER play once each time the pointer enters a
	/// button, not once every GUI pass.
	/// </summary>
	private bool contained;
	private Rect lastRect;
	
	public GUIStyle quitStyle;
	public Rect volume;
	public Rect muteRect;
	private float scaleOffset = 0.0f;
	private float tempDist = 0.0f;
	
	private int JoycurrentButton = 0;
	private int joyLastButton = 0;
	private Rect[] JoyButtonRect;
	private string[] JoyButtonText;
	private GUIStyle[] joyStyleArr;
	private JoystickButtonMenu JoyBMenu;
	
	private void Awake()
	{
		// Rect is a struct, so these entries copy the inspector values as they are in Awake. Later
		// changes to startGame and the other rects do not reach the joystick menu.
		JoyButtonRect = new Rect[6];
		JoyButtonRect[0] = startGame;
		JoyButtonRect[1] = levelSelection;
		JoyButtonRect[2] = shop;
		JoyButtonRect[3] = tutorial;
		JoyButtonRect[4] = options;
		JoyButtonRect[5] = quit;
		
		JoyButtonText = new string[6] { "Play", "Level", "Shop", "Tutorial", "Options", "Quit" };
		
		// Entries 0–4 stay null; only the Quit entry gets its own style.
		joyStyleArr = new GUIStyle[6];
		joyStyleArr[5] = quitStyle;
	}
	
	private void Start() { 
		// Marks that Start has run. OnGUI calls Start itself while this flag is still false.
		SetBackG = true;
		
		if (SoundManager.instance != null) {
			// Music is restarted only when the splash track is not already playing, so the track
			// carries on when this screen is entered again.
			if(!SoundManager.instance.IsMusicPlaying((int)SOUNDFX.SPLASHMUSIC)) {
				SoundManager.instance.CleanSounds();
				SoundManager.instance.ResetLowPassFilter();
				SoundManager.instance.PlayMusic((int)SOUNDFX.SPLASHMUSIC);
			}
		}
		
		tempDist = 0.0f;
		scaleSum = 1;
		
		// The joystick menu is built only once, so calling Start again keeps the same instance and
		// its focus.
		if (JoyBMenu == null) {
			JoyBMenu = new JoystickButtonMenu(JoyButtonRect.Length, JoyButtonRect, JoyButtonText, "JoyJump", 
		                               JoystickButtonMenu.JoyAxis.Vertical, joyStyleArr, false);
		}
		if (GameGUI.joyPad && !JoyBMenu.enabled)
			JoyBMenu.enabled = true;
	}
	
	private void FixedUpdate()
	{
		
		// Example: with speed 35 and maximum 50, tempDist climbs for about 1.43 s until it reaches
		// at least 50. It then falls at the same rate until it reaches 0 or less, and climbs
		// again.
		if(tempDist >= splashMaxScale) {
			scaleSum = -1;
		} else if(tempDist <= 0) {
			scaleSum = 1;
		}
		
		tempDist += Time.deltaTime*splashScaleSpeed*scaleSum;
		
		if (GameGUI.initSplash) { 
			FadeInBtn();
		}
	}
	
	private void LateUpdate()
	{
		if (GameGUI.joyPad) {
			// A detected axis move schedules Delay, which clears JoyBMenu.isCheckingJoy half a
			// second later.
			if (JoyBMenu.CheckJoystickAxis())
				Invoke("Delay", 0.5f);
			
			int k = JoyBMenu.CheckJoystickButton();
			// Joystick presses act only once the buttons have fully faded in. The case numbers
			// follow the order of JoyButtonText.
			if (GameGUI.btnAlpha.a >= 1) {
				switch (k) {
				case 0:
					if (SoundManager.instance != null) {
						SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONPLAY);
					}
					start = true;
					// Clearing the input axes stops the same press from being read again on the
					// next frame or by the next page.
					Input.ResetInputAxes();
					break;
				case 1:
					if (!start) { 
						if (GUI.color.a >= 1) {
							if (SoundManager.instance != null) {
								SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
							}
							SplashGUI.instance.SwapPage(SplashGUI.LVLSEL);
							Input.ResetInputAxes();
						}
					}
					break;
				case 2:
					if (!start) { 
						if (GUI.color.a >= 1) {
							if (SoundManager.instance != null) {
								SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
							}
							SplashGUI.instance.SwapPage(SplashGUI.SHOP);
							Input.ResetInputAxes();
						}
					}
					break;
				case 3:
					if (!start) { 
						if (GUI.color.a >= 1) {
							// appLoad records the index of the current scene before the tutorial
							// loads.
							GameGUI.FromSplash(true);
							GameGUI.appLoad = Application.loadedLevel;
							Application.LoadLevel("Tutorial1");
							Input.ResetInputAxes();
						}
					}
					break;
				case 4:
					if (!start) { 
						if (GUI.color.a >= 1) {
							if (SoundManager.instance != null) {
								SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
							}
							SplashGUI.instance.SwapPage(SplashGUI.OPTIONS);
							Input.ResetInputAxes();
						}
					}
					break;
				case 5:
					if (!start) { 
						if (GUI.color.a >= 1) {
							if (SoundManager.instance != null) {
								SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
							}
							Application.Quit();
						}
					}
					break;
				}
			}
		}
	}
	
	void Delay() {
		JoyBMenu.isCheckingJoy = false;
	}
	
	private void OnGUI () { 
		GameGUI.SetAspect();
		GUI.skin = guiSkin;
		
		// Runs Start from here if it has not run yet.
		if(!SetBackG)
			Start();
		
		GUI.depth = 10;
		GUI.DrawTexture(backRect, mainBG);
		GUI.DrawTexture(titleRect, title);
		
		GUI.depth = 1;
		
		if (GameGUI.joyPad) {
			if (!GameGUI.initSplash) { 
				// Before the menu is shown, holding any of joystick buttons 0–10 reveals it and
				// puts the focus back on the first button.
				if (Input.GetKey(KeyCode.JoystickButton0) || Input.GetKey(KeyCode.JoystickButton1) || 
					Input.GetKey(KeyCode.JoystickButton2) || Input.GetKey(KeyCode.JoystickButton3) ||
					Input.GetKey(KeyCode.JoystickButton4) || Input.GetKey(KeyCode.JoystickButton5) ||
					Input.GetKey(KeyCode.JoystickButton6) || Input.GetKey(KeyCode.JoystickButton7) ||
					Input.GetKey(KeyCode.JoystickButton8) || Input.GetKey(KeyCode.JoystickButton9) ||
					Input.GetKey(KeyCode.JoystickButton10)) { 
					GameGUI.initSplash = true;
					JoycurrentButton = 0;
					joyLastButton = 0;
				}
			}
		} else {
			if (!GameGUI.initSplash) { 
			if (Input.GetMouseButtonUp(0)) { 
					GameGUI.initSplash = true; 
				}
			}
		}
		
		if (GameGUI.demoVer)
		{
			GUI.Box(demoVerRect,"Content Locked : No upgrades, just 10 levels");
			GUI.DrawTexture(lockedStuffRect,lockedTxtSmall);
			
			GUI.Label(demoSignRect, "Demo Ver");
		}
		
		if (GameGUI.initSplash) { 
			GUI.color = GameGUI.clickBtnAlpha;
			// The click prompt is drawn with clickBtnAlpha, which fades out. GUI.color then
			// switches to btnAlpha, so the buttons fade in over the same time.
			GUI.Label(clickToFadeRect, string.Empty, GUI.skin.customStyles[0]);
			
			GUI.color = GameGUI.btnAlpha;
			
			if (GameGUI.joyPad) {
				JoyBMenu.DisplayButtons();
				JoycurrentButton = JoyBMenu.currentFocus;
			} 
			
			if (!GameGUI.joyPad) {
				RectContain(startGame);
				RectContain(levelSelection);
				RectContain(shop);
				RectContain(tutorial);
				RectContain(options);
				RectContain(quit);
				if (!lastRect.Contains(Event.current.mousePosition) && contained)
				{
					lastRect = new Rect(0,0,0,0);
					contained = false;
				}
				
				// GUI.Button is evaluated before !start, so the button is still drawn after start
				// is set. The alpha check ignores clicks while the buttons are still fading in.
				if (GUI.Button(startGame, "Play") && !start) { 
					if (GUI.color.a >= 1) {
						if (SoundManager.instance != null) {
							SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONPLAY);
						}
						start = true; 
					}
				}
				if (GUI.Button(levelSelection, "Level") && !start) { 
					if (GUI.color.a >= 1) {
						if (SoundManager.instance != null) {
							SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
						}
						SplashGUI.instance.SwapPage(SplashGUI.LVLSEL);
					}
				}
				
				// In the demo, a locked texture replaces the Shop button, so Shop cannot be
				// clicked.
				if (GameGUI.demoVer) 
				{
					GUI.DrawTexture(demoShopRect,lockedTxt);
				}
				else if (GUI.Button(shop, "Shop") && !start) { 
					if (GUI.color.a >= 1) {
						if (SoundManager.instance != null) {
							SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
						}
						SplashGUI.instance.SwapPage(SplashGUI.SHOP);
					}
				}
				
				if (GUI.Button(options, "Options") && !start) { 
					if (GUI.color.a >= 1) {
						if (SoundManager.instance != null) {
							SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
						}
						SplashGUI.instance.SwapPage(SplashGUI.OPTIONS);
					}
				}
				if (GUI.Button(quit, "Quit", quitStyle) && !start) { 
					if (GUI.color.a >= 1) {
						if (SoundManager.instance != null) {
							SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
						}
						Application.Quit();
					}
				}
				if (GUI.Button(tutorial, "Tutorial") && !start) { 
					if (GUI.color.a >= 1) {
						GameGUI.FromSplash(true);
						GameGUI.appLoad = Application.loadedLevel;
						Application.LoadLevel("Tutorial1");
					}
				}
			}
			
			// Leaving the screen waits until the start sound BUTTONPLAY has finished. Saved stats send
			// play to the loader with the current level; without them, play goes to the tutorial.
			if (start) {
			  	if (SoundManager.instance != null) {
					if(!SoundManager.instance.IsFxPlaying((int)SOUNDFX.BUTTONPLAY)) {
				
						if(GameDataXml.LoadPlayerStats()) {
							LevelLoader.Instance.SelectLevel(LevelLoader.Instance.getCurrent());
							if (SoundManager.instance != null) {
								SoundManager.instance.StopMusic();
							}
							GameGUI.appLoad = Application.loadedLevel;
							Application.LoadLevel("Loader");
						}
						else {
							if (SoundManager.instance != null) {SoundManager.instance.StopMusic();}
							GameGUI.appLoad = Application.loadedLevel;
							Application.LoadLevel("Tutorial1");
						}
					}
				} else {
					// With no SoundManager there is no sound to wait for, so the scene loads in
					// the same pass that sees start.
					if(GameDataXml.LoadPlayerStats()) {
							LevelLoader.Instance.SelectLevel(LevelLoader.Instance.getCurrent());
							if (SoundManager.instance != null) {
								SoundManager.instance.StopMusic();
							}
							GameGUI.appLoad = Application.loadedLevel;
							Application.LoadLevel("Loader");
						}
						else {
							if (SoundManager.instance != null) {SoundManager.instance.StopMusic();}
							GameGUI.appLoad = Application.loadedLevel;
							Application.LoadLevel("Tutorial1");
						}
				}
			}
		} else GUI.Label (clickToFadeRect, string.Empty, GUI.skin.customStyles[0]);
	}
	
	/// <summary>
	/// Called from FixedUpdate once the menu is revealed. Alpha is checked before it is changed, so
	/// it can step a little past 1 or below 0; the &gt;= 1 checks elsewhere still pass. Example: at
	/// speed 1 with a 0.02 s step, the fade takes about 50 steps, roughly one second.
	/// </summary>
	public void FadeInBtn() {
		
		if ( GameGUI.btnAlpha.a < 1)
			GameGUI.btnAlpha.a += Time.deltaTime * btnFadeInSpeed;
		
		if ( GameGUI.clickBtnAlpha.a > 0)
			GameGUI.clickBtnAlpha.a -= Time.deltaTime * btnFadeInSpeed;
		
	}
	
	/// <summary>
	/// Plays BUTTONOVER at volume 0.45 only if that effect is not already playing. This avoids
	/// overlapping hover sounds when the pointer moves quickly across buttons.
	/// </summary>
	public void RectContain(Rect toCheck)
	{
		if (toCheck.Contains(Event.current.mousePosition) && !contained)
		{
			lastRect = toCheck;
			if (SoundManager.instance != null) {
				if(!SoundManager.instance.IsFxPlaying((int)SOUNDFX.BUTTONOVER))
					SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONOVER, 0.45f);
			}
			contained = true;
		}
		
	}
}
