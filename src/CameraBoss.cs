/*
 * Positions its object every physics step according to a mode read from the parent's
 * CameraControl. Depending on the mode, it follows the player on X or Y, only rises with the
 * player on Y, auto-scrolls up, left or right while letting the player pull it ahead, or holds its
 * start position. Start copies the mode once. FixedUpdate compares it with the parent's mode and
 * calls selectType on a change, which resets the five movement flags. After the flags build the
 * position, the main camera's screen corners are converted to world points, and the position is
 * pushed back so the view stays between the upLeft and downRight volumes.
 */
using UnityEngine;


public class CameraBoss : MonoBehaviour {
	private bool scrollX;
	private bool scrollY;
	private bool clampY;
	private bool continueX;
	private bool continueY;
	private int directionX;
	
	public DirectionType directionType;
	public float Scrollspeed;
	public Vector3 continueOffset;
	public CameraVolume upLeft;
	public CameraVolume downRight;
	private Vector2 screenOffset;
	[HideInInspector]public Vector3 camUpLeft;
	[HideInInspector]public Vector3 Center;
	[HideInInspector]public Vector3 camDownRight;
	public ControlType picktype;
	
	private GameObject lastBack;
	private GameObject lastBack2;
	private GameObject lastBack3;
	private Vector3 initPos;
	private CameraControl cControl;
	private Vector3 pos;
	private Vector3 oldPos;
	// Use this for initialization
	void Start () {
		// The parent must carry a CameraControl; the mode, speed and direction are all read from
		// it.
		cControl = gameObject.transform.parent.GetComponent<CameraControl>();
		picktype = cControl.picktype;
		switch(	picktype ){
			case ControlType.FREEMODE:
				FreeMode();
			break;
			case ControlType.CLAMP:
				ClampMode();
			break;
			case ControlType.CONTINUE:
				pos = transform.position;
				ContinueMode(Scrollspeed,directionType);
			break;
			case ControlType.FREEMODEX:
				pos = transform.position;
				FreeModeX();
			break;
			case ControlType.IDLE:
				initPos = transform.position;
			break;
		}
	}
	void FixedUpdate(){
		// On a mode change, the parent's current speed and direction are passed along; only
		// CONTINUE uses them.
		if(picktype != cControl.picktype){
			picktype = cControl.picktype;
			selectType(picktype,cControl.Scrollspeed,cControl.directionType);
		}
		// When the game is paused and deltaTime is zero, the position is left untouched.
		if(Time.deltaTime >0){
			Vector3 wScreen;
			wScreen = new Vector3();
			
			if(scrollX){
				pos.x = PlayerStateMaster.instance.gameObject.transform.position.x;
			}
			if(continueX){
				pos.y = PlayerStateMaster.instance.gameObject.transform.position.y;
				// directionX holds the integer value of the DirectionType, and a positive value
				// takes the rightward branch. For example, with Scrollspeed 2 and deltaTime 0.02,
				// pos.x advances 0.04 per step, and it jumps to the player's x when the player
				// passes pos.x plus continueOffset.x.
				if(directionX>0){
					pos.x += Scrollspeed * Time.deltaTime;
					if(PlayerStateMaster.instance.gameObject.transform.position.x > pos.x + continueOffset.x){
						pos.x = PlayerStateMaster.instance.gameObject.transform.position.x;
					}
				}else{
					pos.x -= Scrollspeed * Time.deltaTime;
					if(PlayerStateMaster.instance.gameObject.transform.position.x < pos.x + continueOffset.x){
						pos.x = PlayerStateMaster.instance.gameObject.transform.position.x;
					}
				}
			}
			if(scrollY){
				pos.y = PlayerStateMaster.instance.gameObject.transform.position.y;
			}
			if(clampY){
				pos.y = PlayerStateMaster.instance.gameObject.transform.position.y;
				// oldPos.y keeps the highest player y seen so far. If the player rises to 5 and
				// then drops to 3, the camera stays at 5.
				if(oldPos.y < pos.y){
					oldPos.y = pos.y;
				}else{
					pos.y = oldPos.y;
				}
			}
			if(continueY){
				pos.y += Scrollspeed * Time.deltaTime;
				if(PlayerStateMaster.instance.gameObject.transform.position.y > pos.y + continueOffset.y){
					pos.y = PlayerStateMaster.instance.gameObject.transform.position.y;
				}
			}
		
			transform.position = pos;
			// IDLE overrides whatever the flags produced with the stored start position and skips
			// the bounds clamp.
			if(picktype == ControlType.IDLE){
				transform.position = initPos;
			}else{
				
				wScreen.x = 0;
				wScreen.y = Screen.height;
				wScreen.z = -10;
				// The top-left, centre and bottom-right screen points are converted with the same
				// depth value to get the view's world edges.
				camUpLeft = Camera.main.ScreenToWorldPoint(wScreen);
				
				wScreen.x = Screen.width/2;
				wScreen.y = Screen.height/2;
				wScreen.z = -10;
				Center = Camera.main.ScreenToWorldPoint(wScreen);
				
				wScreen.x = Screen.width;
				wScreen.y = 0;
				wScreen.z = -10;
				camDownRight = Camera.main.ScreenToWorldPoint(wScreen);
				
				// These are the half-height and half-width of the view in world units, that is,
				// the distances from the centre to the top and right edges.
				screenOffset.y = camUpLeft.y - Center.y ;
				screenOffset.x = camDownRight.x - Center.x ;
				// If the top edge rises above the upLeft volume, the camera drops so the edge sits
				// on it; with the limit at 10 and a half-height of 5, the camera y becomes 5.
				if(camUpLeft.y > upLeft.transform.position.y){
					wScreen.x = transform.position.x;
					wScreen.y = upLeft.transform.position.y - screenOffset.y;
					wScreen.z = -10;
					transform.position = wScreen;
				}
				if(camUpLeft.x < upLeft.transform.position.x){
					wScreen.x = screenOffset.x + upLeft.transform.position.x;
					wScreen.y = transform.position.y;
					wScreen.z = -10;
					transform.position = wScreen;
				}
				// All four checks use the corners computed above. If the box is shorter than the
				// view, the bottom check runs after the top one and wins; likewise the right check
				// wins over the left.
				if(camDownRight.y < downRight.transform.position.y){
					
					wScreen.x = transform.position.x;
					wScreen.y = downRight.transform.position.y + screenOffset.y;
					wScreen.z = -10;
					transform.position = wScreen;
				}
				if(camDownRight.x > downRight.transform.position.x){
					
					wScreen.x = downRight.transform.position.x - screenOffset.x;
					wScreen.y = transform.position.y;
					wScreen.z = -10;
					transform.position = wScreen;
				}
			}


		}
	}
	
	/// <summary>
	/// Maps a mode to its flag setter. For IDLE it only clears the flags.
	/// </summary>
	public void selectType(ControlType selected, float scrollSpeed ,DirectionType dir){
		switch(	selected ){
			case ControlType.FREEMODE:
				FreeMode();
			break;
			case ControlType.CLAMP:
				ClampMode();
			break;
			case ControlType.CONTINUE:
				ContinueMode(scrollSpeed,dir);
			break;
			case ControlType.FREEMODEX:
				FreeModeX();
			break;
			case ControlType.IDLE:
				IdleMode();
			break;
		}
	}
	
	
	void FreeModeX(){
		scrollX = true;
		scrollY = false;
		clampY = false;
		continueX = false;
		continueY = false;
	}
	void FreeMode(){
		scrollX = false;
		scrollY = true;
		clampY = false;
		continueX = false;
		continueY = false;
	}
	void ClampMode(){
		scrollX = false;
		scrollY = false;
		clampY = true;
		continueX = false;
		continueY = false;
	}
	
	void IdleMode(){
		scrollX = false;
		scrollY = false;
		clampY = false;
		continueX = false;
		continueY = false;
	}
	
	/// <summary>
	/// UP sets vertical scrolling, while RIGHT and LEFT set horizontal scrolling and store the
	/// direction's integer value. Any other direction leaves the continue flags as they were.
	/// </summary>
	void ContinueMode(float speed, DirectionType dir){
		scrollX = false;
		scrollY = false;
		clampY = false;
	
		if(dir == DirectionType.UP){
			continueY = true;
			Scrollspeed = speed;
			continueX = false;
		}else if(dir == DirectionType.RIGHT){
			continueY = false;
			continueX = true;
			directionX	=	(int)dir;
			Scrollspeed = speed;
		}else if(dir == DirectionType.LEFT){
			continueY = false;
			continueX = true;
			directionX	=	(int)dir;
			Scrollspeed = speed;
		}
	}
	

}
