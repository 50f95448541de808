/*
 * Runs the options page: controller type, master volume, mute, clearing saved data behind a
 * confirmation window, and a back button. Mouse input is handled in OnGUI and ClearWindow.
 * Joystick input is handled in LateUpdate through a vertical five-entry JoystickButtonMenu and a
 * horizontal No or Yes menu, enabled only while setSecutity is true. While setSecutity holds,
 * every other control ignores input. Back saves player stats and sets killScene, and LateUpdate
 * then swaps SplashGUI to its main page. Positions captured in Awake are re-offset by
 * AspectUtility on each OnGUI call, and the joystick menus keep their Awake copies.
 */
using UnityEngine;

public class OptionsS : MonoBehaviour {
    /// <summary>
    /// Full native-size rects for the background, shade and front layers; they never get the aspect
    /// offset.
    /// </summary>
    private Rect backRect = new Rect(0,0,GameGUI.nativeWidth, GameGUI.nativeHeight);
    private Rect frontRect = new Rect(0,0,GameGUI.nativeWidth, GameGUI.nativeHeight);
    private Rect shadeRect = new Rect(0,0,GameGUI.nativeWidth, GameGUI.nativeHeight);
    
    public Rect input;
    
    private string inputType = "";
    
    public Rect back;
    
    /// <summary>
    /// Cleared by Back; while false, OnGUI calls Start again, which rereads volume and mute and
    /// sets this back to true.
    /// </summary>
    private bool SetBackG = false;
    
    public GUISkin optionSkin;
    /// <summary>
    /// Hover tracking: contained and lastRect make the hover sound play once on entering a control,
    /// not on every event while inside.
    /// </summary>
    private bool contained = false;
    
    private Rect lastRect;
    
    public Texture2D optionBG;
    public Texture2D titleBG;
    public Texture2D titleTxt;
    public Texture2D BGShade;
    public Texture2D frontG;
    
    public Rect titleBGRect;
    public Rect titleRect;
    public GUIStyle backStyle;
    
    public Rect deleteRect;
    
    /// <summary>
    /// True while the "Erase all saved data?" window is open.
    /// </summary>
    private bool setSecutity = false;
    
    private Rect yesRect;
    private Rect noRect;
    private Rect securityRect;
    public Texture2D securityBG;
    
    public Rect mutePic;
    public Texture2D muteOn;
    public Texture2D muteOff;
    
    public Rect ControlSign;
    public Rect volumeSign;
    public Rect gameDataSign;
    
    /// <summary>
    /// Set by Back on either input path and acted on in LateUpdate, so the page swap happens
    /// outside OnGUI.
    /// </summary>
    private bool killScene = false;
    
    public Rect volume;
    
    public Rect muteRect;
    /// <summary>
    /// Static, so the mute state carries over between instances; it always takes the value
    /// SoundManager.Mute returns.
    /// </summary>
    private static bool mainMute;
    
    /// <summary>
    /// Layout-space positions captured in Awake. OnGUI adds the AspectUtility offset to these each
    /// frame (not to Yes and No, which are window-relative), so the rects never drift as they
    /// would if the offset were added to themselves.
    /// </summary>
    private Vector2 yesRectOff;
    private Vector2 noRectOff;
    private Vector2 securityRectOff;
    
    private Vector2 volumeOff;
    private Vector2 muteRectOff;
    private Vector2 deleteRectOff;
    private Vector2 inputOff;
    private Vector2 backOff;
    
    private Vector2 ControlSignOff;
    private Vector2 volumeSignOff;
    private Vector2 gameDataSignOff;
    
    /// <summary>
    /// Master volume in the range 0 to 1, also static.
    /// </summary>
    private static float optionVol = 0;
    
    /// <summary>
    /// The joystick menu's focus, copied in OnGUI for JoyContain.
    /// </summary>
    private int JoycurrentButton = 0;
    
    private int joyLastButton = 0;
    /// <summary>
    /// Divisor for the horizontal axis. At full tilt (1) the volume rises by 1 / 80 = 0.0125 a
    /// frame, so 0 to 1 takes 80 frames.
    /// </summary>
    private int joyVolumeSpeed = 80;
    
    private Rect[] JoyButtonRect;
    private string[] JoyButtonText;
    private GUIStyle[] styleArr;
    private GUIStyle[] securityStyleArr;
    private string[] JoyButtonType;
    private JoystickButtonMenu JoyBMenu;
    
    private JoystickButtonMenu joySecurity;
    private Rect[] JoySecurityRect;
    private string[] JoySecurityText;
    
    public Rect JoyCongif;
    
    private custom_inputs cInput;
    
	private void Awake() {
        cInput = GameGUI.GetCInput();
        yesRect = new Rect(70f, 160f, 150f, 100f);
        noRect = new Rect(yesRect.x + yesRect.width * 1.5f, yesRect.y, 150f, 100f);
        securityRect = new Rect(256f, 192f, 512f, 384f);
        
        // The offsets must be taken here, before OnGUI first moves the rects.
        yesRectOff = new Vector2(yesRect.x,yesRect.y);
        noRectOff = new Vector2(noRect.x,noRect.y);
        securityRectOff = new Vector2(securityRect.x,securityRect.y);
        volumeOff = new Vector2(volume.x,volume.y);
        muteRectOff = new Vector2(muteRect.x, muteRect.y);
        deleteRectOff = new Vector2(deleteRect.x,deleteRect.y);
        inputOff = new Vector2(input.x,input.y);
        backOff = new Vector2(back.x,back.y);
        ControlSignOff = new Vector2(ControlSign.x,ControlSign.y);
        volumeSignOff = new Vector2(volumeSign.x,volumeSign.y);
        gameDataSignOff = new Vector2(gameDataSign.x,gameDataSign.y);
        
        killScene = false;
        
        if (GameGUI.joyPad) {
             inputType = "JoyStick";
        } else {
            inputType = "Mouse&Keys";
        }
        
        JoyButtonRect = new Rect[5];
        // The order sets the button indices in LateUpdate's switch: 0 input type, 1 mute, 2
        // volume, 3 clear data, 4 back. The rects are copied as they stand in Awake.
        JoyButtonRect[0] = input;
        JoyButtonRect[1] = muteRect;
        JoyButtonRect[2] = volume;
        JoyButtonRect[3] = deleteRect;
        JoyButtonRect[4] = back;
        
        JoyButtonText = new string[5];
        JoyButtonText[0] = inputType;
        JoyButtonText[1] = "Mute";
        JoyButtonText[2] = string.Empty;
        JoyButtonText[3] = "Clear Data";
        JoyButtonText[4] = string.Empty;
        
        styleArr = new GUIStyle[5];
        styleArr[4] = backStyle;
        styleArr[1] = optionSkin.customStyles[1];
        
        JoyButtonType = new string[5];
        JoyButtonType[0] = string.Empty;
        JoyButtonType[1] = string.Empty;
        // The volume entry is a slider, so LateUpdate changes it from focus and the horizontal
        // axis, not from a button press.
        JoyButtonType[2] = "Slider";
        JoyButtonType[3] = string.Empty;
        JoyButtonType[4] = string.Empty;
        
        JoySecurityRect = new Rect[2];
        // Index 0 is No and index 1 is Yes, matching the second switch in LateUpdate.
        JoySecurityRect[0] = noRect;
        JoySecurityRect[1] = yesRect;
        JoySecurityText = new string[2];
        JoySecurityText[0] = "No";
        JoySecurityText[1] = "Yes";
        
        securityStyleArr = new GUIStyle[2];
        securityStyleArr[0] = optionSkin.customStyles[0];
        securityStyleArr[1] = optionSkin.customStyles[0];
        
        if (JoyBMenu == null) {
            JoyBMenu = new JoystickButtonMenu(JoyButtonRect.Length, JoyButtonRect, JoyButtonText, "JoyJump", 
                                              JoystickButtonMenu.JoyAxis.Vertical,
                                              styleArr, JoyButtonType, false);
        }
        
        if (joySecurity == null) {
            // Built disabled; LateUpdate enables it only while the confirmation is open.
            joySecurity = new JoystickButtonMenu(JoySecurityRect.Length, JoySecurityRect, JoySecurityText, "JoyJump",
                                                  JoystickButtonMenu.JoyAxis.Horizontal, securityStyleArr, false);
            joySecurity.enabled = false;
        }
        
        if (GameGUI.joyPad) {
            JoyBMenu.enabled = true;
            cInput.SetMenu(true);
        }
	}
    
	/// <summary>
	/// Reads volume and mute from SoundManager so the slider and mute icon match the current sound
	/// state. It then resets input so the press that opened the page is not read as a button here.
	/// </summary>
	private void Start () {
        setSecutity = false;  
        
        useGUILayout = true;
        SetBackG = true;
        if (SoundManager.instance != null) {
            optionVol = SoundManager.instance.GetMasterVolume();
            mainMute = SoundManager.instance.GetMasterMute();
        }
        
        Input.ResetInputAxes();
	}
	
    private void LateUpdate() {
        if (GameGUI.joyPad) {
            // Stays -1 while the confirmation is open, so the first switch does nothing.
            int currentButton = -1;
            
            if (!setSecutity) {
                if (JoyBMenu.CheckJoystickAxis()) {
                    Invoke("Delay", .5f);
                }
                currentButton = JoyBMenu.CheckJoystickButton();
            }

            switch (currentButton) {
            case 0:
                if (!setSecutity) {
                    // Turning joyPad off here sends the next frames to the mouse path in OnGUI;
                    // SavePlayerStats stores the choice.
                    GameGUI.joyPad = !GameGUI.joyPad;
                    if (GameGUI.joyPad) {
                        inputType = "JoyStick";
                    } else {
                        inputType = "Mouse&Keys";
                    }
                    if (SoundManager.instance != null) {
                        SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
                    }
                    GameDataXml.SavePlayerStats();
                    Input.ResetInputAxes();
                }
                break;
            case 1:
                if (SoundManager.instance != null) {
                    if(!setSecutity) {
                        // Mute is toggled only when a SoundManager exists and no confirmation is
                        // open.
                        mainMute = SoundManager.instance.Mute(!mainMute);
                    }
                }
                break;
            case 2:
                break;
            case 3:
                if (!setSecutity) {
                    
                    if (SoundManager.instance != null) {
                        SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
                    }
                    // Opens the confirmation. Resetting input and isCheckingJoy keeps the same
                    // press from landing on No or Yes.
                    setSecutity = true;
                    joySecurity.isCheckingJoy = false;
                    Input.ResetInputAxes();
                }
                break;
            case 4:
                if (!setSecutity) {
                    
                    if (SoundManager.instance != null) {
                        SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONBACK);
                    }
                    // The killScene check at the end of this method swaps the page in the same
                    // frame.
                    SetBackG = false;
                    killScene = true;
                    Input.ResetInputAxes();
                    GameDataXml.SavePlayerStats();
                }
                break;
            }
            
            if (JoyBMenu.currentFocus == 2) {
                if (SoundManager.instance != null) {
                    if (!setSecutity) {
                        // Example: at 0.5 with the axis at 1, the volume becomes 0.5 + 1 / 80 =
                        // 0.5125, and values past the ends are clamped to 0 or 1.
                        optionVol +=  Input.GetAxisRaw("JoyHorizontal")/joyVolumeSpeed;
                        if (optionVol >= 1) {
                            optionVol = 1;
                        } else if(optionVol <= 0) {
                            optionVol = 0;
                        }
                    } 
                    // Applied every frame while the volume entry has focus, even when the
                    // confirmation blocks the change above.
                    SoundManager.instance.MasterVolume(optionVol);
                }
            }
            
            if (setSecutity) {
                joySecurity.enabled = true;
                if (joySecurity.CheckJoystickAxis()) {
                    Invoke("Delay", .5f);
                }
                currentButton = joySecurity.CheckJoystickButton();

                switch (currentButton) {
                case 0:
                    setSecutity = false;
                    joySecurity.enabled = false;
                    if (SoundManager.instance != null) {
                        SoundManager.instance.PlayFX((int)SOUNDFX.CLICKERROR);
                    }
                    break;
                case 1:
                    // Yes wipes saved data and the score, then closes the window.
                    GameDataXml.ClearData();
                    ScoreManager.ClearScore();
                    setSecutity = false;
                    joySecurity.enabled = false;
                    if (SoundManager.instance != null) {
                        SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
                    }
                    break;
                }
            }
        }
        // Checked whether or not joyPad is set, so a Back from the mouse path in OnGUI is also
        // handled here.
        if (killScene) {
            SplashGUI.instance.SwapPage(SplashGUI.MAIN);
            killScene = false;
        }
    }
    
    /// <summary>
    /// Invoked half a second after an axis move; the confirmation menu is reset only while it is
    /// enabled.
    /// </summary>
    private void Delay() {
        JoyBMenu.isCheckingJoy = false;
        if (joySecurity.enabled) {
            joySecurity.isCheckingJoy = false;
        }
    }
	private void OnGUI () {
        GameGUI.SetAspect();
        if (AspectUtility.GetCam != null) {
            // Yes and No sit inside the window, whose own rect takes the offset.
            yesRect.x = yesRectOff.x;
            yesRect.y = yesRectOff.y;
            noRect.x = noRectOff.x;
            noRect.y = noRectOff.y;
            securityRect.x = securityRectOff.x + AspectUtility.xOffset;
            securityRect.y = securityRectOff.y + AspectUtility.yOffset;
            
            // Every control and label rect is its Awake position plus the current aspect offset.
            volume.x = volumeOff.x + AspectUtility.xOffset;
            volume.y = volumeOff.y + AspectUtility.yOffset;
            muteRect.x = muteRectOff.x + AspectUtility.xOffset;
            muteRect.y = muteRectOff.y + AspectUtility.yOffset;
            deleteRect.x = deleteRectOff.x + AspectUtility.xOffset;
            deleteRect.y = deleteRectOff.y + AspectUtility.yOffset;
            input.x = inputOff.x + AspectUtility.xOffset;
            input.y = inputOff.y + AspectUtility.yOffset;
            back.x = backOff.x + AspectUtility.xOffset;
            back.y = backOff.y + AspectUtility.yOffset;
            
            ControlSign.x = ControlSignOff.x + AspectUtility.xOffset; 
            ControlSign.y = ControlSignOff.y + AspectUtility.yOffset;
            volumeSign.x = volumeSignOff.x + AspectUtility.xOffset;
            volumeSign.y = volumeSignOff.y + AspectUtility.yOffset;
            gameDataSign.x = gameDataSignOff.x + AspectUtility.xOffset;
            gameDataSign.y = gameDataSignOff.y + AspectUtility.yOffset;
        }
        
        GUI.depth = 10;
        GUI.DrawTexture(backRect, optionBG);
        
        GUI.DrawTexture(shadeRect, BGShade);
        
        GUI.DrawTexture(titleBGRect,titleBG);
        GUI.DrawTexture(titleRect, titleTxt);
        
        GUI.depth = 1;
        GUI.skin = optionSkin;
        
        // After Back, OnGUI may run again before LateUpdate swaps the page, so Start restores the
        // state here.
        if (!SetBackG) {
            Start();
        }
        if (GameGUI.joyPad) {
            
            JoycurrentButton = JoyBMenu.currentFocus;
            
            JoyBMenu.DisplayButtons();
            if (!setSecutity) {
                // While nothing is pending, a focused Clear Data entry gets its hint box.
                JoyContain(JoycurrentButton);
            }
            
            if (SoundManager.instance != null) {
                if (SoundManager.instance.GetMasterMute()) {
                    GUI.DrawTexture(mutePic,muteOff);
                } else {
                    GUI.DrawTexture(mutePic,muteOn);
                }
            }
        } else {
            // Each rect is checked for hover; leaving lastRect rearms the hover sound for the next
            // entry.
            RectContain(volume);
            RectContain(input);
            RectContain(muteRect);
            RectContain(back);
            RectContain(deleteRect);
            
            if(!lastRect.Contains(Event.current.mousePosition) && contained) {
                lastRect = new Rect(0f,0f,0f,0f);
                contained = false;
            }
            
            if (GameGUI.joyPad) {
                inputType = "Joystick";
            } else {
                inputType = "Mouse&Keys";
            }

            if (GUI.Button(input, inputType) && !setSecutity) {
                // The controller type toggles only when at least one joystick name is reported;
                // the click sound plays either way.
                if (Input.GetJoystickNames().Length > 0) {
                    GameGUI.joyPad = !GameGUI.joyPad;
                    JoyBMenu.SetText(0, "Joystick");
                    GameDataXml.SavePlayerStats();
                }
                if (SoundManager.instance != null) {
                    SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
                }
            }
            
            // Escape also acts as Back, but not while the confirmation is open. Its key-down event
            // comes once a press, while OnGUI runs for several events a frame.
            if ((GUI.Button(back, string.Empty, backStyle) && !setSecutity) || (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Escape && !setSecutity)) {
                
                if (SoundManager.instance != null) {
                    SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONBACK);
                }
                SetBackG = false;
                killScene = true;
                GameDataXml.SavePlayerStats();
            }
            
            if (SoundManager.instance != null) {
                if (!setSecutity) {
                    // While the confirmation is open the slider is still drawn, but its result is
                    // dropped so the volume cannot change.
                    optionVol = GUI.HorizontalSlider(volume, optionVol, 0, 1);
                } else {
                    GUI.HorizontalSlider(volume,optionVol, 0, 1);
                }
                
                SoundManager.instance.MasterVolume(optionVol);
                
                if (GUI.Button(muteRect, "Mute", GUI.skin.customStyles[1]) && !setSecutity) {
                    mainMute = SoundManager.instance.Mute(!mainMute);
                }
                if (SoundManager.instance.GetMasterMute()) {
                    GUI.DrawTexture(mutePic,muteOff);
                } else {
                    GUI.DrawTexture(mutePic,muteOn);
                }
            }
            
            // Opens the confirmation, which also blocks the hover effects, Back and Mute above.
            if (GUI.Button(deleteRect, "Clear Data") && !setSecutity) {
                if (SoundManager.instance != null) {
                    SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
                }
                setSecutity = true;
            }
        }
        

      
        GUI.Box (ControlSign,"Controler Type");
        GUI.Box(volumeSign, "Volume");
        GUI.Box(gameDataSign, "Game Data");
        
        // The front layer is drawn over the controls before the window, so the window stays on
        // top.
        GUI.DrawTexture(frontRect, frontG);
        
        if (setSecutity) {
            GUI.FocusWindow(0);
            GUI.DrawTexture(new Rect(0,0,1024f, 768f), securityBG);
            // The returned rect is stored, keeping the window where GUI.Window puts it.
            securityRect = GUI.Window(0, securityRect, ClearWindow, "Erase all saved data?");
        }
	}
    
    /// <summary>
    /// Mouse choices are handled here. In joystick mode this only draws the menu, and LateUpdate
    /// reads the choice.
    /// </summary>
    private void ClearWindow(int winId) {
        GUI.FocusWindow(winId);
        GUI.depth = 0;
        
        if (!GameGUI.joyPad) {
            if (GUI.Button(yesRect, "Yes", GUI.skin.customStyles[0])) {
                GameDataXml.ClearData();
                ScoreManager.ClearScore();
                setSecutity = false;
                if (SoundManager.instance != null) {
                    SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONSELECT);
                }
            }
            
            if (GUI.Button(noRect, "No", GUI.skin.customStyles[0])) {
                if (SoundManager.instance != null) {
                    SoundManager.instance.PlayFX((int)SOUNDFX.CLICKERROR);
                }
                setSecutity = false;
            }
        } else {
            if (joySecurity.enabled) {
                joySecurity.DisplayButtons();
                JoyContain(joySecurity.currentFocus);
            }
        }
        
        GUI.depth = 1;
    }
    /// <summary>
    /// Draws the joystick No and Yes buttons in a window, but only while that menu is enabled.
    /// </summary>
    private void JoySetupWindow(int winId) {
        GUI.FocusWindow(winId);
        GUI.depth = 0;
        
        if (joySecurity.enabled) {
            joySecurity.DisplayButtons();
            JoyContain(joySecurity.currentFocus);
        }
        
        GUI.depth = 1;
    }
    
    /// <summary>
    /// Rect == compares values, so deleteRect is recognised by its current position and size. The
    /// hover sound plays at 0.45 volume only if it is not already playing.
    /// </summary>
    public void RectContain(Rect toCheck) {
        if (toCheck.Contains(Event.current.mousePosition) && !setSecutity) {
            if (toCheck == deleteRect) {
                GUI.Label(new Rect(deleteRect.x + deleteRect.width, deleteRect.y, 150,deleteRect.height), "Erase all saved data");
            }
    
            if (!contained) {
                lastRect = toCheck;
                if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BUTTONOVER)) {
                    SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONOVER, .45f);
                }
                contained = true;
            }
        }
    }
    
    /// <summary>
    /// Index 3 is Clear Data in the main joystick menu; its hint sits 150 wide just right of
    /// deleteRect.
    /// </summary>
    public void JoyContain(int toCheck) {
        if (toCheck == 3) {
            GUI.Box(new Rect(deleteRect.x + deleteRect.width, deleteRect.y, 150,deleteRect.height), "Erase all saved data", GUI.skin.customStyles[2]);
        }
    }
}
