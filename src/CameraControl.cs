/*
 * Moves the main camera after the player in one of several follow modes, keeps the view inside the
 * area marked by the upLeft and downRight volumes, and adds an optional shake. Start picks the
 * mode from picktype and, by matching the loaded level name, starts music and spawns a backdrop
 * and effects. The mode helpers only set flags that LateUpdate reads, and LateUpdate builds on the
 * pos field, which keeps its value between frames. OnPostRender clears input for a short time
 * after load until cameraAllGood is set.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
	bool scrollX;
	bool scrollY;

	bool clampY;
	bool continueX;
	bool continueY;
	/// <summary>
	/// The DirectionType value stored by ContinueMode; above zero scrolls right, anything else
	/// scrolls left.
	/// </summary>
	int directionX;

	public DirectionType directionType;
	public float Scrollspeed;         //continue 일경우 스크롤속도
	/// <summary>
	/// How far the player may get ahead of the scrolling target before the camera jumps to the
	/// player.
	/// </summary>
	public Vector3 continueOffset;

	public CameraVolume upLeft, downRight;

	public ControlType picktype;

	public bool rumble;
	float rumTimer;
	float rumRange;

	Vector2 screenOffset;             //카메라가 적용되는 절대적인 화면픽셀

	[HideInInspector]
	public Vector3 camUpLeft;            //카메라가 적용되는 화면상에 절대적인 좌표

	[HideInInspector]
	public Vector3 Center;               //카메라의 중점

	[HideInInspector]
	public Vector3 camDownRight;

	GameObject lastBack;

	[HideInInspector]
	public Vector3 initPos;

	float fakeTime;
	public Vector3 oldPos;

	int backZPos = 30;

	Vector3 pos;
	/// <summary>
	/// Highest y reached in CLAMP mode; it starts at zero, so in that mode the y target never drops
	/// below 0.
	/// </summary>
	Vector3 oldPosClamp;

	void Start()
	{
		fakeTime = 0.1f;

		backZPos = 30;
		// CONTINUE and FREEMODEX seed pos from the camera so scrolling starts where it stands;
		// IDLE saves initPos, which LateUpdate restores every frame.
		switch(picktype)
		{
		case ControlType.FREEMODE:
			FreeMode( );
			break;
		case ControlType.CLAMP:
			ClampMode( );
			break;
		case ControlType.CONTINUE:         //ControlType.CONTINUE
			pos = transform.position;
			ContinueMode( Scrollspeed,directionType );
			break;
		case ControlType.FREEMODEX:
			pos = transform.position;
			FreeModeX( );
			break;
		case ControlType.IDLE:
			initPos = transform.position;  
			break;
		}

		// Tutorial1 and FinalCut get no level music; for them music is stopped unless the loaded
		// level index equals GameGUI.appLoad.
		if ( SoundManager.instance != null)
		{
		if ( !Application.loadedLevelName.Contains ("Tutorial1") && !Application.loadedLevelName.Contains ("FinalCut") )
			SoundManager.instance.PlayLvMusic ();
		else if (GameGUI.appLoad!=Application.loadedLevel)
			SoundManager.instance.StopMusic();

	}

		if( Application.loadedLevelName.Contains( "Tutorial" ) )
		{
			if ( ParticleManager.instance != null )
				ParticleManager.instance.GetFX( FXID.FIREFLY, Vector3.zero, Quaternion.identity);
		}

		else
		{
			if( Application.loadedLevelName.Contains( "Level1" ) )
			{
				// Spawned only if no backdrop exists yet; Level1-Boss gets a warning filter effect
				// in place of a backdrop.
				if ( lastBack == null )
				{
					if ( Application.loadedLevelName.Contains( "Level1-Boss" ) )
					{
						if ( ParticleManager.instance != null )
							ParticleManager.instance.GetFX( FXID.WARNINGFILTER, Vector3.zero, Quaternion.identity);
					}

					else
						lastBack = Instantiate( Resources.Load( "BackG's/LabBackCombo" ) ) as GameObject;
				}

				if ( ParticleManager.instance != null )
				{
					if ( !Application.loadedLevelName.Contains( "Level1-15" ) )
						ParticleManager.instance.GetFX( FXID.WORLD1PARTICLES, Vector3.zero, Quaternion.identity);
					
			        else 
			        	backZPos = 20;
				}  
				
		    }
		
		    if( Application.loadedLevelName.Contains( "Level2" ) )
			{
				if ( lastBack == null )
				{
					lastBack = Instantiate( Resources.Load("BackG's/DgnLastBack") ) as GameObject;
				}

				if ( ParticleManager.instance != null )
				{
					if ( !Application.loadedLevelName.Contains( "Level2-3" ) )
						ParticleManager.instance.GetFX( FXID.WORLD2DIRT, Vector3.zero, Quaternion.identity);
					
			        else 
			        	backZPos = 20;
				}
		    }
			
			if( Application.loadedLevelName.Contains( "Level3" ) )
			{
				if ( lastBack == null )
				{
					lastBack = Instantiate( Resources.Load("BackG's/JailLastBack") ) as GameObject;
				}

				if ( Application.loadedLevelName.Contains( "Level3-12" ) )
					backZPos = 20;
		    }
		}
	}

	void OnPostRender()                           //화면을 한번그리고나면 OnPostRender 가 호출된다. 출력직후동작
	{
		// While cameraAllGood is false, input axes are cleared after every rendered frame until
		// fakeTime runs out; 0.1 seconds at 60 frames per second is about six frames.
		if ( !PlayerStateMaster.cameraAllGood )
		{
			Input.ResetInputAxes();

			if ( fakeTime <= 0 )
				PlayerStateMaster.cameraAllGood = true;
			else
				fakeTime -= Time.deltaTime;
		}
	}

	void FixedUpdate()
	{
		if ( SoundManager.instance != null && SoundManager.instance.GetMusicVolume() < 
			 SoundManager.instance.GetMasterVolume() )
				SoundManager.instance.MusicFadeIn( 0.2f );
	}

	void LateUpdate()
	{
	   	oldPos = transform.position;
	   	Vector3 screenPoint = new Vector3();

		if ( scrollX )
		{
			pos.x = PlayerStateMaster.instance.gameObject.transform.position.x;
		}

		// Horizontal auto-scroll: y tracks the player while x moves Scrollspeed units per second;
		// with pos.x 10, offset 2 and the player at 13, x jumps to 13.
		if ( continueX )
		{
			pos.y = PlayerStateMaster.instance.gameObject.transform.position.y;

			if ( directionX > 0 )
			{
				pos.x += Scrollspeed * Time.deltaTime;

				if ( PlayerStateMaster.instance.gameObject.transform.position.x >
					 pos.x + continueOffset.x )
					pos.x = PlayerStateMaster.instance.gameObject.transform.position.x;
			}
			else
			{
				pos.x -= Scrollspeed * Time.deltaTime;

				if ( PlayerStateMaster.instance.gameObject.transform.position.x < 
					 pos.x + continueOffset.x )
					pos.x = PlayerStateMaster.instance.gameObject.transform.position.x;
			}
		}

		if ( scrollY )
		{
			pos.y = PlayerStateMaster.instance.gameObject.transform.position.y;
		}
	
		// y follows the player upward only: with a best of 5 in oldPosClamp, a player at 3 leaves
		// y at 5.
		if ( clampY )
		{
			pos.y = PlayerStateMaster.instance.gameObject.transform.position.y;

			if ( oldPosClamp.y < pos.y )
			{
				oldPosClamp.y = pos.y;
			}
			else
			{
				pos.y = oldPosClamp.y;
			}	
		}
		
		// Vertical auto-scroll, paused while the player is IDLE; a player above pos.y plus
		// continueOffset.y pulls the camera up to them.
		if ( continueY )
		{
			if ( PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.IDLE )
			{
				pos.y += Scrollspeed * Time.deltaTime;
			}

			if ( PlayerStateMaster.instance.gameObject.transform.position.y >
				 pos.y + continueOffset.y )
				pos.y = PlayerStateMaster.instance.gameObject.transform.position.y;
		}


		transform.position = pos;            // z 값은 고정 (2d라서 카메라가 직진만하면됨)

		// 원하는 위치로 무브.

		if ( picktype == ControlType.IDLE )
		{
			// IDLE pins the camera to initPos and skips the bounds; this branch follows picktype,
			// which selectType does not change.
			transform.position = initPos;  
		}

		else
		{
			screenPoint.x = 0;               //픽셀적인 스크린좌표.
			screenPoint.y = Screen.height;
			screenPoint.z = -10;

			camUpLeft = Camera.main.ScreenToWorldPoint( screenPoint );  // 왼쪽 상단 코너 , 픽셀적인 스크린좌표를 월드 좌표값으로 변환시켜줌

			screenPoint.x = Screen.width / 2;
			screenPoint.y = Screen.height / 2;
			screenPoint.z = -10;

			Center = Camera.main.ScreenToWorldPoint( screenPoint );     // 카메라 중심

			screenPoint.x = Screen.width;
			screenPoint.y = 0;
			screenPoint.z = -10;

			camDownRight = Camera.main.ScreenToWorldPoint( screenPoint );  // 오른쪽 하단 코너

			// Half the view's height and width in world units; corner y 8 and center y 3 give 5,
			// used to put an edge exactly on a bound.
			screenOffset.y = camUpLeft.y - Center.y;    
			screenOffset.x = camDownRight.x - Center.x;

			// Both corners were measured before these moves, so when the view is taller than the
			// area both checks fire and the bottom bound wins.
			if ( camUpLeft.y > upLeft.transform.position.y )
			{
				screenPoint.x = transform.position.x;
				screenPoint.y = upLeft.transform.position.y - screenOffset.y;
				screenPoint.z = -10;
				transform.position = screenPoint;
			}

			if ( camDownRight.y < downRight.transform.position.y  )
			{
				screenPoint.x = transform.position.x;
				screenPoint.y = downRight.transform.position.y + screenOffset.y;
				screenPoint.z = -10;
				transform.position = screenPoint;
			}


			// Horizontal bounds apply on screens up to 1024 pixels wide and in Level1-Boss and
			// SecretRoom; wider screens center the camera on x between the bounds.
			if ( Screen.width <= 1024 || 
				 Application.loadedLevelName == "Level1-Boss" || 
				 Application.loadedLevelName == "SecretRoom" )
			{
				if ( camUpLeft.x < upLeft.transform.position.x  )
				{
					screenPoint.x = screenOffset.x + upLeft.transform.position.x;
					screenPoint.y = transform.position.y;
					screenPoint.z = -10;
					transform.position = screenPoint;
				}

				if ( camDownRight.x > downRight.transform.position.x )
				{
					screenPoint.x = downRight.transform.position.x - screenOffset.x;
					screenPoint.y = transform.position.y;
					screenPoint.z = -10;
					transform.position = screenPoint;
				}
			}
			else
			{
				float up = upLeft.transform.position.x;
				float down = downRight.transform.position.x;

				if ( up < 0 )
					up = -up;

				if ( down < 0 )
					down = -down;

				// Example: upLeft.x = -10, downRight.x = 10 gives (-10 + 10) / 2 = 0, the
				// midpoint.
				screenPoint.x = ( upLeft.transform.position.x + downRight.transform.position.x ) / 2;
				screenPoint.y = transform.position.y;
				screenPoint.z = -10;
					transform.position = screenPoint;
					
			}
		}

		// The backdrop takes the bounded position before the shake is added, so shaking does not
		// move it.
		if ( lastBack != null )
		{
			screenPoint.x = transform.position.x;
			screenPoint.y = transform.position.y;
			screenPoint.z = backZPos;

			lastBack.transform.position = screenPoint;
		}

		// Shake is applied last, on top of the bounded position, so it can push the view past a
		// bound; it ends once rumTimer is zero or less.
		if ( rumble )
		{
			if ( rumTimer <= 0 )
				rumble = false;
			else
			{
				// The range is -rumRange to rumRange + 0.1, so the offset leans slightly to the
				// positive side.
				Vector3 rumVec = new Vector3( Random.Range( -rumRange, rumRange + 0.1f ), 
		              						  Random.Range( -rumRange, rumRange + 0.1f ), 
		                     				  transform.position.z );
		     	screenPoint.x = transform.position.x + rumVec.x;
		     	screenPoint.y = transform.position.y + rumVec.y;
		     	screenPoint.z = transform.position.z;
		
		     	transform.position = screenPoint;
		     	rumTimer -= Time.deltaTime;
			}
		}
	}

	public void setRumble( float time , float range )
	{
		rumTimer = time;
		rumRange = range;
		rumble = true;
	}

	void FreeModeX()
	{
		scrollX = true;
		scrollY = false;
		clampY = false;
		continueX = false;
		continueY = false;
	}

	void FreeMode()
	{
		scrollX = false;
		scrollY = true;
		clampY = false;
		continueX = false;
		continueY = false;
	}
	
	void ClampMode()
	{
		scrollX = false;
		scrollY = false;
		clampY = true;
		continueX = false;
		continueY = false;
	}

	void IdleMode()
	{
		scrollX = false;
		scrollY = false;
		clampY = false;
		continueX = false;
		continueY = false;
	}
	
	/// <summary>
	/// UP scrolls on y; RIGHT and LEFT scroll on x and store the enum value as the direction. Any
	/// other value leaves continueX and continueY unchanged.
	/// </summary>
	void ContinueMode( float speed , DirectionType dir )
	{
		scrollX = false;
		scrollY = false;
		clampY = false;
		if( dir == DirectionType.UP ) 
		{
			continueY = true;
			Scrollspeed = speed;
			continueX = false;
		}
		if ( dir == DirectionType.RIGHT )
		{
			continueY = false;
			continueX = true;
			directionX = (int)dir;
			Scrollspeed = speed;
		}
		if ( dir == DirectionType.LEFT )
		{
			continueY = false;
			continueX = true;
			directionX = (int)dir;
			Scrollspeed = speed;
		}
	}
	
	/// <summary>
	/// Switches mode at run time, as CameraTrigger does; pos is not reset, so the new mode starts
	/// from the current target.
	/// </summary>
	public void selectType( ControlType selected , float scrollSpeed , DirectionType dir )
	{
		switch(selected)
		{
		case ControlType.FREEMODE:
			FreeMode( );
			break;
		case ControlType.CLAMP:
			ClampMode( );
			break;
		case ControlType.CONTINUE:
			ContinueMode( scrollSpeed , dir );
			break;
		case ControlType.FREEMODEX:
			FreeModeX( );
			break;
		case ControlType.IDLE:
			IdleMode( );
			break;
		}
	}
}
