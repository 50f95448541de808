/*
 * Draws a button with Unity's immediate-mode GUI whose state is set from outside through Focus,
 * Click and UnClick rather than read from the mouse. On each Display call it snapshots the shared
 * GUI.skin.label once, overwrites it with the text settings of the skin's button style or of
 * specialStyle for the current state, draws a background texture and the text, then restores the
 * snapshot. A bType of "Slider" draws a horizontal slider at the master volume instead. Gaining
 * focus after an unfocused pass plays a hover sound once.
 */
using UnityEngine;

public class JoystickButton
{
    public Texture Up;
    public Texture Over;
    public Texture Down;
    public string text;
    public Rect buttonRect;
    public bool isPressed;
    public bool isFocused;
    public bool enabled;
    public GUIStyle specialStyle;
    public GUIStyle oldLabelStyle;
    /// <summary>
    /// Empty means a textured button, "Slider" draws a volume slider, and any other value makes
    /// Display draw nothing.
    /// </summary>
    string bType = string.Empty;
    public bool used;
    /// <summary>
    /// The slider thumb's normal background as first seen by Display, kept so the unfocused state
    /// can undo the hover swap made on GUI.skin.
    /// </summary>
    Texture2D sliderNormal;
    /// <summary>
    /// Gates the hover sound: an unfocused pass clears it, and the first focused pass after that
    /// plays the sound and sets it again. Because it starts true, a button that is already focused
    /// at its first Display stays silent.
    /// </summary>
    bool initFocus;

    public JoystickButton (Rect rect, string label) 
    {
        enabled = true;
        text = label;
        buttonRect = rect;
        isPressed = false;
        isFocused = false;
        initFocus = true;
    }

    public JoystickButton(Rect rect, string label, GUIStyle style)
    {
        enabled = true;
        text = label;
        buttonRect = rect;
        isPressed = false;
        isFocused = false;
        // A null style leaves specialStyle null, so Display falls back to bType or the skin's
        // button textures.
        if(style != null)
        specialStyle = style;
        initFocus = true;
    }

    public JoystickButton(Rect rect, string label, GUIStyle style, string newbType)
    {
        enabled = true;
        text = label;
        buttonRect = rect;
        isPressed = false;
        isFocused = false;
        if (style != null)
            specialStyle = style;
        bType = newbType;
        initFocus = true;
    }

    public JoystickButton(Rect rect, string label, string bType)
    {
        enabled = true;
        text = label;
        buttonRect = rect;
        isPressed = false;
        isFocused = false;
        this.bType = bType;
        initFocus = true;
    }

    public void SetText(string newText)
    {
        text = newText;
    }

    // Renders button based on its state
    public void Display() 
    {
        // Called before any style change, so the snapshot holds the label style as it was outside
        // this button; only the first call per instance records it.
        SetOldLabel();
        // Captured once, on the first pass, before any focused pass swaps the thumb background.
        if(bType == "Slider" && sliderNormal == null)
        {
            sliderNormal = GUI.skin.horizontalSliderThumb.normal.background;
        }
        // A disabled button draws nothing and leaves GUI.skin.label untouched.
        if (enabled)
        {
            // Refreshed from the skin on every enabled pass, so values assigned to these public
            // fields are overwritten.
            Up   = GUI.skin.button.normal.background;
            Over = GUI.skin.button.hover.background;
            Down = GUI.skin.button.active.background;

            // The three branches cover unfocused, focused, and focused and pressed. A button that
            // is pressed but unfocused, reachable by Focus(false) after Click, matches none of
            // them and draws nothing.
            if (!isFocused && !isPressed)
            {
                initFocus = false;
                // Button text settings go first; SetStyle then overrides them when specialStyle is
                // set, and specialStyle takes precedence over bType.
                SetStyleLabel(0);
                if (specialStyle != null)
                {
                    SetStyle(0);
                    GUI.DrawTexture(buttonRect, specialStyle.normal.background);
                    GUI.Label(buttonRect, text);
                }
                else if(bType != string.Empty)
                {
                    if(bType == "Slider")
                    {
                        // Undoes the hover thumb set by the focused branch; the skin is shared, so
                        // without this the swap would stay for every slider drawn later.
                        if (sliderNormal != null && GUI.skin.horizontalSliderThumb.normal.background != sliderNormal)
                        {
                            GUI.skin.horizontalSliderThumb.normal.background = sliderNormal;
                        }
                        // The returned value is not used, so the slider shows the master volume
                        // but does not change it here.
                        GUI.HorizontalSlider(buttonRect, SoundManager.instance.GetMasterVolume(), 0f, 1f);
                    }
                }
                else
                {
                    GUI.DrawTexture(buttonRect, Up);
                    GUI.Label(buttonRect, text);
                }
            }
            else if(isFocused && !isPressed)
            {
                // Example: an unfocused pass sets initFocus to false; the next focused pass plays
                // the sound and sets it to true; further focused passes stay silent until the
                // button is drawn unfocused again.
                if(!initFocus )
                {
                   ShootOverSound();
                   initFocus = true;
                }

                SetStyleLabel(1);
                if (specialStyle != null)
                {
                    SetStyle(1);
                    GUI.DrawTexture(buttonRect, specialStyle.hover.background);
                    GUI.Label(buttonRect, text);
                }
                else if(bType != string.Empty)
                {
                    if (bType == "Slider")
                    {
                        // Changes the shared skin rather than a copy, so the swap persists until
                        // an unfocused slider pass restores sliderNormal.
                        GUI.skin.horizontalSliderThumb.normal.background = GUI.skin.horizontalSliderThumb.hover.background;
                        GUI.HorizontalSlider(buttonRect, SoundManager.instance.GetMasterVolume(), 0f, 1f);
                    }
                }
                else
                {
                    GUI.DrawTexture(buttonRect, Over);
                    GUI.Label(buttonRect, text);
                }
            }
            else if(isFocused && isPressed)
            {
                SetStyleLabel(2);
                if (specialStyle != null)
                {
                    SetStyle(2);
                    GUI.DrawTexture(buttonRect, specialStyle.active.background);
                    GUI.Label(buttonRect, text);
                }
                else if(bType != string.Empty)
                {
                    if (bType == "Slider")
                    {
                        GUI.HorizontalSlider(buttonRect, SoundManager.instance.GetMasterVolume(), 0f, 1f);
                    }
                }
                else
                {
                    GUI.DrawTexture(buttonRect, Down);
                    GUI.Label(buttonRect, text);
                }
            }

            // Restores the snapshot so labels drawn after this button keep their own look.
            ResetLabel();
        }
    }  
    
    public void ShootOverSound()
    {
        // BUTTONOVER is skipped while it is still playing, so moving focus quickly does not stack
        // copies.
        if (SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.BUTTONOVER))
        {
            SoundManager.instance.PlayFX((int)SOUNDFX.BUTTONOVER, 0.45f);
        }
    }
    /// <summary>
    /// Clearing focus does not clear isPressed; call UnClick as well, or Display skips the button.
    /// </summary>
    public void Focus(bool fo)
    {
        isFocused = fo;
    }

    public void Focus()
    {
        isFocused = true;
    }

    /// <summary>
    /// Returns true only on the change from unpressed to pressed while focused. Example: on a
    /// focused button, Click gives true and a second Click gives false until UnClick runs; an
    /// unfocused Click always gives false and changes nothing.
    /// </summary>
    public bool Click() 
    {
        if (isFocused)
        {
            if (!isPressed)
            {
                isPressed = true;
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false; 
        }

    }

    /// <summary>
    /// Clears the press so the next Click on a focused button can return true again.
    /// </summary>
    public void UnClick()
    {
        if (isPressed) 
        {
            isPressed = false;
        }

    }

    /// <summary>
    /// Maps 0, 1 and 2 to the normal, hover and active text colors; any other value keeps the
    /// current color but still copies the layout fields.
    /// </summary>
    void SetStyle(int state)
    {
        if (state == 0)
        {
            GUI.skin.label.normal.textColor = specialStyle.normal.textColor;
        }
        if(state == 1)
        {
            GUI.skin.label.normal.textColor = specialStyle.hover.textColor;
        }
        if (state == 2)
        {
            GUI.skin.label.normal.textColor = specialStyle.active.textColor;
        }
        GUI.skin.label.alignment = specialStyle.alignment;
        GUI.skin.label.fontSize = specialStyle.fontSize;
        GUI.skin.label.fontStyle = specialStyle.fontStyle;
        GUI.skin.label.font = specialStyle.font;
        GUI.skin.label.padding = specialStyle.padding;
        GUI.skin.label.margin = specialStyle.margin;
        GUI.skin.label.contentOffset = specialStyle.contentOffset;
        GUI.skin.label.wordWrap = specialStyle.wordWrap;
        GUI.skin.label.border = specialStyle.border;
        GUI.skin.label.clipping = specialStyle.clipping;
        GUI.skin.label.overflow = specialStyle.overflow;
        GUI.skin.label.stretchWidth = specialStyle.stretchWidth;
        GUI.skin.label.stretchHeight = specialStyle.stretchHeight;
    }

    /// <summary>
    /// Makes the same copy as SetStyle but from GUI.skin.button, so the label text matches a skin
    /// button.
    /// </summary>
    void SetStyleLabel(int state)
    {
        if (state == 0)
        {
            GUI.skin.label.normal.textColor = GUI.skin.button.normal.textColor;
        }
        if (state == 1)
        {
            GUI.skin.label.normal.textColor = GUI.skin.button.hover.textColor;
        }
        if (state == 2)
        {
            GUI.skin.label.normal.textColor = GUI.skin.button.active.textColor;
        }
        GUI.skin.label.alignment = GUI.skin.button.alignment;
        GUI.skin.label.fontSize = GUI.skin.button.fontSize;
        GUI.skin.label.fontStyle = GUI.skin.button.fontStyle;
        GUI.skin.label.font = GUI.skin.button.font;
        GUI.skin.label.padding = GUI.skin.button.padding;
        GUI.skin.label.margin = GUI.skin.button.margin;
        GUI.skin.label.contentOffset = GUI.skin.button.contentOffset;
        GUI.skin.label.wordWrap = GUI.skin.button.wordWrap;
        GUI.skin.label.border = GUI.skin.button.border;
        GUI.skin.label.clipping = GUI.skin.button.clipping;
        GUI.skin.label.overflow = GUI.skin.button.overflow;
        GUI.skin.label.stretchWidth = GUI.skin.button.stretchWidth;
        GUI.skin.label.stretchHeight = GUI.skin.button.stretchHeight;
    }

    /// <summary>
    /// Records only while oldLabelStyle is null, so the first Display fixes the snapshot and later
    /// changes to GUI.skin.label are never recorded.
    /// </summary>
    void SetOldLabel()
    {
        if(oldLabelStyle == null)
        {
            oldLabelStyle = new GUIStyle();
            oldLabelStyle.normal.textColor = GUI.skin.label.normal.textColor;
            oldLabelStyle.alignment = GUI.skin.label.alignment;
            oldLabelStyle.fontSize = GUI.skin.label.fontSize;
            oldLabelStyle.fontStyle = GUI.skin.label.fontStyle;
            oldLabelStyle.font = GUI.skin.label.font;
            oldLabelStyle.padding = GUI.skin.label.padding;
            oldLabelStyle.margin = GUI.skin.label.margin;
            oldLabelStyle.contentOffset = GUI.skin.label.contentOffset;
            oldLabelStyle.wordWrap = GUI.skin.label.wordWrap;
            oldLabelStyle.border = GUI.skin.label.border;
            oldLabelStyle.clipping = GUI.skin.label.clipping;
            oldLabelStyle.overflow = GUI.skin.label.overflow;
            oldLabelStyle.stretchWidth = GUI.skin.label.stretchWidth;
            oldLabelStyle.stretchHeight = GUI.skin.label.stretchHeight;
        }
    }

    /// <summary>
    /// Needs oldLabelStyle, which only Display creates; calling this before any Display
    /// dereferences null.
    /// </summary>
    public void ResetLabel()
    {
        GUI.skin.label.normal.textColor = oldLabelStyle.normal.textColor;
        GUI.skin.label.alignment = oldLabelStyle.alignment;
        GUI.skin.label.fontSize = oldLabelStyle.fontSize;
        GUI.skin.label.fontStyle = oldLabelStyle.fontStyle;
        GUI.skin.label.font = oldLabelStyle.font;
        GUI.skin.label.padding = oldLabelStyle.padding;
        GUI.skin.label.margin = oldLabelStyle.margin;
        GUI.skin.label.contentOffset = oldLabelStyle.contentOffset;
        GUI.skin.label.wordWrap = oldLabelStyle.wordWrap;
        GUI.skin.label.border = oldLabelStyle.border;
        GUI.skin.label.clipping = oldLabelStyle.clipping;
        GUI.skin.label.overflow = oldLabelStyle.overflow;
        GUI.skin.label.stretchWidth = oldLabelStyle.stretchWidth;
        GUI.skin.label.stretchHeight = oldLabelStyle.stretchHeight;
    }

  
}
