/*
 * Toggles a global pause by setting timeScale and raising GamePaused or GameResumed. Awake resets
 * the state to unpaused and enables options, and Update reads the Pause button to switch it.
 */
using UnityEngine;

public class Options : MonoBehaviour
{
    public static Options instance;
    public static bool optionsEnabled;
    
    public event OptionsHandler GamePaused;
    public event OptionsHandler GameResumed;
    
    
    static bool _onPause=false;

    public void Awake()
    {
        instance = this;
        // Runs after instance is set because the setter reads it; this also raises GameResumed and
        // sets timeScale to 1.
        OnPause = false;
        optionsEnabled = true;
    }

    public static bool OnPause
    {
        get
        {
            return _onPause;
        }
        set
        {
            if (value)
            {
                if (instance.GamePaused != null)
                {
                    instance.GamePaused();
                }
                Time.timeScale = 0;
    			if( SoundManager.instance != null ){
					SoundManager.instance.CleanFx();
    				
    			}
            }
            else
            {
                if (instance.GameResumed != null)
                {
                    instance.GameResumed();
                }
                Time.timeScale= 1;                
            }

            _onPause = value;
        }
    }

    public void Update()
    {
        if (optionsEnabled)
        {
			
			if(!GameGUI.joyPad){
	            // Pausing is blocked while sleepWalking is set, for example during a cutscene.
	            if (Input.GetButtonDown("Pause") && !PlayerStateMaster.sleepWalking)
	            {
					
					if(SoundManager.instance!=null)
						GameGUI.currVol = SoundManager.instance.GetMasterVolume();
					
					// The direction of the toggle comes from timeScale, not from _onPause.
					if(Time.timeScale==1){
	                	OnPause = true;
	                }else{
						OnPause = false;
						if(SoundManager.instance!=null){
								SoundManager.instance.MusicVolume(GameGUI.currVol);
						
						}
					}
					
	            }
			}else{
				// With a joypad, JoyPause is called every frame instead of reading the Pause
				// button.
				PlayerStateMaster.instance.GetComponent<JoyInput>().JoyPause();
			}

           
        }
    }
}
