using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The intro fades the logo in, holds for maxLogoTimer seconds, fades it out, shows the controller
/// hint for 3 s, then loads "Splash". Any key or mouse button skips ahead.
/// </summary>
public class Logo : MonoBehaviour {

    GameObject logoB=null;
	bool SetBackG=false;
    bool start = false;
    public float maxLogoTimer;
    float logoTimer;
    Color alpha;
    public float alphaScale;
    public Texture2D joystickEnable;
    Rect joystickRect;
	
    void Init()
    {
        Instantiate(Resources.Load("BackG's/BlackBG"));
        // Set background logo
        if (logoB == null)
        {
            logoB = Instantiate(Resources.Load("BackG's/MainBG")) as GameObject;
        }
        SetBackG = true;
        logoTimer = maxLogoTimer;
        // sharedMaterial changes affect every renderer using that material. Alpha starts at 0 so
        // the fade-in begins from transparent.
        alpha = logoB.renderer.sharedMaterial.color;
        alpha.a = 0f;
        logoB.renderer.sharedMaterial.color = alpha;
        // Hide cursor
        if (Screen.showCursor)
        {
            Screen.showCursor = false;
        }
        // Allow background run
        Application.runInBackground = true;
        // Set pop up joystick
        joystickRect = new Rect(GameGUI.nativeWidth * 0.5f - joystickEnable.width / 2, GameGUI.nativeHeight * 0.5f - joystickEnable.height / 2, joystickEnable.width, joystickEnable.height);
    }


    void Update()
    {
        if (Input.anyKeyDown || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            StopAllCoroutines();
            GameDataXml.LoadPlayerStats();
            Application.LoadLevel("Splash");
        }
            
    }

    void OnGUI()
    {
        GameGUI.SetAspect();
        if (!SetBackG)
        {
            Init();
        }
        // OnGUI runs for several events a frame; the fades and the timer advance on the repaint.
        else if (Event.current.type == EventType.Repaint)
        {
            if (start)
            {
                // Fade out logo
                if (logoB.renderer.sharedMaterial.color.a > 0)
                {
                    // The fade takes 1/alphaScale seconds, so an alphaScale of 0.5 gives 2 s.
                    alpha.a -= Time.deltaTime * alphaScale;
                    logoB.renderer.sharedMaterial.color = alpha;
                }
                else
                {
                   // Every repaint starts another coroutine. Its first step draws the hint
                   // within that pass, which keeps the hint visible. The first coroutine to finish
                   // waiting loads the scene.
                   StartCoroutine("JoystickPopup"); 
                }
            }
            else{

                // Fade in logo
                if (logoB.renderer.sharedMaterial.color.a < 1)
                {
                    alpha.a += Time.deltaTime * alphaScale;
                    logoB.renderer.sharedMaterial.color = alpha;
                }
                else
                {
                    // Timer
                    if (logoTimer <= 0)
                    {
                        logoTimer = 0;
                        start = true;
                    }
                    else
                    {
                        logoTimer -= Time.deltaTime;
                    }
                }
            }
        }
        
    }

    IEnumerator JoystickPopup() //Joystick popup
    {
        GUI.DrawTexture(joystickRect, joystickEnable);
        yield return new WaitForSeconds(3f);
        GameDataXml.LoadPlayerStats();
        Application.LoadLevel("Splash");
    }
}
