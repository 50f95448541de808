using UnityEngine;
using System.Globalization;
public class Mandragora : MonoBehaviour {
	
	//Private float vars
	private float initX;
	private float initY;
	
	private bool doScream;
	private float screamTimer;
	public float minScreamTime;
	public float maxScreamTime;
	
	public float chompSpeed;
	public float rumbleTime;
	
	public float minChompTime;
	public float maxChompTime;
	private float chompTimer;
	public float MinChomp = 3.0f;
	public float MaxChomp = 8.0f; 
	
	private float chompOffset;
	private bool doChomp;
	private bool rumble;
	private bool attack;
	
	private float chompDistance;
	private float maxRumbleTime;
	
	private bool start;
	private float springDist;
	public float initOffsetY;
	private bool manDeath;
	
	private float mantainY;
	
	public int ScreamPercent;
	public int ChompPercent;
	
	private float minChompSpeed = 0.3f;
	public float minIdleSwapTimer = 4f;
	public float maxIdleSwapTimer = 8f;
	private float finalOffset;
	
	public float minXoffset = 3f;
	public float maxXoffset = 8f;
	
	public float idleHideOffset = 11f;
	
	private bool fadeLv;
	private bool finalPosSet;
	public Vector3 ChompScale;
	public float alphaSpeed = 0.3f;
	
	private bool setIdleX;
	private float maxLeftXPoint;
	
	
	private float maxRightXPoint;
	private float selectIdleMaxTime;
	
	private float xOffset;
	private float idleSwapTimer;
	private int idleSwitch;//0: rise, 1: wait, 2: descend
	private float idleYOffset;
	
	private GameObject blackOut;
	private Color alphaIn;
	
	private MotionBlur mBlur;
	private float blurTimer = 0;
	private float maxBlurT = 2.0f;
	private int blurDir;
	private bool blendChomp;
	private bool blendScream;
	
	//Osilation Vars
	public float maxOsilation = 0.5f;
	private float osilationOffset = 0.0f;
	public float OsilationSpeed = 2.0f;
	private bool mustOsilate;
	private bool osilateUp;
	
	//Exit Colliders
	private Collider leftJaw;
	private Collider rightJaw;
	
	private bool initChomp;
	// Use this for initialization
	void Start () {
		blackOut = Instantiate(Resources.Load("BackG's/BlackBGAlpha")) as GameObject;
		// This changes the shared material, so the zero alpha applies to every object using that
		// material.
		alphaIn = blackOut.renderer.sharedMaterial.color;
		alphaIn.a = 0.0f;
		blackOut.renderer.sharedMaterial.color = alphaIn;
		//Searches for the exit colliders
		Collider[] col = GetComponentsInChildren<Collider>();
		// The first two child colliders not named "Mandragora" become the jaws, in the order they
		// are found; GoalChomp needs both of them.
		for(int i = 0; i < col.Length; i++)
		{
			//It'll assign only if they are not mandragora
			if(col[i].name != "Mandragora")
			{
				if(leftJaw == null)
				{
					leftJaw = col[i];
				}
				else if(rightJaw == null)
				{
					rightJaw = col[i];
				}
			}
		}
		//Asigns values to make sure at first its not playing
		start = false;
		rumble = true;
		doChomp = false;
		doScream = false;
		attack = false;
		manDeath = false;
		
		//Asigns the first max time for rumble(Not Low Life Tag)
		maxRumbleTime = rumbleTime;
		//Asigns a random time in both the scream and chomp. This will not be used, but just to make sure
		screamTimer = Random.Range(minScreamTime, maxScreamTime);
		chompTimer = Random.Range(minChompTime, maxChompTime);
		//The initial X position
		initX = Camera.mainCamera.transform.position.x;
		//The initial Y position at the bottom of the camera
		initY = Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize;//Note:Doesnt need the offset on start
		rigidbody.MovePosition(new Vector3(initX, initY));
		
		//Gets the motion Blur component of the main camera
		mBlur = Camera.mainCamera.GetComponent<MotionBlur>();
		blurTimer = 0.0f;
		
		finalOffset = 0.0f;
		fadeLv = false;
		
		//Starts the idle animation
		GetComponentInChildren<Animation>().Play("idle");
		
		setIdleX = false;
		//Uses the differents timers
		selectIdleMaxTime = Random.Range(minIdleSwapTimer, maxIdleSwapTimer);
		xOffset = 0.0f;
		idleSwapTimer = 0.0f;
		idleSwitch = 0;
		
		//Important pieces when in idle X new position
		maxLeftXPoint = Camera.mainCamera.transform.position.x - maxXoffset;
		maxRightXPoint = Camera.mainCamera.transform.position.x + maxXoffset;
		//Osilation Bools
		osilateUp = true;
		osilationOffset = 0.0f;
		
		initChomp = false;
	}
	
	void FixedUpdate() 
	{
		if(start)
		{
			if(!manDeath)
			{
				SelectPatern();
				//Makes the mandragora to go idle
				if(setIdleX)
				{
					IdleSwap();
				}
				else if(doChomp)
				{
					//Makes the mandragora to chomp
					if(chompTimer <= 0.0f)
					{
						Chomp();
					}
					else
					{
						// Zero means no distance is set yet. A trigger's distance is kept, and
						// otherwise a random height between MinChomp and MaxChomp is drawn.
						if(chompDistance == 0)
						{
							chompDistance = Random.Range(MinChomp,MaxChomp);
						}
						springDist = MaxChomp;
						chompTimer -= Time.deltaTime;
						chompOffset = 0;
						
						initX = Camera.mainCamera.transform.position.x + xOffset;
						initY = Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize;//Note:Doesnt need the offset on start
						
						rigidbody.MovePosition(new Vector3(initX,initY + Osilation(true)));
					}
				}
				else if(doScream)
				{
					//Note:The osilation isnt really needed, but it gives a bit more nice view
					initX = Camera.mainCamera.transform.position.x + xOffset;
					initY = Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize;//Note:Doesnt need the offset on start
					if(screamTimer <= 0.0f)
					{
						//Makes the mandragora scream
						Scream();
						//The scream makes him full still
						rigidbody.MovePosition(new Vector3(initX, initY + Osilation(false)));
						
					}
					else
					{
						screamTimer -= Time.deltaTime;
						rigidbody.MovePosition(new Vector3(initX, initY + Osilation(true)));
					}
				}
			}
			else
			{
				//Calls the Chomp down before the level finishes
				GoalChomp();
			}
		}
		else
		{
			//Rises the mangradora slowly
			initX = Camera.mainCamera.transform.position.x + xOffset;
			initY = Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize - (initOffsetY);
			
			rigidbody.MovePosition(new Vector3(initX, initY + Osilation(false)));
		}
		//If the Mandragora isnt playing the scream or the chomp code then it'll start playing.
		if(!blendChomp && !blendScream && !GetComponentInChildren<Animation>().isPlaying)
		{
			GetComponentInChildren<Animation>().Blend("idle");
			blendChomp = false;
			blendScream = false;
		}
		//This If in created for when scream ends, the chomp animation is played from it kind of stoping position.
		if(blendChomp == true)
		{
			GetComponentInChildren<Animation>()["chomp3"].speed = 1.0f;
			GetComponentInChildren<Animation>().Play("chomp3");
			blendChomp = false;
		}
	}
	
	//Makes both jaws swing
	float Osilation(bool mustOsilate)
	{
		if(mustOsilate)
		{
			//Calls a timer.
			if(osilateUp)
			{
				// The offset overshoots a bit past ±maxOsilation before it turns, by at most one
				// step of deltaTime*OsilationSpeed.
				if(osilationOffset >= maxOsilation)
				{
					osilateUp = false;
				}
				else
				{
					osilationOffset += (Time.deltaTime * OsilationSpeed) ;
				}
			}
			else
			{
				if(osilationOffset <= -maxOsilation)
				{
					osilateUp = true;
				}
				else
				{
					osilationOffset -= (Time.deltaTime * OsilationSpeed) ;
				}
			}
		}
		else
		{
			//Sets the osilation to zero 
			if(osilationOffset > 0.0f)
			{
				osilationOffset -= Time.deltaTime * OsilationSpeed;
			}
			else if(osilationOffset < 0.0f)
			{
				osilationOffset += Time.deltaTime * OsilationSpeed;
			}
			else
			{
				//The offset is exactly 0.0f
				osilationOffset = 0.0f;
			}
		}
		return osilationOffset;
	}
	
	//Sets the mandragora to scream
	void Scream()
	{
		// The first scream steps only let idle finish and then start "Take 001"; the blur and stun
		// begin once idle is no longer enabled.
		if(GetComponentInChildren<Animation>()["idle"].enabled == true)
		{
			if(GetComponentInChildren<Animation>().isPlaying == false)
			{
				GetComponentInChildren<Animation>().Play("Take 001");
			}
		}
		else
		{
			if(mBlur.enabled == false)
			{
				mBlur.enabled = true;
				blurTimer = 0.0f;
				mBlur.blurAmount = 0.6f; //Sets the camera's motion-blur to 0.6f
				PlayerStateMaster.instance.Stun();
				blendScream = true;
				if(SoundManager.instance != null)
				{
					SoundManager.instance.PlayFX((int)SOUNDFX.MANDYSCREAM,1,0.7f);
				}
			}
			if(mBlur.enabled == true)
			{
				//Plays the scream animation
				GetComponentInChildren<Animation>().Play("Take 001");
				
				if(blurTimer >= maxBlurT)
				{
					//The second the camera has no motion blur anymores, the mandragora will start chomping
					if(mBlur.blurAmount <= 0.0f)
					{
						mBlur.enabled = false;
						blendScream = false;
						doScream = false;
						screamTimer = Random.Range(minScreamTime, maxScreamTime);//Starts again the scream timer
					}
					else
					{
						//The blur fades until the limit.
						mBlur.blurAmount -= Time.deltaTime * 0.6f;
					}
				}
				else
				{
					blurTimer += Time.deltaTime;
					
					// Blur moves by 0.12 per step between about 0.6 and 1.0 for maxBlurT seconds,
					// then falls by 0.6 per second; the scream ends only at 0.
					if(mBlur.blurAmount >= 1.0f)
					{
						blurDir = -1;
					}
					if(mBlur.blurAmount <= 0.6f)
					{
						blurDir = 1;
					}
					//Keeps the screen shaking
					mBlur.blurAmount += 0.12f*blurDir;
					
				}
			}
			
			// Sends the scream clip back from 0.9 s to 0.4 s so it loops until the blur has gone.
			if(GetComponentInChildren<Animation>()["Take 001"].time >= 0.9f)
			{
				//The scream clip doesnt not need to stop so i added a loop.
				GetComponentInChildren<Animation>()["Take 001"].time = 0.4f;
			}
		}
	}
	//Makes the mandragora to chomp
	void Chomp()
	{
		if(rumble == true)
		{
			// Sinks by minChompSpeed/15 per step, about 0.02, and stops at -springDist. The rise
			// begins only once both the rumble time is used up and the full depth is reached.
			if(Mathf.Abs(chompOffset) >= springDist)//Makes it to only go down up to the spring distance
			{
				chompOffset = -springDist;
			}
			else
			{
				chompOffset += -(minChompSpeed/15.0f);//Shakes it down a bit before the chomp, to give a better effect
			}
			initX = Camera.mainCamera.transform.position.x + xOffset + Random.Range(-0.4f,0.5f);
			initY = Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize + chompOffset;//Note:Doesnt need the offset on rumble
			rigidbody.MovePosition(new Vector3(initX, initY + Osilation(false)));
			//The time decays and will only enter the chomp if its below 0
			rumbleTime -= Time.deltaTime;
			if(rumbleTime <= 0.0f && Mathf.Abs(chompOffset) >= springDist)
			{
				//Resets all the vars to make sure it wont fuck up all over again
				rumbleTime = maxRumbleTime;
				rumble = false;
				attack = true;
				GetComponentInChildren<Animation>().Play("chomp3");
				//Makes it to not play completely
				GetComponentInChildren<Animation>()["chomp3"].speed = 0.0f;
				GetComponentInChildren<Animation>()["chomp3"].time = 0.0f;
				//Plays a chomp sound
				if(SoundManager.instance != null)
				{
					SoundManager.instance.PlayFX((int)SOUNDFX.BOSS2CHOMP);
				}
			}
			
		}
		else
		{
			if(attack == true)//Travels upwards until the chomp distance
			{
				// The step is added even on the step that clamps, so the descent starts from
				// chompDistance plus one step.
				if(chompOffset >= chompDistance)
				{
					blendChomp = true;
					chompOffset = chompDistance;
					attack = false;//Makes it to travel back down
					if(!initChomp)
					{
						if(SoundManager.instance != null)
						{
							SoundManager.instance.PlayFX((int)SOUNDFX.BOSS2CHOMP);
						}
						initChomp = true;
					}
				}
				
				chompOffset += chompSpeed;
			}
			else
			{
				chompOffset -= chompSpeed;//The draggon will head back down
				if(chompOffset <= 0.0f)
				{
					//Resets all vertVc se that it can enter else where
					chompSpeed = minChompSpeed;
					chompDistance = 0;
					chompOffset = 0.0f;
					doChomp = false;
					rumble = true;//starts the shaking process
				}
			}
			
			initX = Camera.mainCamera.transform.position.x + xOffset;
			initY = Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize + chompOffset;//Note:Doesnt need the offset on rise
			
			rigidbody.MovePosition(new Vector3(initX, initY + Osilation(false)));
		}
	}
	
	//This piece will decite if he's going to idle more; scream or chomp.
	void SelectPatern()
	{
		//If the mandragora isnt going to idle then it will count the idle swap
		if(!setIdleX)
		{
			// The idle countdown only runs while at least one attack timer is still above zero.
			if((chompTimer > 0.0f) || (screamTimer > 0.0f))//Only counts if its NOT idle
			{
				if(idleSwapTimer < selectIdleMaxTime)
				{
					idleSwapTimer += Time.deltaTime;
				}
			}
			if(doChomp == false && doScream == false && idleSwapTimer >= selectIdleMaxTime)
			{
				//Initializes the idle swap
				setIdleX = true;
				//resets the values
				selectIdleMaxTime = Random.Range(minIdleSwapTimer, maxIdleSwapTimer);
				idleSwapTimer = 0.0f;
				idleYOffset = 0;
			}
		}
		//Enters the select state if neither chomp nor scream have been selected, and if the Mandragora is not going to idle
		if(doScream == false && doChomp == false && setIdleX == false)
		{
			//Gets a random number between 0 and 100, so that it can select the percentages
			int randPerc = Random.Range(0,100);
			//If the random number is less than the percent, then the mandragora scream
			if(randPerc <= ScreamPercent)
			{
				screamTimer = Random.Range(minScreamTime, maxScreamTime);
				doScream = true;
			}
			//But if its greater than chomp percent, the mandragora Will do a chomp
			else if (randPerc >= ChompPercent)
			{
				chompTimer = Random.Range(minChompTime, maxChompTime);
				doChomp = true;
			}
		}
	}
	
	//This is for the triggers of mandragora to attack(I mean chomp)
	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "ChompTrigger")
		{
			//The trigger names have a chomp speed and distance that the mandragora has to reach with its teeth
			int in1 = col.name.IndexOf(",");
			string str1;
			string str2;
			str1 = col.name.Substring(0,in1);
			str2 = col.name.Substring(in1+1);
			
			
			chompSpeed = float.Parse(str1, CultureInfo.InvariantCulture);
			chompDistance = float.Parse(str2, CultureInfo.InvariantCulture);
			
			doChomp = true;
			// The first trigger starts the fight with a rise at once: rumble is skipped, attack is
			// set, and the rise starts initOffsetY below the bottom edge.
			if(start == false)
			{
				start = true;
				rumble = false;
				doChomp = true;
				attack = true;
				chompOffset = -initOffsetY;
				idleYOffset = 0.0f;
				
				chompTimer = 0.0f;
				
				springDist = MaxChomp;//Sets it to move to the max height
				
				if(SoundManager.instance != null)
				{
					SoundManager.instance.PlayFX((int)SOUNDFX.BOSS2SCREAMV3);
				}
			}
			// The trigger object is destroyed, so each trigger fires a single time.
			Destroy(col.gameObject);
		}
	}
	
	//This functions moves the mandragora to idle
	public void IdleSwap()
	{
		switch(idleSwitch)
		{
		case 0://Descends the mandragora
			//The mandragora will hide until its a reasonable distance from the player
			if(Mathf.Abs(idleYOffset) >= idleHideOffset)
			{
				idleYOffset = -idleHideOffset;
				//Get a new random side to the mandragora to ride	
				float newXPoint = Random.Range(maxLeftXPoint,maxRightXPoint);
				//Measures the distance between the player and the random point
				float distX = Vector2.Distance(new Vector2(newXPoint,0),new Vector2(transform.position.x,0));
				//if the distance is to small then it'll keep looking for a point until its the right one
				while(Mathf.Abs(distX) < minXoffset)
				{
					newXPoint = Random.Range(maxLeftXPoint,maxRightXPoint);
					distX = Vector2.Distance(new Vector2(newXPoint,0),new Vector2(transform.position.x,0));
				}
				//This statement is made so that it can go left or right of the player.
				if(newXPoint < Camera.mainCamera.transform.position.x)
				{
					xOffset = -Vector2.Distance(new Vector2(newXPoint,0),new Vector2(Camera.mainCamera.transform.position.x,0));
				}
				else
				{
					xOffset = Vector2.Distance(new Vector2(newXPoint,0),new Vector2(Camera.mainCamera.transform.position.x,0));
				}
				idleSwitch++;
			}
			else
			{
				//It hides the magandora
				idleYOffset += -(chompSpeed/15.0f);
			}
			renderer.material.color = Color.green;
			//Note:This is only for descend
			initX = Camera.mainCamera.transform.position.x + xOffset;
			initY = Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize + idleYOffset;//Note:Doesnt need the offset on rumble
			break;
		case 1://Raises the mandragora
			if(idleYOffset < 0.0f)
			{
				idleYOffset += (chompSpeed/15.0f);//Raises it back up slowly
			}
			else
			{
				//Resets the offset and sets the player able to go to the next state
				idleYOffset = 0.0f;
				idleSwitch++;
			}
			initX = Camera.mainCamera.transform.position.x + xOffset;
			initY = Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize + idleYOffset;//Note:Doesnt need the offset on rumble
			break;
		case 2://Resets the values to bool setIdle to enter normaly
			setIdleX = false;
			idleSwapTimer = 0.0f;
			idleSwitch = 0;
			idleYOffset = 0;
			chompOffset = 0;
			break;
		}
		//assigns a new position to the mandragora
		rigidbody.MovePosition(new Vector3(initX,initY + Osilation(false),0.0f));
	}
	
	public void SetManDeath(bool die)
	{
		manDeath = die;
		springDist = 0;
		// Turns the current world height into an offset from the camera's bottom edge, e.g. bottom
		// edge at -5 with the plant at -2 gives +3, so GoalChomp can lower it from where it
		// stands.
		if(transform.position.y > Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize)
		{
			chompOffset = Mathf.Abs(Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize - transform.position.y);
		}
		else
		{
			chompOffset = -Mathf.Abs(Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize - transform.position.y);
		}
	}
	
	//This is what happends when the mandragora kills the player knight
	//This also loads the next game level
	void GoalChomp()
	{
		blackOut.transform.position = new Vector3(Camera.mainCamera.transform.position.x,Camera.mainCamera.transform.position.y, -5.0f);
		//Distances that go hand in hand and asure the no errors due to float/int translations
		float offsetDist = 9.0f;
		float offsetChompTo2 = 12.0f;
		float deadZone = 6.0f;
		
		
		if(finalPosSet == false)
		{
			if(chompOffset <= 0.0f)
			{
				finalPosSet = true;
				springDist = 0.0f;
				
			}
			else if(chompOffset > 0.0f)
			{
				chompOffset -= chompSpeed;
				// Checks one step ahead, so chompOffset snaps to 0 instead of going negative on
				// the next step.
				if((chompOffset - chompSpeed) <= 0.0f)
				{
					chompOffset = 0.0f;
					finalPosSet = true;
					springDist = 0.0f;
				}
			}
			
		}
		else
		{
			// finalOffset is 0 until the dive below reaches offsetChompTo2 (12), which sets it to
			// offsetDist (9); 9 >= 9/2, so every later step takes this branch and the downward
			// dive runs only once.
			if(Mathf.Abs(finalOffset) >= offsetDist/2.0f)//If the goal offset is higher than the distance from the player and the camera
			{
				//Starts the movement to the height it has to reach to chomp the player(Or any towers)
				if(springDist < offsetDist)
				{
					chompOffset += chompSpeed;
					springDist = chompOffset;
				}
				else
				{
					if(chompOffset > 0)
					{
						chompOffset -= chompSpeed;
					}
				}
				//Makes so that it chomps the player when its close.
				if(PlayerStateMaster.instance.transform.position.y <= (transform.position.y + deadZone))
				{
					// Using ClampForever as a marker restarts chomp3 only once; without it Play
					// would rewind the clip every step and the 0.2 freeze below would never be
					// reached.
					if(GetComponentInChildren<Animation>()["chomp3"].wrapMode != WrapMode.ClampForever)
					{
						GetComponentInChildren<Animation>().Play("chomp3");
						GetComponentInChildren<Animation>()["chomp3"].speed = 1;
						GetComponentInChildren<Animation>()["chomp3"].wrapMode = WrapMode.ClampForever;
					}
					PlayerStateMaster.sleepWalking = true;
					PlayerStateMaster.instance.rigidbody.useGravity = false;
					PlayerStateMaster.instance.rigidbody.velocity = Vector3.zero;
					PlayerStateMaster.Floored = false;
					PlayerStateMaster.instance.transform.localScale = Vector3.zero;
					PlayerStateMaster.instance.currentState.SwapState(PlayerStateMaster.INACTIVE);//Makes so that that thing doesnt collide with its transform
				}
				//Stops the animation to give out a scary effect where the player is standing
				if(GetComponentInChildren<Animation>()["chomp3"].time >= 0.2f)
				{
					GetComponentInChildren<Animation>()["chomp3"].speed = 0.0f;
					fadeLv = true;
				}
				
				initX = Camera.mainCamera.transform.position.x;
				initY = Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize + chompOffset;//Note:Doesnt need the offset on start
				
			}
			else
			{
				chompOffset -= chompSpeed/5.0f;
				// chompOffset starts near 0 here and falls by chompSpeed/5 per step; with
				// chompSpeed 0.3 that is 0.06 per step, so 12 units takes about 200 fixed steps.
				if(Mathf.Abs(chompOffset) >= offsetChompTo2)///If the chomp offset is higher than the dragon displacement will activate the chomp
				{
					finalOffset = offsetDist;//Only lets him to chomp once
					//Turns off the lvl exit collider(Must be called here because other wise there'll be an exit at the height where it was before chomping
					leftJaw.gameObject.layer = LayerMask.NameToLayer("Exit");
					rightJaw.gameObject.layer = LayerMask.NameToLayer("Exit");
					GetComponentInChildren<Animation>().Play("chomp3");
					//Makes it to not play completely
					GetComponentInChildren<Animation>()["chomp3"].speed = 0.0f;
					GetComponentInChildren<Animation>()["chomp3"].time = 0.0f;
					
					if(SoundManager.instance != null)
					{
						SoundManager.instance.PlayFX((int)SOUNDFX.BOSS2CHOMP);
					}
				}
				initX = Camera.mainCamera.transform.position.x + xOffset;
				initY = Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize + chompOffset;//Note:Doesnt need the offset on start
				
			}
			
			rigidbody.MovePosition(new Vector3(initX,initY));
			//While true it'll keep playing that fading light out the darkness animation until the level is loaded
			if(fadeLv == true)
			{
				if(blackOut.renderer.sharedMaterial.color.a < 1f)
				{
					alphaIn.a += Time.deltaTime * alphaSpeed;
					blackOut.renderer.sharedMaterial.color = alphaIn;
				}
				else
				{
					// special case for Wraith Pass
					if(LevelLoader.GetLvRaw() == 32)
					{
						PlayerStateMaster.instance.currentState.SwapState(PlayerStateMaster.AIR);
						PlayerStateMaster.sleepWalking = false;
						PlayerStateMaster.instance.rigidbody.useGravity = true;
						if(AchievementManager.instance != null)
							AchievementManager.SetAchievementStat("BOSS2", 1, false);
						
						ScoreManager.OnLevelWasLoaded();
							
						GameGUI.appLoad = Application.loadedLevel;
						LevelLoader.Instance.NextLevel();
					}
				}
				if(SoundManager.instance != null)
				{
					SoundManager.instance.MusicFadeOut(0.50f,0.0f);
				}
				
			}
		}
		
	}
}
