/*
 * Shows one shop upgrade with its name, price and description, and sells it through a Yes or No
 * confirmation window. Pressing buy sets setSecutity, which makes OnGUI draw a modal window. On
 * Yes, ScoreManager.MoneySpent(price) is called; on success the item's level is recorded in
 * SceneShop.currentValue at this item's id, then the parent UpgradeSelect is asked to show the
 * next item and the data is saved. Mouse input runs through OnGUI and AcceptWindow, and joystick
 * input through LateUpdate, which drives two JoystickButtonMenu objects and enables the
 * confirmation menu only while setSecutity is true. Saving goes to GameDataXml.SaveForMobilShop
 * except when the loaded level is "Splash", where SavePlayerStats is used.
 */
using UnityEngine;

public class Items : MonoBehaviour {
    
    /// <summary>
    /// The upgrade level this item sells. UpgradeSelect activates the item whose level equals the
    /// requested level, and a purchase writes this value into SceneShop.currentValue.
    /// </summary>
    public int level;
    public Upgrades id;
    public string itemName;
    public int price;
    public string itemInfo;
    
    public Rect pic;
    public Rect info;
    public Rect buy;
    public Rect priceRect;
    
    /// <summary>
    /// Overwritten in Awake with the UpgradeSelect on the parent object, so the parent must carry
    /// one.
    /// </summary>
    public UpgradeSelect upSelect;
    
    public GUISkin upInfoSkin;
    /// <summary>
    /// True while the purchase confirmation is open. Both input paths set and clear it, and OnGUI
    /// draws the window only while it holds.
    /// </summary>
    private bool setSecutity;
    private Rect yesRect;
    private Rect noRect;
    private Rect securityRect;
    
    private Rect[] joyPurchaseRect;
    private string[] joyPurchaseText;
    private GUIStyle[] purchaseStyleArr;
    private JoystickButtonMenu JoyPurchaseMenu;
    
    private Rect[] joySecurityRect;
    private string[] joySecurityText;
    private GUIStyle[] securityStyleArr;
    private JoystickButtonMenu JoySecurityMenu;
    
	public void Awake () {
        upSelect = transform.parent.gameObject.GetComponent<UpgradeSelect>();
        
        setSecutity = false;

        // Yes and No are relative to the window. No starts at 70 + 150 * 1.5 = 295, leaving a 75
        // gap after Yes. The 512 by 384 window at (256, 192) is centred on a 1024 by 768 layout.
        yesRect = new Rect(70f, 160f, 150f, 100f);
        noRect = new Rect(yesRect.x + yesRect.width * 1.5f, yesRect.y, 150f, 100f);
        securityRect = new Rect(256f, 192f, 512f, 384f);
        
        joyPurchaseRect = new Rect[1];
        // Rect is a value type, so the joystick menu gets buy as it stands in Awake.
        joyPurchaseRect[0] = buy;
        joyPurchaseText = new string[1];
        joyPurchaseText[0] = string.Empty;
        
        purchaseStyleArr = new GUIStyle[1];
        JoyPurchaseMenu = new JoystickButtonMenu(joyPurchaseRect.Length, joyPurchaseRect, joyPurchaseText, "JoyJump",
                                                 JoystickButtonMenu.JoyAxis.Horizontal, purchaseStyleArr, false);
        // No focus until LateUpdate pins it to the single button while the shop is in part 1.
        JoyPurchaseMenu.SetFocusIndex(-1);
        
        joySecurityRect = new Rect[2];
        // Index 0 is No and index 1 is Yes; LateUpdate reads button 1 as buy and button 0 as
        // cancel.
        joySecurityRect[0] = noRect;
        joySecurityRect[1] = yesRect;
        joySecurityText = new string[2];
        joySecurityText[0] = "No";
        joySecurityText[1] = "Yes";
        
        securityStyleArr = new GUIStyle[2];
        securityStyleArr[0] = upInfoSkin.customStyles[0];
        securityStyleArr[1] = upInfoSkin.customStyles[0];
        
        JoySecurityMenu = new JoystickButtonMenu(joySecurityRect.Length, joySecurityRect, joySecurityText, "JoyJump",
                                                  JoystickButtonMenu.JoyAxis.Horizontal, securityStyleArr, false);
        // Starts on No and stays disabled until a confirmation opens.
        JoySecurityMenu.SetFocusIndex(0);
        JoySecurityMenu.enabled = false;
        
	}
    
    public bool GetSecurity() {
        return setSecutity;
    }
    
    private void LateUpdate() {
        if (GameGUI.joyPad) {
            if (SceneShop.instance.currentPart == 1) {
                if (!setSecutity) {
                    JoySecurityMenu.enabled = false;
                    // Keeps the one purchase button focused every frame.
                    if (JoyPurchaseMenu.currentFocus != 0) {
                        JoyPurchaseMenu.SetFocusIndex(0);
                    }
                    int currentButton = -1;
        
                    if (JoyPurchaseMenu.CheckJoystickAxis()) {
                        // Half a second later, Delay sets isCheckingJoy back to false on the
                        // menus.
                        Invoke("Delay", .5f);
                    }
                    currentButton = JoyPurchaseMenu.CheckJoystickButton();
        
                    if (currentButton == 0) {
        
                            if (SoundManager.instance != null) {
                                SoundManager.instance.PlayFX(42);
                            }
                            setSecutity = true;
                            // Input.ResetInputAxes zeroes input for one frame, so the press that
                            // opened the window is not read again by the confirmation menu next
                            // frame.
                            Input.ResetInputAxes();
                    }
                } else {
                    // On the first frame of a confirmation the menu is switched on with focus on
                    // No, so a stray press cancels rather than buys.
                    if (!JoySecurityMenu.enabled) {
                        JoySecurityMenu.isCheckingJoy = false;
                        JoySecurityMenu.enabled = true;
                        JoySecurityMenu.SetFocusIndex(0);
                    }
                    int currentButton = -1;
                    if (JoySecurityMenu.CheckJoystickAxis()) {
                        Invoke("Delay", .5f);
                    }
                    currentButton = JoySecurityMenu.CheckJoystickButton();
                    
                    if (currentButton == 1) {
                        
                        // A failed MoneySpent plays the other sound and still closes the window
                        // below, with no level change.
                        if (ScoreManager.MoneySpent(price)) {
                            if (AchievementManager.instance != null) {
                                AchievementManager.SetAchievementStat("FIRSTUPGRADE",1, false);
                            }
                            if (SoundManager.instance != null) {
                                SoundManager.instance.PlayFX(52);
                            }
                            SceneShop.currentValue[(int)id] = level;
                            if (id == Upgrades.Burst) {
                                UpgradeStats.burstLevel = level + 1;
                            }
                            // The joystick path advances to the next item at once, while the mouse
                            // path defers it to HidePurchase.
                            upSelect.LevelUp(level+1);
                            if (Application.loadedLevelName != "Splash") { 
                                GameDataXml.SaveForMobilShop();
                            } else {
                                GameDataXml.SavePlayerStats();
                            }
                        } else if (SoundManager.instance != null) {
                            SoundManager.instance.PlayFX(57);
                        }
                        JoySecurityMenu.SetFocusIndex(-1);
                        setSecutity = false;
                        Input.ResetInputAxes();
                        JoySecurityMenu.enabled = false;
                    } else if (currentButton == 0) {
                        setSecutity = false;
                        JoySecurityMenu.SetFocusIndex(1);
                        Input.ResetInputAxes();
                        JoySecurityMenu.enabled = false;
                        if (SoundManager.instance != null) {
                            SoundManager.instance.PlayFX(57);
                        }
                    }
                    
                }

            } else {
                // Outside shop part 1 the purchase button loses its focus.
                JoyPurchaseMenu.SetFocusIndex(-1);
            }
        }
    }

    /// <summary>
    /// Invoked by LateUpdate; the confirmation menu is touched only while it is enabled.
    /// </summary>
    private void Delay() {
        JoyPurchaseMenu.isCheckingJoy = false;
        if (JoySecurityMenu.enabled) {
            JoySecurityMenu.isCheckingJoy = false;
        }
    }
    public void OnGUI() {
        
        GameGUI.SetAspect();
        
        GUI.skin = upInfoSkin;
        
        GUI.Label(pic, itemName, GUI.skin.customStyles[1]);
        GUI.Label(priceRect, "Price :  $ " + price);
        GUI.Box(info, itemInfo);
        
        if (!GameGUI.joyPad) { 
            // GUI.Button is evaluated first, so the button is always drawn; the && only ignores
            // clicks while the window is open.
            if (GUI.Button(buy, string.Empty) && !setSecutity) {
                if (SoundManager.instance != null) {
                    SoundManager.instance.PlayFX(42);
                }
                setSecutity = true;
            }
        } else {
            JoyPurchaseMenu.DisplayButtons();
        }
        
        if (setSecutity) {
            GUI.FocusWindow(0);
            // A full 1024 by 768 texture covers the layout behind the window, which
            // GUI.FocusWindow(0) keeps in front.
            GUI.DrawTexture(new Rect(0,0,1024f, 768f), GUI.skin.textField.normal.background);
            securityRect = GUI.Window(0, securityRect, AcceptWindow, " Purchase ?");
        }
    }
    
    /// <summary>
    /// This also runs after a failed purchase. It shows the item above the level bought, so this
    /// item stays after a failed one, and saves.
    /// </summary>
    public void HidePurchase() {
        upSelect.LevelUp(SceneShop.currentValue[(int)id] + 1);
        if (Application.loadedLevelName != "Splash") { 
            GameDataXml.SaveForMobilShop();
        } else {
            GameDataXml.SavePlayerStats();
        }
        setSecutity = false;
    }
    
    /// <summary>
    /// Window callback, so yesRect and noRect are measured from the window's corner.
    /// </summary>
    private void AcceptWindow(int winId) {
        GUI.FocusWindow(winId);
        GUI.depth = 0;
        
        if (!GameGUI.joyPad) {
            // A second Yes while the hide is pending buys nothing.
            if (GUI.Button(yesRect, "Yes", GUI.skin.customStyles[0]) && !IsInvoking("HidePurchase")) {
    
                if (ScoreManager.MoneySpent(price)) {
                    if (AchievementManager.instance != null) {
                        AchievementManager.SetAchievementStat("FIRSTUPGRADE",1, false);
                    }
                    if (SoundManager.instance != null) {
                        SoundManager.instance.PlayFX(52);
                    }
                    // Example: with currentValue at 2 and this item at level 3, a success stores 3
                    // and HidePurchase shows level 4; a failure leaves 2, so level 3 is shown
                    // again.
                    SceneShop.currentValue[(int)id] = level;
                    if (id == Upgrades.Burst) {
                        UpgradeStats.burstLevel = level + 1;
                    }
                } else if (SoundManager.instance != null) {
                    SoundManager.instance.PlayFX(57);
                }
                
                // HidePurchase runs 0.1 seconds later on both success and failure; it closes the
                // window and saves.
                Invoke("HidePurchase", .1f);
            }
            
            // Escape cancels the same way as No.
            if (GUI.Button(noRect, "No", GUI.skin.customStyles[0])|| Input.GetKeyDown(KeyCode.Escape)) {
                setSecutity = false;
                if (SoundManager.instance != null) {
                    SoundManager.instance.PlayFX(57);
                }
            } 
        } else {
            JoySecurityMenu.DisplayButtons();
        }
        
        GUI.depth = 1;
    }
}
