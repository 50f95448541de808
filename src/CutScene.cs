/*
 * Plays a sequence of page objects as a cutscene while gameplay is stopped, then resumes play.
 * Start decides whether to run, clones the page prefabs and sets OnStop, which raises StopGame and
 * sets timeScale to 0. OnGUI draws a backdrop and moves to the next page once the current CutPage
 * is disabled. After the last page a short countdown runs, then play resumes and the component
 * disables itself.
 */
using UnityEngine;

public class CutScene : MonoBehaviour
{
    public GUISkin cutSkin;
	public static CutScene instance;
	bool animDone;
	float slideTimer,slideTime;
	Rect backGround;
	static bool loopOnce;
	int backOffset=5;
	int currentSlide;
	float delta=0.005f;
	public float maxFadeTime;
	public GameObject[] pages;
	
	
    public event CutHandler StopGame;
    public event CutHandler StartGame;
    
    static bool onStop= false;
    
    public void Awake()
    {
        instance = this;
    }
    
    public void Start() {
		
		// The cutscene runs when the loaded level index differs from GameGUI.appLoad or the scene
		// is FinalCut; otherwise the component is disabled.
		if( Application.loadedLevel!=GameGUI.appLoad  || Application.loadedLevelName=="FinalCut" ){
			loopOnce=false;
			
		}else{
			loopOnce=true;
		}
			
		if(!loopOnce)
        {
            PlayerStateMaster.sleepWalking = true;
            OnStop = true;
			animDone= false;
			slideTimer=maxFadeTime;
			currentSlide=0;
			
			// The box starts 2 units off-screen and ends backOffset past the native size: a native
			// width of 1024 gives xMax 1029 and width 1031.
			backGround.x=-2;
			backGround.y=-2;
			backGround.xMax=(GameGUI.nativeWidth+backOffset);
			backGround.yMax=(GameGUI.nativeHeight+backOffset);
			
			loopOnce=true;
			
			for( int a=0;a<pages.Length;a++ ){
				// Each prefab reference is replaced by its clone, so later code works on the scene
				// copies; only the first starts active.
				pages[a] = Instantiate(pages[a]) as GameObject;
				
				
				if(a==0){
					pages[a].SetActiveRecursively(true);
				}else{
					pages[a].SetActiveRecursively(false);
				}
			
			}
			
			
		}else{
			enabled=false;
		}
    }

    public static bool OnStop
    {
        get
        {
            return onStop;
        }
        set
        {
            // Reads instance, so Awake must have run. Subscribers are notified before timeScale
            // changes, and the flag is stored last.
            if (value)
            {
                if (instance.StopGame!=null)
                {
                    instance.StopGame();
                }
                Time.timeScale = 0;
            }
            else
            {
                if (instance.StartGame != null)
                {
                    instance.StartGame();
                }
                Time.timeScale = 1;
            }
            onStop = value;
        }
    }
	void Update(){
		if(Application.loadedLevelName == "Tutorial1"){
			if(SoundManager.instance!=null){
				// While in Tutorial1, the final piano effect is faded out over 1.5 whenever it is
				// still playing.
				if(SoundManager.instance.IsFxPlaying((int)SOUNDFX.FINALPIANO)){
					SoundManager.instance.FadeOutFX ((int)SOUNDFX.FINALPIANO,1.5f);
				}
			}
		}
		
	}
	
	void OnGUI(){
		
		GameGUI.SetAspect();
		
        if(onStop || Application.loadedLevelName=="FinalCut"){
		
		
		
			GUI.depth=0;
	
			GUI.skin = cutSkin;
			GUI.Box(backGround,"");
			
			GUI.depth=10;
			if(currentSlide<pages.Length){
				CutPage page = pages[currentSlide].GetComponent<CutPage>();
				
				// A page signals that it is finished by having its CutPage disabled; the next page
				// is then activated and enabled.
				if(!page.enabled){
					currentSlide++;
					
					
					if(currentSlide>=pages.Length){
						
						animDone=true;
						
					}else{
						
						pages[currentSlide].SetActiveRecursively(true);
						page = pages[currentSlide].GetComponent<CutPage>();
						page.enabled=true;
						
					}
						
				}
			}
			
			if(animDone){
				if(slideTimer<=0){
					PlayerStateMaster.sleepWalking = false;
					OnStop = false;
					enabled = false;
					if(Application.loadedLevelName=="FinalCut"){
						Application.LoadLevel("Tutorial1");
					}else if( SoundManager.instance != null ){
						SoundManager.instance.PlayLvMusic();
					}
				}else{
					// A fixed step is used because timeScale is 0 here. A maxFadeTime of 1 takes
					// 200 OnGUI calls.
					slideTimer-= delta;
				}
			}
			
		}
	}
	
}
