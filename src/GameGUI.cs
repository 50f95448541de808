/*
 * Draws and runs the game's on-screen interface. It covers the score and combo readout, a sliding
 * level-name intro, the pause menu, the end-of-level goal menu and a tutorial skip button, all
 * around a crosshair object that persists across scenes. Awake fills the button arrays for two
 * joystick menus, Start spawns the crosshair and records layout offsets, and OnLevelWasLoaded
 * sorts each new scene into one of five modes kept in currentScene. FixedUpdate moves the intro
 * slide and the music low-pass sweep, LateUpdate moves and animates the crosshair, and Update acts
 * on joystick choices. OnGUI draws everything in a fixed native space that SetAspect scales to the
 * screen. Static fields such as goalMenu, appLoad, joyPad and fromSplash are shared with other
 * scripts through static setters and fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Start, not Awake, fetches LvNames and Tips from this same GameObject and sets instance.
/// </summary>
public class GameGUI : MonoBehaviour {

	/// <summary>
	/// Set in Start, so a script that reads it in its own Awake gets null.
	/// </summary>
	public static GameGUI instance;
	/// <summary>
	/// currentScene holds one of these five modes. OnLevelWasLoaded tests the name substrings in
	/// this order, so a scene named with both "Splash" and "Tutorial" counts as SPLASH.
	/// </summary>
	private const int SPLASH = 0;
	private const int LOADER = 1;
	private const int TUTORIAL = 2;
	private const int FINALCUT = 3;
	private const int WORLDSCENE = 4;
	
	public Texture2D blackForground;
	/// <summary>
	/// LateUpdate copies these into cross every frame, so changing them in the Inspector at runtime
	/// resizes the 2D crosshair.
	/// </summary>
	public float crossWidth = 35;
	public float crossHeight = 35;
	/// <summary>
	/// Kept in native GUI units. OnGUI rebuilds x and y from moneyOffset plus the AspectUtility
	/// offsets whenever that camera exists.
	/// </summary>
	public Rect money;
	public Rect burst;
	/// <summary>
	/// Start and OnGUI rebuild this rect relative to money. Only its x is animated while a combo
	/// fades.
	/// </summary>
	private Rect comboRect;
	public Rect cross;
	public Texture2D crosshairTex;
	public GameObject crossHair;
	/// <summary>
	/// Start finds this by the exact child name "outerRing". If no child has that name, it stays
	/// null.
	/// </summary>
	private Transform outterRing;
	private Transform midRing;
	
	/// <summary>
	/// Current uniform scale of the outer ring. Firing snaps it to minCrossScale, and on release it
	/// grows back toward maxCrossScale.
	/// </summary>
	private float crossScale;
	private Renderer innerRingRender; 					// crosshairs dots renderer
	private Renderer midRingRender;						// middle ring renderer		
	private Renderer outerRingRender;					// color changing arrows rendere
	private Color innerColor;
	
	/// <summary>
	/// Each array is cycled in order by its own color-update method. With zero or one entry the
	/// current and next indices never differ, so that renderer's color is never written.
	/// </summary>
	public Color[] midColorArr;
	public Color[] arrowColorArr;
	public Color[] dotColorArr;
	
	public float minCrossScale = 1.3f;					// min scale of outter ring
	public float maxCrossScale = 2.1f;					// max scale of outter ring
	public float arrowLerpScale = 1.3f;					// scale of arrows lerping on outter ring
	public float maxColorLerpScale = 0.5f;				// rate of color lerping
	public float ringCoolDown = 0.5f;					// rate of middle ring color change

	/// <summary>
	/// Each current/next index pair marks a finished step when the two are equal. The update method
	/// then advances next and restarts its timer.
	/// </summary>
	private int innerCurrentColor;
	private int midCurrentColor;
	private int outerNextColor;
	private int outerCurrentColor;
	private int innerNextColor;							// crosshair dots next color
	private int midNextColor;							// middle ring next color 
	private float midColorLerpTimer;
	private float innerColorLerpTimer;
	private float outerColorLerpTimer;
	/// <summary>
	/// ArrowColorUpdate raises this each frame until it passes 1, and firing resets it to 0. It
	/// drives both the cooldown before the middle ring reappears and the outer ring's regrowth.
	/// </summary>
	private float arrowLerpTimer;						// lerp arrows scaling when player stops shooting
	/// <summary>
	/// Lower bound of the idle pulse. With the default max of 2.1 the ring pulses between 2.1 and
	/// 1.9.
	/// </summary>
	private float arrowSmallScale;
	
	public Rect resume;
	public Rect mainMenu;
	public Rect retryRect;
	
	public GUIStyle guistyle;
	public GUIStyle lvStyle;
	public GUIStyle combostyle;
	public GUIStyle nextLvStyle;
	public GUIStyle pauseStyle;
	public GUIStyle lvNameOutline;
	public GUIStyle skipStyle;
	
	public GUISkin pauseSkin;
	public GUISkin goalSkin;
	
	private Rect backG;
	private Rect ForG; 
	public Rect pauseButtonRect;
	/// <summary>
	/// Only FixedUpdate clears this, when no joystick names are reported. Every joystick branch in
	/// Update and OnGUI keys off it.
	/// </summary>
	public static bool joyPad = false;						// True if controler is connected

	/// <summary>
	/// Built once from GUI.color at class initialization, with alpha 0 and alpha 1 respectively.
	/// </summary>
	public static Color btnAlpha = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0f);
	public static Color clickBtnAlpha = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
	
	/// <summary>
	/// Start sets it true, and OnGUI draws nothing until the first OnGUI pass in a SPLASH scene
	/// clears it.
	/// </summary>
	private static bool beforeSplash;
	public Texture2D alphaBack;
	public Texture2D pauseButtonBG;
	
	public Texture2D GoalBG;
	public Texture2D goalContTxt;
	public Texture2D goalRetryTxt;
	public Texture2D lootTxt;
	public Texture2D lockedTxt;

	/// <summary>
	/// Level index recorded when a menu leaves a level. The intro and level name show only when the
	/// loaded level differs from it. Retry reloads the same index, so the intro does not replay,
	/// while Continue stores the old index and loads a new one, so it does.
	/// </summary>
	public static int appLoad;
	
	/// <summary>
	/// Seconds the intro name holds at midPos. FixedUpdate counts introT down from this value.
	/// </summary>
	public float maxIntroT;
	private float introT;
	private bool introLv;
	private Rect lvIntroRec;
	private float lerpTimer;
	public float lvInVel;
	public float lvOutVel;
	
	/// <summary>
	/// Reference resolution for every GUI rect. SetAspect scales this space onto the real screen.
	/// </summary>
	public static float nativeWidth = 1042;
	public static float nativeHeight = 768;
	/// <summary>
	/// The -1 starting values never equal a screen size, so the first SetAspect call always builds
	/// realMatrix.
	/// </summary>
	private static float newNativeWidth = -1;
	private static float newNativeHeight = -1;

	public Rect skipTutorial;
	private static bool fromSplash;
	public Rect goalContainer;
	public Rect goalTips;
	public Rect goalShop;
	public Rect goalContinue;
	public Rect goalTitle;
	public Rect goalMain;						// back to main menu
	public Rect goalRetry;						// retry level
	public Rect goalNextLvName;
	private static bool goalMenu;
	
	private static List<string> tips;
	private static List<int> tipPercentage;
	private static int currentTip;
	/// <summary>
	/// Starts at -1 so the first tip draw may pick any index.
	/// </summary>
	private static int oldTip = -1;
	
	public static bool demoVer = false;
	public static bool initSplash = false;
	
	private XmlReader xmlRead;
	private static Tips gameTips;
	
	public Rect mutePic;
	public Rect volume;											// slider bar
	public Rect muteRect;
	/// <summary>
	/// Kept in 0..1, either by the slider range or by the clamp in the joystick path, and passed to
	/// SoundManager.PauseVolume.
	/// </summary>
	public static float currVol;								// master sound volume
	private static bool mute;
	public Texture2D muteOn;
	public Texture2D muteOff;
	
	public Rect currentLvRect;
	public Rect currentLvNumRect;
	private Vector2 moneyOffset;
	private Vector2 lvNameOffset;
	private Vector2 resumeOffset;
	private Vector2 mainMenuOffset;
	private Vector2 muteOffset;
	private Vector2 soundSliderOffset;
	public LvNames levelNames;
	private Vector3 lvtext3dPos;	// pos of the lvname, relative to the cam
	
	private float textWidth;
	/// <summary>
	/// The intro slides from initPos, off the right edge, to midPos, holds there, then leaves to
	/// finalPos, off the left edge. With the default 700-wide rect and a width of 1042 these x
	/// values are 1752, 332 and -700.
	/// </summary>
	private Vector2 initPos;
	private Vector2 midPos;
	private Vector2 finalPos;
	private float constY;
	/// <summary>
	/// Intro phase: 0 sliding in, 1 holding, 2 sliding out. OnGUI resets it to 0 while a level
	/// loads.
	/// </summary>
	private int motion;
	private string nextLvStrName;
	private string nextLvStr;
	public Rect nextLevel;
	
	/// <summary>
	/// An int defaults to 0, so the mode reads as SPLASH until the first OnLevelWasLoaded.
	/// </summary>
	private int currentScene;
	public static float musicFliterTimer = 0f;
	
	/// <summary>
	/// Hover-sound latch. RectContain sets both when the mouse enters a button, and the menus clear
	/// them once the mouse leaves lastRect.
	/// </summary>
	private Rect lastRect;
	private bool contained;
	
	// JOYSTICK CONTROL VARIABLES
	private int joyLastButton = 0;
	/// <summary>
	/// The index order matches the cases in Update: 0 resume, 1 retry, 2 main menu, 3 mute, 4
	/// volume slider. Rect is a struct, so these are copies of the Inspector values taken in Awake,
	/// and the offsets OnGUI later applies to resume and the others do not reach this array.
	/// </summary>
	private Rect[] JoyButtonRect;
	private string[] JoyButtonText;
	private GUIStyle[] styleArr;
	private string[] JoyButtonType;				// if it's a slider 
	private JoystickButtonMenu JoyPauseMenu;	// links the array of buttons to the device(j5). also vertical selection, by defualt
	
	private Rect[] JoyGoalRect;
	private string[] JoyGoalText;
	private GUIStyle[] goalStyleArr;
	private string[] JoyGoalType;				// if it's a slider 
	private JoystickButtonMenu JoyGoalMenu;		// links the array of buttons to the device(j5). also vertical selection, by defualt
	/// <summary>
	/// Divisor on the horizontal axis. A full deflection adds 1/80 = 0.0125 per frame, so the
	/// volume goes from 0 to 1 in 80 frames.
	/// </summary>
	private int joyVolumeSpeed = 80;
	private float joyPauseTimer;
	
	public int boss1offset = 100; 	// offset of the level intro text (used for level1-boss only)
	public GameObject cInput;
	private static custom_inputs sCInput;
	
	private static Matrix4x4 realMatrix;
	
	
	/// <summary>
	/// Awake runs before Start, so the joystick arrays hold the Inspector rects before Start builds
	/// the menus from them.
	/// </summary>
	void Awake(){
		sCInput = cInput.GetComponent<custom_inputs>();
		
		// JOYSTICK INITIALIZATION
		JoyButtonRect = new Rect[5];
		JoyButtonRect[0] = resume;
		JoyButtonRect[1] = retryRect;
		JoyButtonRect[2] = mainMenu;
		JoyButtonRect[3] = muteRect;
		JoyButtonRect[4] = volume;
		
		JoyButtonText = new string[5];
		JoyButtonText[0] = "Resume";
		JoyButtonText[1] = "Retry";
		JoyButtonText[2] = "Main Menu";
		JoyButtonText[3] = "Mute";
		JoyButtonText[4] = "";
		
		styleArr = new GUIStyle[5];
		styleArr[0] = pauseSkin.customStyles[0];
		styleArr[1] = pauseSkin.customStyles[0];
		styleArr[2] = pauseSkin.customStyles[0];
		styleArr[3] = pauseSkin.customStyles[0];
		
		JoyButtonType = new string[5];
		JoyButtonType[4] = "Slider";
		
		// Goal menu order matches the cases in Update: 0 continue, 1 retry, 2 shop, 3 main menu.
		// Continue and retry get empty text because GoalMenu draws their textures as labels over
		// the same rects.
		JoyGoalRect = new Rect[4];
		JoyGoalRect[0] = goalContinue;
		JoyGoalRect[1] = goalRetry;
		JoyGoalRect[2] = goalShop;
		JoyGoalRect[3] = goalMain;
		
		JoyGoalText = new string[4];
		JoyGoalText[0] = "";
		JoyGoalText[1] = "";
		JoyGoalText[2] = "Shop";
		JoyGoalText[3] = "Menu";
		
		goalStyleArr = new GUIStyle[4];
		
	}
	
	// Use this for initialization
	void Start () {
		instance = this;
		// The drawn crosshair replaces the system cursor.
		if (Screen.showCursor)
			Screen.showCursor = false;
		levelNames = GetComponent<LvNames>();
		gameTips = GetComponent<Tips>();
		beforeSplash = true;
		backG = new Rect(0,0,nativeWidth, nativeHeight);
		introLv = false;
		introT = maxIntroT;
		constY = 700;
		
		// Loaded from Resources and kept across scene loads. LateUpdate and OnGUI toggle this one
		// object instead of creating a new one per scene.
		crossHair = Instantiate(Resources.Load("GUI/crossHair")) as GameObject;
		DontDestroyOnLoad(crossHair);
		Transform[] arr = crossHair.GetComponentsInChildren<Transform>();
		for (int i = 0; i < arr.Length; i++)
		{
			if (arr[i].name == "outerRing")
				outterRing = arr[i];
			if (arr[i].name == "midRing")
				midRing = arr[i];
		}
		motion = 0;
		// Default intro size, used until a world scene recomputes it from the measured text width.
		lvIntroRec = new Rect(0,0,700,200);
	
		finalPos = new Vector2(-lvIntroRec.width, constY);
		midPos = new Vector2(nativeWidth - lvIntroRec.width - 10, constY);
		initPos = new Vector2(nativeWidth + lvIntroRec.width + 10, constY);
		lvIntroRec.x = initPos.x;
		lvIntroRec.y = initPos.y;
		// Places the combo readout 150 units to the right of the money box.
		comboRect = new Rect(money.x + 150, money.y, 100, money.height);
		// These offsets are the Inspector positions. OnGUI adds the AspectUtility offsets to them
		// each pass, so they must be captured before any drawing moves the rects.
		moneyOffset = new Vector2(money.x, money.y);
		resumeOffset = new Vector2 (resume.x, resume.y);
		mainMenuOffset = new Vector2 (mainMenu.x, mainMenu.y);
		muteOffset = new Vector2 (muteRect.x, muteRect.y);
		soundSliderOffset = new Vector2(volume.x, volume.y);

		if (SoundManager.instance != null)
		mute = SoundManager.instance.GetMasterMute();
		
		goalMenu = false;
		
		// The outer ring starts at full size, as if not firing.
		crossScale = maxCrossScale;
		
		// Renderers are matched by substring, so a child whose name contains more than one key is
		// assigned to each of them, and a later match overwrites an earlier one.
		Renderer[] arrCrossChildRender = crossHair.GetComponentsInChildren<Renderer>();
		for (int childCount = 0; childCount < arrCrossChildRender.Length; childCount++)
		{
			if (arrCrossChildRender[childCount].name.Contains("inner"))
			{
				// The dots' starting color is saved so LateUpdate can restore it whenever firing
				// stops.
				innerColor = arrCrossChildRender[childCount].material.color;
				innerRingRender = arrCrossChildRender[childCount];
			}
			if (arrCrossChildRender[childCount].name.Contains("mid"))
				midRingRender = arrCrossChildRender[childCount];
			
			if (arrCrossChildRender[childCount].name.Contains("outer"))
			{
				outerRingRender = arrCrossChildRender[childCount];
			}
			
		}
		arrowLerpTimer = 0f;
		arrowSmallScale = maxCrossScale - 0.2f;
		
		// Each menu is built at most once per component. Both start disabled until Update enables
		// one when it is needed.
		if(JoyPauseMenu == null)
			JoyPauseMenu = new JoystickButtonMenu(JoyButtonRect.Length,JoyButtonRect, JoyButtonText, "JoyJump", JoystickButtonMenu.JoyAxis.Vertical, styleArr, JoyButtonType, false);
		if (JoyGoalMenu == null)
			JoyGoalMenu = new JoystickButtonMenu(JoyGoalRect.Length,JoyGoalRect, JoyGoalText, "JoyJump", JoystickButtonMenu.JoyAxis.Horizontal, goalStyleArr, false);
		
		JoyPauseMenu.enabled = false;
		JoyGoalMenu.enabled = false;
		
		cross.width = crossWidth;
		cross.height = crossHeight;
	}
	
	/// <summary>
	/// Runs after each scene load. It chooses the mode, re-measures the intro, refreshes the mute
	/// state and resets joystick focus so a new scene starts on the first button.
	/// </summary>
	void OnLevelWasLoaded() {
		
		// Decides to use GUI setup as below, depending on scene
		//name contains "Splash" for splash scene
		// Tutorial for every tutorial
		// Level  for any level
		// Boss for a boss level
	    if (Application.loadedLevelName.Contains("Splash")){
			currentScene = SPLASH;
		} else if ((Application.loadedLevelName).Contains("Loader") || (Application.loadedLevelName).Contains("Logo")){
			currentScene = LOADER;
		} else if ((Application.loadedLevelName).Contains("Tutorial")){
			currentScene = TUTORIAL;
		} else if ((Application.loadedLevelName).Contains("FinalCut")){
			currentScene = FINALCUT;
		} else {
			currentScene = WORLDSCENE;
			// Only world scenes size the intro to the level name. Example: a name measuring 400
			// wide gives finalPos x -400, midPos x 1042-400-60 = 582 and initPos x 1042+400+200 =
			// 1642.
			float cmin = 0;
			float cmax = 0;
			
			GUIContent lvTxt = new GUIContent(GetCurrentLvName());
			lvStyle.CalcMinMaxWidth(lvTxt, out cmin, out cmax);	// calculates the width of the text
			lvIntroRec = new Rect(0,0, cmax, 200);
			finalPos = new Vector2(-lvIntroRec.width, constY);
			midPos = new Vector2(nativeWidth - lvIntroRec.width - 60, constY);
			initPos = new Vector2(nativeWidth + lvIntroRec.width + 200, constY);
			lvIntroRec.x = initPos.x;
			lvIntroRec.y = initPos.y;
		}
		
		//special scene where no fancy stuff is needed
		if (Application.loadedLevelName.Contains("SecretRoom"))
			introLv = true;
		// Clears the hover latch so the first button hovered in the new scene plays its sound.
		contained = false;
		
		if (SoundManager.instance != null){
			mute = SoundManager.instance.GetMasterMute();
		}
		
		// Resets focus to the first button and disables both menus, so a menu left open in the
		// last scene does not carry its selection over.
		if (JoyPauseMenu != null && JoyGoalMenu != null){
			// reset joystick focus on Level Load
			JoyPauseMenu.SetFocusIndex(0);
			JoyGoalMenu.SetFocusIndex(0);
			JoyPauseMenu.enabled = false;
			JoyGoalMenu.enabled = false;
		}
    }
	
	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the intro and filter timings
	/// follow physics steps.
	/// </summary>
	void FixedUpdate () {
		// Test to see if joypad is still connected, if off then switch to off screen control mode pausue menu
		if (joyPad && Input.GetJoystickNames().Length <= 0) {
			joyPad = false;
		}
		
		if (!Options.OnPause){
			// performs lv intro
			if ((Application.loadedLevel != appLoad) && Application.loadedLevelName.Contains("Level") && !introLv){
				switch(motion){
				// lerpTimer is tested before it is raised, so the phase advances one step after
				// the slide reaches 1. Mathf.Lerp clamps, so the overshoot does not move the rect
				// past midPos. Sliding in takes about 1/lvInVel seconds.
				case 0:
					if (lerpTimer >= 1f)
						motion ++;
					lerpTimer += Time.deltaTime * lvInVel;
					lvIntroRec.x = Mathf.Lerp(initPos.x, midPos.x, lerpTimer);
					break;
				case 1:
					// When the hold ends, lerpTimer is zeroed so the slide out starts from midPos.
					if (introT <= 0){
						lerpTimer = 0f;
						motion ++;
					}
					else
						introT -= Time.deltaTime;
					break;
				case 2:
					lerpTimer += Time.deltaTime * lvOutVel;
					lvIntroRec.x = Mathf.Lerp(midPos.x, finalPos.x, lerpTimer);
					if (lerpTimer >= 1f)
						introLv = true;
					break;
				}
			}
			
			// While the player lives, a cutoff below mainFrequence is swept back up. After a death
			// it is swept down and hasDied is cleared. The next step then finds the cutoff below
			// mainFrequence and sweeps it back up.
			if ((SoundManager.instance != null) && (PlayerStateMaster.instance != null)){
				// fliter the music while the game is in progress
				if (!PlayerStateMaster.hasDied){
					if (SoundManager.instance.GetlowPassFilter().cutoffFrequency < SoundManager.mainFrequence){
						SoundManager.instance.MusicLowPassFilter(Mathf.Lerp(SoundManager.instance.minMusicFrequence, SoundManager.mainFrequence, musicFliterTimer),Mathf.Lerp(SoundManager.instance.maxMusicResonace,1f, musicFliterTimer));
						musicFliterTimer += Time.deltaTime * SoundManager.instance.filterTimeScale;
						// Snapping the cutoff to mainFrequence makes the check above false, which
						// ends the upward sweep.
						if (musicFliterTimer >= 1f){
							musicFliterTimer = 0f;
							SoundManager.instance.GetlowPassFilter().cutoffFrequency = SoundManager.mainFrequence;
						}
					}
				}
				else{
					SoundManager.instance.MusicLowPassFilter(Mathf.Lerp(SoundManager.mainFrequence, SoundManager.instance.minMusicFrequence, musicFliterTimer),Mathf.Lerp(1f,SoundManager.instance.maxMusicResonace, musicFliterTimer));
					musicFliterTimer += Time.deltaTime * SoundManager.instance.filterTimeScale;
					if (musicFliterTimer >= 1f){
						// Clearing hasDied here hands the next step to the upward sweep, starting
						// from timer 0.
						PlayerStateMaster.hasDied = false;
						musicFliterTimer = 0f;
					}
				}
			}
		}
	}
	
	// Update function called each frame after Update
	void LateUpdate () {
		// crosshair updating
		if (Camera.mainCamera!= null && PlayerStateMaster.instance != null && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.INACTIVE 
			&& PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.GOAL && !Options.OnPause){
			
			// A joystick hides the 3D crosshair. Without one, it is shown again.
			if (joyPad){
				if (crossHair.active)
					crossHair.SetActiveRecursively(false);
			}
			else{
				if (!crossHair.active)
					crossHair.SetActiveRecursively(true);
			}
			
			// updated position to mosue position
			Vector3 crossPos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			// Sets a fixed depth for the crosshair in front of the camera, whatever depth
			// ScreenToWorldPoint returned.
			crossPos.z = - 5;
			crossHair.transform.position = crossPos;
			
			// constantly rotating the middle ring
			midRing.Rotate(0,0,2f);
			// resetting rotation to avoid value overflow
			if (outterRing.rotation.z >= 360f)
				outterRing.rotation = new Quaternion(outterRing.rotation.x,outterRing.rotation.y, 0f, outterRing.rotation.w);
			if (midRing.rotation.z >= 360f)
				midRing.rotation = new Quaternion(midRing.rotation.x, midRing.rotation.y, 0f, midRing.rotation.w);
			
			// player shoots
			if (Input.GetAxisRaw("Fire1") > 0){
				// hide the middle ring while shooting
				midRingRender.enabled = false;
				// While firing, the middle ring is hidden, the outer ring is at its smallest and
				// the timer is held at 0. This keeps the regrowth and the cooldown from starting
				// until release.
				crossScale = minCrossScale;
				arrowLerpTimer = 0; // reset ring scaling back to animation
				outterRing.localScale = new Vector3(crossScale,crossScale,0.1f);
				DotColorUpdate(); // lerps dots color
				outterRing.Rotate(0,0,5);
			}
			// player stopped shooting
			if (Input.GetAxisRaw("Fire1") == 0){
				// The middle ring comes back only once arrowLerpTimer passes ringCoolDown. With
				// the defaults 1.3 and 0.5, that is about 0.38 s after release.
				if (!midRingRender.enabled && arrowLerpTimer > ringCoolDown){
					midRingRender.enabled = true;
				}
				// since release of button, animates outterring back to playing size
				if (arrowLerpTimer < 1f){
					// Regrowth from min to max takes about 1/arrowLerpScale seconds, roughly 0.77
					// s with the default.
					crossScale = Mathf.Lerp(minCrossScale, maxCrossScale, arrowLerpTimer);
					midRing.localScale = new Vector3(crossScale,crossScale,0.1f);
					outterRing.Rotate(0,0,5);
				}
				else{
					// PingPong(Time.time*2, 1) goes from 0 to 1 and back once a second, so the
					// ring breathes between maxCrossScale and arrowSmallScale.
					crossScale = Mathf.Lerp(maxCrossScale, arrowSmallScale, Mathf.PingPong(Time.time * 2f, 1f));
					midRing.localScale = new Vector3(2f,2f,0.1f);
					outterRing.Rotate(0,0,2);
				}
				outterRing.localScale = new Vector3(crossScale,crossScale,0.1f);
				RingColorUpdate();
				// inner dots return to their original color
				innerRingRender.material.color = innerColor;
			}
			// Called in both states, so arrowLerpTimer keeps rising and the arrow colors keep
			// cycling while firing.
			ArrowColorUpdate();
		}
		// Converts the mouse from screen pixels to native GUI units. x is shifted left by half the
		// crosshair width, then scaled. y is flipped, because Input.mousePosition starts at the
		// bottom-left and GUI coordinates start at the top-left. Example: a screen 2084 wide,
		// mouse x 1000 and width 35 give (1000-17.5)*0.5 = 491.25.
		cross.x = ( Input.mousePosition.x - crossWidth/2f) * (nativeWidth / Screen.width);
		cross.y = (Screen.height - Input.mousePosition.y) * (nativeHeight / Screen.height);
		cross.width = crossWidth;
		cross.height = crossHeight;
	}
	
	// Update called once every frame, before LateUpdate
	void Update(){
		// Only executes if pause menu is active
		// Operations for controlling the joystick focus
		// Executes here because this is the FRONTEND
		if (Options.OnPause && joyPad){
			// sets focus of the joystart menu to the default pos
			if(!JoyPauseMenu.enabled){
				JoyPauseMenu.enabled = true;
				JoyPauseMenu.SetFocusIndex(0);
			}
			// Cases 0 to 3 below act on the chosen button. Any other value falls through to
			// default and does nothing.
			int jbClick = -1;			// returns with a number to determine which button was clicked
			// checks for axis input, then increments depending on up or down press
			JoyPauseMenu.CheckJoystickAxis();
			// Runs every paused joystick frame to release isCheckingJoy after a frame-counted
			// delay.
			PauseDelay();
			jbClick = JoyPauseMenu.CheckJoystickButton();
			switch (jbClick){
				case 0: // resume
					if (SoundManager.instance != null)
						SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONBACK);
					Options.OnPause = false;
					JoyPauseMenu.enabled = false;
					break;
				case 1: // retry
					if (SoundManager.instance != null)
						SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONBACK);
					Application.LoadLevel(Application.loadedLevel);
					// Storing the same index that is being reloaded stops the level-name intro
					// from replaying after a retry.
					appLoad = Application.loadedLevel;
					ScoreManager.ResetScore();
					break;
				case 2: // mainmenu 
					if (SoundManager.instance != null)
						SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
					if (PlayerStateMaster.sleepWalking)
						PlayerStateMaster.sleepWalking = false;
					Options.OnPause = false;
					appLoad = Application.loadedLevel;
					Application.LoadLevel("Splash");
					break;
				case 3: // mute
					// The mute state kept here is whatever SoundManager.Mute returns, so this
					// field follows the sound system's result.
					mute = SoundManager.instance.Mute(!mute);
					break;
				default: break;	
			}
			// adjust the horizontal slider via joysticks
			if (JoyPauseMenu.currentFocus == 4 && SoundManager.instance != null){
				// do horizontal movement to influenc the volume contorl
				currVol += Input.GetAxisRaw("JoyHorizontal") / joyVolumeSpeed;
				if (currVol >= 1f)
					currVol = 1f;
				else if (currVol <= 0f)
					currVol = 0f;
				SoundManager.instance.PauseVolume(currVol);
			}
			// lower the music vol while in pause menu
			if (SoundManager.instance.GetMusicVolume() < SoundManager.instance.GetMasterVolume() / 3f)
			{
				SoundManager.instance.PauseFadeIn(0.02f,SoundManager.instance.GetMasterVolume() / 3f);
			} else {
				SoundManager.instance.PauseFadeOut(0.02f,SoundManager.instance.GetMasterVolume() / 3f);
			}
		}
		// Operations for controlling the joystick in the goalmenu after a winning a level
		// Non-gameplay based so implemented here for front end
		if (goalMenu && joyPad){
			if(!JoyGoalMenu.enabled){
				JoyGoalMenu.enabled = true;
				JoyGoalMenu.SetFocusIndex(0);
			}
			int jbClick = -1;			// returns with a number to determine which button was clicked
			
			// checks for axis input, then increments depending on up or down press (ONLY INCREMENTING HORIZONTAL)
			if (JoyGoalMenu.CheckJoystickAxis()) //returns true if axis used
				Invoke("Delay", 0.5f);
			
			jbClick = JoyGoalMenu.CheckJoystickButton();
			switch (jbClick){
				case 0: // continue
					if (SoundManager.instance != null)
						SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
					if (PlayerStateMaster.sleepWalking)
						PlayerStateMaster.sleepWalking = false;
					// Every exit from the goal menu calls ScoreManager.OnLevelWasLoaded explicitly
					// and saves stats unless demoVer, before any scene change starts.
					ScoreManager.OnLevelWasLoaded();
					if (!demoVer)	
						GameDataXml.SavePlayerStats(1);
					
					appLoad = Application.loadedLevel;
					goalMenu = false;
					JoyGoalMenu.enabled = false;
					// Continue stores the current index in appLoad and lets LevelLoader pick the
					// next level, so the intro plays there.
					LevelLoader.Instance.NextLevel();
					break;
				case 1: // retry
					if (SoundManager.instance != null)
						SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONBACK);
					if (PlayerStateMaster.sleepWalking)
						PlayerStateMaster.sleepWalking = false;
					ScoreManager.OnLevelWasLoaded();
					goalMenu = false;
					
					if (!demoVer)
						GameDataXml.SavePlayerStats(1);
					
					Application.LoadLevel(Application.loadedLevel);
					appLoad = Application.loadedLevel;
					ScoreManager.ResetScore();
					
					JoyGoalMenu.enabled = false;
					break;
				case 2: // shop
					if (SoundManager.instance != null)
						SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONBACK);
					if (PlayerStateMaster.sleepWalking)
						PlayerStateMaster.sleepWalking = false;
					ScoreManager.OnLevelWasLoaded();
					goalMenu = false;
					
					if (!demoVer)
						GameDataXml.SavePlayerStats(1);
					
					Application.LoadLevel(Application.loadedLevel);
					appLoad = Application.loadedLevel;
					ScoreManager.ResetScore();
					
					JoyGoalMenu.enabled = false;
					Application.LoadLevel("Shop");
					break;
				case 3: // mainmenu 
					if (SoundManager.instance != null)
						SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
					if (PlayerStateMaster.sleepWalking)
						PlayerStateMaster.sleepWalking = false;
					Options.OnPause = false;
					goalMenu = false;
					appLoad = Application.loadedLevel;
					ScoreManager.OnLevelWasLoaded();
					if (!demoVer)
						GameDataXml.SavePlayerStats(1);
					
					JoyGoalMenu.enabled = false;
					Application.LoadLevel("Splash");
					break;
				default: break;	
				}
			}
		}
	
	
	/// <summary>
	/// Adds 0.02 per call, so the flag clears after 25 Update calls whatever the frame rate. At 60
	/// fps that is about 0.42 s.
	/// </summary>
	void PauseDelay(){
		if (JoyPauseMenu.isCheckingJoy){
			joyPauseTimer += 0.02f;
			if (joyPauseTimer >= 0.5f){
				JoyPauseMenu.isCheckingJoy = false;
				joyPauseTimer = 0f;
			}
		}
		
	}
	
	/// <summary>
	/// Called only by name through Invoke in Update. Renaming it breaks the goal menu's input
	/// delay.
	/// </summary>
	void Delay (){
		JoyGoalMenu.isCheckingJoy = false;
	}
	
	
	// Construction of the GUI contents in the game
	void OnGUI(){
		// Set first so that every rect drawn below uses native units.
		SetAspect();
		// setting up level intro
		if (Application.isLoadingLevel){
			introT = maxIntroT;
			introLv = false;
			motion = 0;
			lerpTimer = 0f;
		}
		
		// allows animation of the splash screen before showing any gui
		if (beforeSplash)
		{
			// The interface stays blank until a splash scene is reached. After that it draws in
			// every scene.
			if (currentScene == SPLASH)
				beforeSplash = false;
		}
		else
		{
			// pause menu GUI controls
			if (Options.OnPause)
			{
				GUI.skin = pauseSkin;
				if (crossHair.active)
					crossHair.SetActiveRecursively(false);
				
				// The level name may still be shown under the pause overlay while the intro has
				// not finished.
				if ((Application.loadedLevel != appLoad) && !introLv && currentScene != TUTORIAL){
					DrawLvName();
				}
				
				GUI.DrawTexture(backG, alphaBack);
				GUI.DrawTexture(pauseButtonRect, pauseButtonBG);
				// Buttons are repositioned from their saved offsets on each pass, following the
				// letterboxing offset reported by AspectUtility.
				if (AspectUtility.GetCam != null){
					resume.x = resumeOffset.x + AspectUtility.xOffset;
					resume.y = resumeOffset.y + AspectUtility.yOffset;
					mainMenu.x = mainMenuOffset.x + AspectUtility.xOffset;
					mainMenu.y = mainMenuOffset.y + AspectUtility.yOffset;
					muteRect.x = muteOffset.x + AspectUtility.xOffset;
					muteRect.y = muteOffset.y + AspectUtility.yOffset;
					volume.x = soundSliderOffset.x + AspectUtility.xOffset;
					volume.y = soundSliderOffset.y + AspectUtility.yOffset;
				}
				if (!joyPad){	// for mouse input
					// Each call can play the hover sound for the first listed rect under the
					// mouse. The contained latch stops the rest.
					RectContain(resume);
					RectContain(mainMenu);
					RectContain(retryRect);
					RectContain(muteRect);
					RectContain(volume);
					if (GUI.Button(resume, "Resume Game")){
						if (SoundManager.instance != null)
							SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONBACK);
						Options.OnPause = false;
					}
					if (GUI.Button(mainMenu, "Main Menu")){
						if (SoundManager.instance != null)
							SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
						if (PlayerStateMaster.sleepWalking)
							PlayerStateMaster.sleepWalking = false;
						Options.OnPause = false;
						appLoad = Application.loadedLevel;
						Application.LoadLevel("Splash");
					}
					if (GUI.Button(retryRect, "Retry")){
						if (SoundManager.instance != null)
							SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONBACK);
						Application.LoadLevel(Application.loadedLevel);
						appLoad = Application.loadedLevel;
						ScoreManager.ResetScore();
					}
					if (SoundManager.instance != null){
						// Feeds the slider value to SoundManager on every GUI pass, whether or not
						// it moved.
						currVol = GUI.HorizontalSlider(volume, currVol, 0, 1);
						SoundManager.instance.PauseVolume(currVol);
						if (SoundManager.instance.GetMusicVolume() < SoundManager.instance.GetMasterVolume() / 3f)
						{
							SoundManager.instance.PauseFadeIn(0.002f,SoundManager.instance.GetMasterVolume() / 3f);
						} else {
							SoundManager.instance.PauseFadeOut(0.002f,SoundManager.instance.GetMasterVolume() / 3f);
						}
						
						if (GUI.Button(muteRect, "Mute")){
						mute = SoundManager.instance.Mute(!mute);
						}
					}
					// Once the mouse leaves the rect that triggered the hover sound, the latch
					// opens so the next hover plays again.
					if (!lastRect.Contains(Event.current.mousePosition) && contained){
						lastRect = new Rect(0.0f,0.0f,0.0f,0.0f);
						contained = false;
					}
				}
				else {//joystick input
					JoyPauseMenu.DisplayButtons();
					
				}
				if (SoundManager.instance.GetMasterMute())
					GUI.DrawTexture(mutePic, muteOn);
				else
					GUI.DrawTexture(mutePic, muteOff);
				
				// The level name and number come from the same lookups the goal menu uses,
				// evaluated on each pass.
				GUI.Label(currentLvRect, GetCurrentLvName(), pauseSkin.customStyles[1]);
				GUI.Label(currentLvNumRect, GetCurrentLvNumber(), pauseStyle);
			}
			else {
				// Outside pause, the intro name is drawn only in world scenes.
				if ((Application.loadedLevel != appLoad) && currentScene == WORLDSCENE && !introLv)
					DrawLvName();
				
				if (currentScene == TUTORIAL){
					// When a cutscene object exists, SKIP appears only after that cutscene is
					// disabled. Skipping loads the next build index.
					if (CutScene.instance){
						if (!CutScene.instance.enabled){
							if (SoundManager.instance != null)
								SoundManager.instance.PlayLvMusic();
							if (GUI.Button(skipTutorial, "SKIP", skipStyle)){
								if (PlayerStateMaster.sleepWalking)
									PlayerStateMaster.sleepWalking = false;
								if (SoundManager.instance != null && SoundManager.instance.IsFxPlaying((int)SOUNDFX.FINALPIANO))
									SoundManager.instance.StopFX((int)SOUNDFX.FINALPIANO);
								ScoreManager.OnLevelWasLoaded();
								appLoad = Application.loadedLevel;
								//go to world 1
								Application.LoadLevel(Application.loadedLevel + 1);
							}
						}
					}else if (GUI.Button(skipTutorial, "SKIP", skipStyle)){
						// On the last tutorial, a successful stats load together with arrival from
						// the splash returns to the splash. Otherwise level 0 is selected and
						// loaded through LevelLoader.
						if (Application.loadedLevelName == "Tutorial8"){
							if (GameDataXml.LoadPlayerStats() && fromSplash){
								if (PlayerStateMaster.sleepWalking)
									PlayerStateMaster.sleepWalking = false;
								ScoreManager.OnLevelWasLoaded();
								appLoad = Application.loadedLevel;
								// Clears the flag so later tutorial runs do not return to the
								// splash unless it is set again.
								FromSplash(false);
								Application.LoadLevel("Splash");
							} else {
								if (PlayerStateMaster.sleepWalking)
									PlayerStateMaster.sleepWalking = false;
								ScoreManager.OnLevelWasLoaded();
								appLoad = Application.loadedLevel;
								LevelLoader.Instance.SelectLevel(0);
								LevelLoader.Instance.LoadSelected();
							}
						} else {
							if (PlayerStateMaster.sleepWalking)
								PlayerStateMaster.sleepWalking = false;
							ScoreManager.OnLevelWasLoaded();
							appLoad = Application.loadedLevel;
							Application.LoadLevel(Application.loadedLevel + 1);
						}
					}
				}
			}
			// display money and combos during game
			if (currentScene != SPLASH){
				// Loader and final-cut scenes show no score.
				if (currentScene == LOADER || currentScene == FINALCUT){
					//blank
				}
				else {
					if(!CutScene.instance){
						GUI.depth = 10;
						// update position according to the Aspect a
						if (AspectUtility.GetCam != null){
							money.x = moneyOffset.x + AspectUtility.xOffset;
							money.y = moneyOffset.y + AspectUtility.yOffset;
						}
						GUI.Box(money, ScoreManager.score.ToString(), guistyle);
						if (PlayerStateMaster.comboActive && PlayerStateMaster.comboHits > 1)
						{
							// While over a third of the combo time remains, the rect is rebuilt
							// 200 right and 10 below money. After that it slides toward money.x+80
							// by 3 units per OnGUI call. Example: 120 units take 40 calls, and
							// OnGUI runs more than once per frame.
							if (PlayerStateMaster.comboTimer > PlayerStateMaster.comboMaxTime / 3)
							{
								comboRect = new Rect(money.x + 200, money.y + 10 , 150, money.height);
								GUI.Box(comboRect, " + " + PlayerStateMaster.comboValue + " x 10 %", combostyle);
							}
							else
							{
								comboRect.x = Mathf.MoveTowards(comboRect.x, money.x + 80, 3);
								GUI.Box(comboRect, " +  " + PlayerStateMaster.comboValue + "  x  10  % ", combostyle);
							}
							
						}
						GUI.depth = 0;
					}
					else if (!CutScene.instance.enabled){
						GUI.depth = 10;
						if (AspectUtility.GetCam != null){
							money.x = moneyOffset.x + AspectUtility.xOffset;
							money.y = moneyOffset.y + AspectUtility.yOffset;
						}
						GUI.Box(money, ScoreManager.score.ToString(), guistyle);
						if (PlayerStateMaster.comboActive && PlayerStateMaster.comboHits > 1)
						{
							if (PlayerStateMaster.comboTimer > PlayerStateMaster.comboMaxTime / 3)
							{
								comboRect = new Rect(money.x + 150, money.y, 100, money.height);
								GUI.Box(comboRect, " +  " + PlayerStateMaster.comboValue + "  x  10  % ", combostyle);
							}
							else
							{
								comboRect.x = Mathf.MoveTowards(comboRect.x, money.x, 3);
								GUI.Box(comboRect, " +  " + PlayerStateMaster.comboValue + "  x  10  % ", combostyle);
							}
							
						}
						GUI.depth = 0;
					}
					else if (!joyPad) {
						// crosshair drawn last because i want it in front
						GUI.depth = 50;
						GUI.DrawTexture(cross, crosshairTex);
						GUI.depth = 0;
					}
				}
			}
			else
			{
				// In the splash scene the score appears only while the shop page is active.
				if (SplashGUI.instance != null) // only active in splashguis
				{
					if (SplashGUI.instance.pages[SplashGUI.SHOP].active)
					{
						GUI.depth = 10;
						if (AspectUtility.GetCam != null){
							money.x = moneyOffset.x + AspectUtility.xOffset;
							money.y = moneyOffset.y + AspectUtility.yOffset;
						}
						GUI.Box(money, ScoreManager.score.ToString(), guistyle);
						GUI.depth = 0;
					}
				}
			}
			
			// goal menu for leveling - win condition
			if (goalMenu){
				if (crossHair.active)
					crossHair.SetActiveRecursively(false);
				// Must run before GoalMenu, which shows nextLvStr.
				GetNextLv();
				GoalMenu();
			}
			
			// player died cursor change
			if (PlayerStateMaster.instance != null){
				// During pause or an inactive player state the 3D crosshair is hidden, and mouse
				// users get the flat texture instead.
				if (Options.OnPause || PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.INACTIVE){
					if (crossHair.active)
						crossHair.SetActiveRecursively(false);
					
					if (!joyPad){
						GUI.depth = 50;
						GUI.DrawTexture(cross, crosshairTex);
						GUI.depth = 0;
					}
				}
			} else {
				// no player - aka in menu screen
				if ((currentScene != LOADER && currentScene != FINALCUT) && !joyPad){ 
					GUI.depth = 50;
					GUI.DrawTexture(cross, crosshairTex);
					GUI.depth = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Advances the shared arrowLerpTimer, then steps the outer ring through arrowColorArr. It is
	/// called every active frame from LateUpdate.
	/// </summary>
	public void ArrowColorUpdate(){
		// always update timer if it isnt over
		if (arrowLerpTimer < 1)
			arrowLerpTimer += Time.deltaTime * arrowLerpScale;
		
		// Example with three colors: the indices move 0→1, 1→2, then 2→0. At the default rate of
		// 0.5, each blend takes about 2 s.
		if (outerCurrentColor == outerNextColor){
			if (outerNextColor + 1 >= arrowColorArr.Length){
				outerNextColor = 0;
			}else {
				outerNextColor++;
			}
			outerColorLerpTimer = 0;
		} else {
			// Once the blend passes 1, current catches up with next in the same call. That frame
			// draws the target color exactly, and the next call starts a new step.
			if (outerColorLerpTimer > 1)
				outerCurrentColor = outerNextColor;
			
			outerRingRender.material.color = new Color(Mathf.Lerp(arrowColorArr[outerCurrentColor].r, arrowColorArr[outerNextColor].r, outerColorLerpTimer),
				Mathf.Lerp(arrowColorArr[outerCurrentColor].g, arrowColorArr[outerNextColor].g, outerColorLerpTimer),
				Mathf.Lerp(arrowColorArr[outerCurrentColor].b, arrowColorArr[outerNextColor].b, outerColorLerpTimer),
				Mathf.Lerp(arrowColorArr[outerCurrentColor].a, arrowColorArr[outerNextColor].a, outerColorLerpTimer));
			outerColorLerpTimer += Time.deltaTime * maxColorLerpScale;
		} 
	}
	/// <summary>
	/// Same stepping as ArrowColorUpdate, applied to the middle ring with midColorArr. LateUpdate
	/// calls it only while the fire button is up.
	/// </summary>
	public void RingColorUpdate(){
		if (midCurrentColor == midNextColor){
			if (midNextColor + 1 >= midColorArr.Length){
				midNextColor = 0;
			}else {
				midNextColor++;
			}
			midColorLerpTimer = 0;
		} else {
			if (midColorLerpTimer > 1)
				midCurrentColor = midNextColor;
			
			midRingRender.material.color = new Color(Mathf.Lerp(midColorArr[midCurrentColor].r, midColorArr[midNextColor].r, midColorLerpTimer),
				Mathf.Lerp(midColorArr[midCurrentColor].g, midColorArr[midNextColor].g, midColorLerpTimer),
				Mathf.Lerp(midColorArr[midCurrentColor].b, midColorArr[midNextColor].b, midColorLerpTimer),
				Mathf.Lerp(midColorArr[midCurrentColor].a, midColorArr[midNextColor].a, midColorLerpTimer));
			midColorLerpTimer += Time.deltaTime * maxColorLerpScale;
		}
	}
	/// <summary>
	/// Same stepping for the crosshair dots with dotColorArr. LateUpdate calls it only while
	/// firing, and afterwards restores innerColor.
	/// </summary>
	public void DotColorUpdate(){
		if (innerCurrentColor == innerNextColor){
			if (innerNextColor + 1 >= dotColorArr.Length){
				innerNextColor = 0;
			}else {
				innerNextColor++;
			}
			innerColorLerpTimer = 0;
		} else {
			if (innerColorLerpTimer > 1)
				innerCurrentColor = innerNextColor;
			
			innerRingRender.material.color = new Color(Mathf.Lerp(dotColorArr[innerCurrentColor].r, dotColorArr[innerNextColor].r, innerColorLerpTimer),
				Mathf.Lerp(dotColorArr[innerCurrentColor].g, dotColorArr[innerNextColor].g, innerColorLerpTimer),
				Mathf.Lerp(dotColorArr[innerCurrentColor].b, dotColorArr[innerNextColor].b, innerColorLerpTimer),
				Mathf.Lerp(dotColorArr[innerCurrentColor].a, dotColorArr[innerNextColor].a, innerColorLerpTimer));
			innerColorLerpTimer += Time.deltaTime * maxColorLerpScale;
		}
	}
	
	////////////////////////////////////
	public void DrawBlackScreen(){
		// backG covers the whole native area, so after SetAspect the black texture fills the
		// screen.
		GUI.DrawTexture(backG, blackForground);
	}
	
	/* Draws blocks on screen for points to go to next lvl, and next lvl to unlock. */
	void GoalMenu(){
		GUI.skin = goalSkin;
		GUI.Box(goalContainer, "");
		GUI.Label(goalTitle, " You Collect:  $    " + ScoreManager.GetLvCollect());
		// currentTip was chosen in SetGoal through findTip, so the tip stays the same while the
		// menu is open.
		GUI.Label(goalTips, " TIP : " + gameTips.GetTip(currentTip), GUI.skin.customStyles[0]);
		
		nextLvStrName = GetNextLvName();
		// Combines the next level's name with the "world - level" text built by GetNextLv.
		GUI.Label(goalNextLvName, nextLvStrName + "   ( " + nextLvStr + " )", GUI.skin.customStyles[0]);
		if (!joyPad){
			RectContain(goalMain);
			RectContain(goalShop);
			RectContain(goalContinue);
			RectContain(goalRetry);
			if (GUI.Button(goalMain, "Menu")){
				if (SoundManager.instance != null)
					SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
				if (PlayerStateMaster.sleepWalking)
					PlayerStateMaster.sleepWalking = false;
				Options.OnPause = false;
				appLoad = Application.loadedLevel;
				ScoreManager.OnLevelWasLoaded();
				if (!demoVer)
					GameDataXml.SavePlayerStats(1);
				goalMenu = false;
				Application.LoadLevel("Splash");
			}
			
			if (demoVer) {
				// The demo draws a locked image in place of the shop button, so the shop cannot be
				// chosen.
				GUI.DrawTexture(goalShop, lockedTxt);
			} else {
				if (GUI.Button(goalShop, "Shop")){
					if (SoundManager.instance != null)
						SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
					if (PlayerStateMaster.sleepWalking)
						PlayerStateMaster.sleepWalking = false;
					ScoreManager.OnLevelWasLoaded();
					if (!demoVer)
						GameDataXml.SavePlayerStats(1);
					appLoad = Application.loadedLevel;
					goalMenu = false;
					Application.LoadLevel("Shop");
				}
			}
			
			// Return also counts as Continue, but only on the mouse path.
			if (GUI.Button(goalContinue, goalContTxt) || Input.GetKeyDown(KeyCode.Return)){
				if (SoundManager.instance != null)
					SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
				if (PlayerStateMaster.sleepWalking)
					PlayerStateMaster.sleepWalking = false;
				ScoreManager.OnLevelWasLoaded();
				if (!demoVer)
					GameDataXml.SavePlayerStats(1);
				appLoad = Application.loadedLevel;
				goalMenu = false;
				LevelLoader.Instance.NextLevel();
			}
			
			if (GUI.Button(goalRetry, goalRetryTxt))
			{
				if (SoundManager.instance != null)
					SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONBACK);
				if (PlayerStateMaster.sleepWalking)
					PlayerStateMaster.sleepWalking = false;
				ScoreManager.OnLevelWasLoaded();
				goalMenu = false;
				
				if (!demoVer)
					GameDataXml.SavePlayerStats(1);
				
				Application.LoadLevel(Application.loadedLevel);
				appLoad = Application.loadedLevel;
				ScoreManager.ResetScore();
			}
			if (!lastRect.Contains(Event.current.mousePosition) && contained){
				lastRect = new Rect(0.0f,0.0f,0.0f,0.0f);
				contained = false;
			}
		} else {
			// use joystick to navigate through winscreen
			JoyGoalMenu.DisplayButtons();
			GUI.Label(goalContinue, goalContTxt, GUI.skin.customStyles[1]);
			GUI.Label(goalRetry, goalRetryTxt, GUI.skin.customStyles[1]);
		}
	}
	
	private static void findTip(){
		// Range(int,int) excludes its upper bound, so GetTipLen() as the bound lets every tip be
		// picked. The loop only ends once the roll passes that tip's percentage and
		// differs from the last tip. With a single selectable index equal to oldTip, or
		// percentages that never pass, it loops forever.
		int findTip = UnityEngine.Random.Range(0,gameTips.GetTipLen());
		bool foundTip = false;
		while (!foundTip){
			findTip = UnityEngine.Random.Range(0,gameTips.GetTipLen());
			// Random.Range(0,100) yields 0..99, so a tip with percentage 30 passes on rolls 0–30,
			// which is 31 of 100. A percentage of 100 or more always passes.
			if (oldTip != findTip && gameTips.GetTipPercentage(findTip) >= UnityEngine.Random.Range(0,100)){
				foundTip = true;
			}
		}
		// Remembering the pick makes the next call choose a different index.
		currentTip = findTip;
		oldTip = currentTip;
	}
	
	
	/// <summary>
	/// Builds the "world - level" label for the next level. World 0 compares GetRealLv against
	/// worldMaxLv, other worlds compare GetLvRaw. Example: if worldMaxLv[0] is 6, GetRealLv 3 gives
	/// "1 - 5", 5 gives "B O S S", and 6 gives "2 - 1".
	/// </summary>
	private void GetNextLv(){
		if (LevelLoader.currentWorld == 0){
			if (LevelLoader.GetRealLv() == LevelLoader.worldMaxLv[LevelLoader.currentWorld])
				nextLvStr = (LevelLoader.currentWorld + 2) + " - " + 1;
			else if (LevelLoader.GetRealLv() + 1 == LevelLoader.worldMaxLv[LevelLoader.currentWorld])
				nextLvStr = ("B O S S");
			else
				nextLvStr = (LevelLoader.currentWorld + 1) + " - " + (LevelLoader.GetRealLv() + 2);
		}else {
			if (LevelLoader.GetLvRaw() == LevelLoader.worldMaxLv[LevelLoader.currentWorld])
				nextLvStr = (LevelLoader.currentWorld + 2) + " - " + 1;
			else if (LevelLoader.GetLvRaw() + 1 == LevelLoader.worldMaxLv[LevelLoader.currentWorld])
				nextLvStr = ("B O S S");
			else
				nextLvStr = (LevelLoader.currentWorld + 1) + " - " + (LevelLoader.GetRealLv() + 2);
			}
	}
	
	/// <summary>
	/// Indexes one global level list split across world1, world2 and world3. A world-2 index is the
	/// global index minus world1.Length. Example: with 8 world-1 names, global 10 reads world2[2].
	/// </summary>
	private string GetNextLvName(){
		string nextLvName = string.Empty;
		// The next level's world picks the names, so a world's last level names the next world's first.
		if (Application.loadedLevelName.Contains("Tutorial")){
			nextLvName = "Turorial";
		} else if (LevelLoader.LevelWorld(LevelLoader.Instance.getCurrent() + 1) == 0){
			// The next level is the boss when this one is the level before worldMaxLv, as in GetNextLv.
			if (LevelLoader.GetRealLv() + 1 == LevelLoader.worldMaxLv[LevelLoader.currentWorld])
				nextLvName = ("B O S S : " + levelNames.world1[LevelLoader.Instance.getCurrent() + 1]);
			else
				nextLvName = ("Next : " + levelNames.world1[LevelLoader.Instance.getCurrent() + 1]);
		} else {
			// If the next level's world is not 0, 1 or 2, no branch matches and the name stays
			// empty.
			if (LevelLoader.LevelWorld(LevelLoader.Instance.getCurrent() + 1) == 1){
				if (LevelLoader.GetLvRaw() + 1 == LevelLoader.worldMaxLv[LevelLoader.currentWorld])
					nextLvName = ("B O S S : " + levelNames.world2[(LevelLoader.Instance.getCurrent() + 1) - levelNames.world1.Length]);
				else
					nextLvName = ("Next : " + levelNames.world2[(LevelLoader.Instance.getCurrent() + 1) - levelNames.world1.Length]);
			}
			if (LevelLoader.LevelWorld(LevelLoader.Instance.getCurrent() + 1) == 2){
				if (LevelLoader.GetLvRaw() + 1 == LevelLoader.worldMaxLv[LevelLoader.currentWorld])
					nextLvName = ("B O S S : " + levelNames.world3[(LevelLoader.Instance.getCurrent() + 1) - levelNames.world1.Length - levelNames.world2.Length]);
				else
					nextLvName = ("Next : " + levelNames.world3[(LevelLoader.Instance.getCurrent() + 1) - levelNames.world1.Length - levelNames.world2.Length]);
			}
		}
		return nextLvName;
	}
	
	/// <summary>
	/// Uses the same split indexing as GetNextLvName, but for the current level. A boss is marked
	/// when the level equals worldMaxLv rather than the level before it.
	/// </summary>
	private string GetCurrentLvName(){
		string lvName = string.Empty;
		if (Application.loadedLevelName.Contains("Tutorial")){
			lvName = "Turorial";
		} else if (LevelLoader.currentWorld == 0){
			if (LevelLoader.GetRealLv() == LevelLoader.worldMaxLv[LevelLoader.currentWorld])
				lvName = ("B O S S : " + levelNames.world1[LevelLoader.Instance.getCurrent()]);
			else
				lvName = (levelNames.world1[LevelLoader.Instance.getCurrent()]);
		} else {
			if (LevelLoader.LevelWorld(LevelLoader.Instance.getCurrent()) == 1){
				// The secret room is named directly, not looked up in world2.
				if (Application.loadedLevelName.Contains("SecretRoom"))
					lvName = "Imaginarium";
				else if (LevelLoader.GetLvRaw() == LevelLoader.worldMaxLv[LevelLoader.currentWorld]){
					lvName = ("B O S S : " + levelNames.world2[LevelLoader.Instance.getCurrent() - levelNames.world1.Length]);
				}
				else
					lvName = (levelNames.world2[LevelLoader.Instance.getCurrent() - levelNames.world1.Length]);
			}
			if (LevelLoader.LevelWorld(LevelLoader.Instance.getCurrent()) == 2){
				if (LevelLoader.GetLvRaw() == LevelLoader.worldMaxLv[LevelLoader.currentWorld])
					lvName = ("B O S S : " + levelNames.world3[LevelLoader.Instance.getCurrent() - levelNames.world1.Length - levelNames.world2.Length]);
				else
					lvName = (levelNames.world3[LevelLoader.Instance.getCurrent() - levelNames.world1.Length - levelNames.world2.Length]);
			}
		}
		return lvName;
	}
	
	/// <summary>
	/// Converts the zero-based world and level to one-based text. Example: world 1 and real level 2
	/// give "Level  2 - 3". Tutorials return an empty string.
	/// </summary>
	private string GetCurrentLvNumber(){
		if (!Application.loadedLevelName.Contains("Tutorial")){
			//integer representation of current lv
			if (LevelLoader.currentWorld == 0)
				return ("Level  " + (LevelLoader.currentWorld + 1) + " - " + (LevelLoader.GetRealLv() + 1));
			else {
				if (Application.loadedLevelName.Contains("SecretRoom"))
					return ("Level ? ? ?");
				else 
					return ("Level  " + (LevelLoader.currentWorld + 1) + " - " + (LevelLoader.GetRealLv() + 1));
			}
		}
		else
			return string.Empty;
	}
	
	/// <summary>
	/// Read only when the last tutorial is skipped, to decide between returning to the splash and
	/// loading level 0.
	/// </summary>
	public static void FromSplash(bool cameFromSplash){
		fromSplash = cameFromSplash;
	}
	
	/// <summary>
	/// A new tip is drawn on every call, including calls that close the menu.
	/// </summary>
	public static void SetGoal(bool goal){
		goalMenu = goal;
		findTip();
	}
	/// <summary>
	/// The first boss level drops the intro to boss1offset. The name is drawn twice on the same
	/// rect, outline style first, so the fill style sits on top of it.
	/// </summary>
	private void DrawLvName(){
		if (Application.loadedLevelName.Contains("Level1-Boss")){
			lvIntroRec.y = boss1offset;
		}
		if (LevelLoader.LevelWorld(LevelLoader.Instance.getCurrent()) == 1){
			GUI.Box(lvIntroRec, levelNames.world2[LevelLoader.Instance.getCurrent() - levelNames.world1.Length], lvNameOutline);
			GUI.Box(lvIntroRec, levelNames.world2[LevelLoader.Instance.getCurrent() - levelNames.world1.Length], lvStyle);
		}else if (LevelLoader.LevelWorld(LevelLoader.Instance.getCurrent()) == 2){
			GUI.Box(lvIntroRec, levelNames.world3[LevelLoader.Instance.getCurrent() - levelNames.world1.Length - levelNames.world2.Length], lvNameOutline);
			GUI.Box(lvIntroRec, levelNames.world3[LevelLoader.Instance.getCurrent() - levelNames.world1.Length - levelNames.world2.Length], lvStyle);
		}
		else{
			GUI.Box(lvIntroRec, levelNames.world1[LevelLoader.Instance.getCurrent()], lvNameOutline);
			GUI.Box(lvIntroRec, levelNames.world1[LevelLoader.Instance.getCurrent()], lvStyle);
		}
	}
	
	/// <summary>
	/// Plays the hover sound once on entering a rect, at volume 0.45, unless it is already playing.
	/// contained then blocks every other rect until the menu clears it after the mouse leaves
	/// lastRect.
	/// </summary>
	public void RectContain(Rect toCheck){
		if (toCheck.Contains(Event.current.mousePosition) && !contained){
			lastRect = toCheck;
			if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BUTTONOVER)){
				SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONOVER, 0.45f);
			}
			contained = true;
		}
	}
	
	/// <summary>
	/// Returns the component that Awake took from the cInput object. It is static, so it reflects
	/// the most recent GameGUI's Awake.
	/// </summary>
	public static custom_inputs GetCInput(){
	
		return sCInput;
	}
	
	/// Makes the GUI behave the same no matter the screen resolution. 
	public static void SetAspect()
	{
		// The matrix is rebuilt only when the resolution changes. Example: 2084×1536 against
		// 1042×768 gives a scale of (2, 2).
		if (newNativeWidth != Screen.width || newNativeHeight != Screen.height)
		{
			newNativeWidth = Screen.width;
			newNativeHeight = Screen.height;
			
			float resx = (float)Screen.width / nativeWidth;
			float resy = (float)Screen.height/ nativeHeight;
			realMatrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3(resx,resy, 1));
		}
		// Assigned on every call, cached or not, so each OnGUI pass draws in native units.
		GUI.matrix = realMatrix;
	}
}
