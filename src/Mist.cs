/*
 * Drives a boss that flies a scripted intro, then wanders between seven screen-anchored points
 * while periodically firing pooled bullets at visible "VaporFloor" colliders within mistRange, and
 * finally slides to a death position. FixedUpdate recomputes the screen points every step with
 * SetMatrix, moves the body with Positioning, and only after the intro ends counts blastTimer
 * down. When it runs out, Blast chooses targets and then hands each later step to shootLazer,
 * which advances the bullets until toKill reaches zero and resets the cycle. Trigger volumes
 * carrying MistTrigger change blast timing and counts and switch on the death phases.
 */
using UnityEngine;

public class Mist : MonoBehaviour {
	
	private float initX;
	private float initY;
	/// <summary>
	/// Seconds left before Blast starts running; it is redrawn from minBlastTime..maxBlastTime
	/// after each volley or failed attempt.
	/// </summary>
	private float blastTimer;
	public float minBlastTime;
	public float maxBlastTime;
	public int MinBlast = 1;
	public int MaxBlast = 1;
	public float mistRange = 20.0f;
	/// <summary>
	/// Targets wanted in the next volley; 0 means no count has been drawn yet, so FixedUpdate draws
	/// one.
	/// </summary>
	private int toBlast;
	private bool start;
	/// <summary>
	/// Indices into vapors chosen as targets; slot i also selects plazer[i], lazerDist[i] and
	/// LazerInit[i], so its length must not exceed totalMaxBlast.
	/// </summary>
	private int[] destroyIndex;
	private RaycastHit[] lazers;
	/// <summary>
	/// Visible vapor colliders gathered when a volley starts; an entry is set to null once its
	/// bullet arrives, so later steps skip it.
	/// </summary>
	private System.Collections.Generic.List<Collider> vapors;
	/// <summary>
	/// True while a volley is in flight, which makes Blast call shootLazer instead of choosing new
	/// targets.
	/// </summary>
	private bool doTheLazer;
	public int totalMaxBlast = 3;
	/// <summary>
	/// Distance a bullet advances per FixedUpdate, not scaled by time.
	/// </summary>
	public float lazerSpeed = 0.1f;
	private float[] lazerDist;
	private GameObject[] plazer;
	/// <summary>
	/// Targets not yet reached in the current volley; the volley ends when it drops to zero.
	/// </summary>
	private int toKill;
	/// <summary>
	/// Bullet origin per slot; Vector3.zero marks it as unset, so the first shootLazer step stores
	/// bulletInitOffset's position there.
	/// </summary>
	private Vector3[] LazerInit;
	private bool hasEntered;
	/// <summary>
	/// Divisor for the intro scale: with 3 and a localScale of (3,3,3), the boss starts at (1,1,1)
	/// and is restored at the end of intro stage 1.
	/// </summary>
	public float BossSmallScale = 3.0f;
	
	private Vector3 minIntroScale;
	private Vector3 maxIntroScale;
	private Vector3 initIntroPos;
	private Vector3 secondIntroPos;
	private Vector3 thirdIntroPos;
	private Vector3 finalIntroPos;
	/// <summary>
	/// Intro stage 0 to 3, advanced by Positioning until stage 3 sets hasEntered.
	/// </summary>
	private int introState;
	
	private Vector3[] mainMatrix;
	private float stallTimer;
	public float maxPosStall;
	public float minPosStall;
	private int destination;
	private int lastDestination;
	private Vector3 currentPos;
	/// <summary>
	/// Lerp fraction from 0 to 1, shared by the intro stages and by the wander move and turn.
	/// </summary>
	private float moveTimer;
	private float angleY;
	private float rotateToward;
	/// <summary>
	/// Point below the bottom of the screen that the death sequence passes through.
	/// </summary>
	private Vector3 preparePos;
	
	public GameObject deathPos;
	private bool deathMode;
	public bool dieAlready;
	public float deathLerp;
	/// <summary>
	/// Position where death mode began; Vector3.zero means it has not been recorded yet.
	/// </summary>
	private Vector3 lastPosPattern;
	
	private int reloadSoundCounter;
	private float reloadSoundTimer;
	private float reloadMaxTimer = 0.2f;
	private GameObject leftJet;
	private GameObject rightJet;
	
	private Animation bossAnim;
	
	public Vector3 jetPos;
	public GameObject bossBullet;
	private Transform bulletInitOffset;
	private Transform puffOffset;
	private Transform rightEngine;
	private Transform leftEngine;
	private GameObject cannonPuff;
	
	public GameObject hoodyMesh;
	public GameObject sphereMesh;
	public Transform[] particlePos;
	
	void Start () {
		
		vapors = new System.Collections.Generic.List<Collider>();
		start = true;
		doTheLazer = false;
		// The first volley can only start after this delay, and only once the intro has finished.
		blastTimer = Random.Range(minBlastTime, maxBlastTime);
		gameObject.SetActiveRecursively(true);
		
		// Children are found by exact name; a missing one leaves its field null.
		Transform[] transs = GetComponentsInChildren<Transform>();
		foreach(Transform t in transs){
			if(t.name == "BulletTransform"){
				bulletInitOffset = t;
			}
			if(t.name == "PuffTransform"){
				puffOffset = t;
			}
			if(t.name == "RightEngine"){
				rightEngine = t;
			}
			if(t.name == "LeftEngine"){
				leftEngine = t;
			}
		}
		
		// Bullets are pooled once and toggled active rather than created per shot.
		plazer = new GameObject[totalMaxBlast];
		for(int i = 0; i < totalMaxBlast; i ++){
			plazer[i] = Instantiate(bossBullet) as GameObject;
			plazer[i].SetActiveRecursively(false);
		}
		
		bossAnim = GetComponentInChildren<Animation>();
		
		// Filled and refreshed by SetMatrix at the start of every FixedUpdate.
		mainMatrix = new Vector3[7];
		stallTimer = Random.Range(minPosStall, maxPosStall);
		moveTimer = 0.0f;
		
		if(ParticleManager.instance != null){
			leftJet =  ParticleManager.instance.GetFXWithCopy(FXID.MISTLEFTENGINE, transform.position, transform.rotation);
			rightJet =  ParticleManager.instance.GetFXWithCopy(FXID.MISTRIGHTENGINE, transform.position, transform.rotation);
			leftJet.transform.localEulerAngles = new Vector3(31, -90, 0); 
			rightJet.transform.localEulerAngles = new Vector3(31, 90, 0); 
			leftJet.SetActiveRecursively(false);
			rightJet.SetActiveRecursively(false);
		}
		
		deathMode = false;
		dieAlready = false;
		deathLerp = 0.0f;
		
		lastPosPattern = Vector3.zero;
		
		// The boss starts small and regains full scale at the end of intro stage 1.
		minIntroScale = transform.localScale / BossSmallScale;
		maxIntroScale = transform.localScale;
		initIntroPos = new Vector3(transform.position.x, transform.position.y, 21);
		transform.localScale = minIntroScale;
		
		Vector3 iVector = Vector3.zero;
		
		// A screen point above the top of the screen; SetMatrix recomputes these intro points
		// every step until hasEntered.
		iVector = new Vector3(Screen.width * 0.15f, Screen.height * 1.5f, 0);
		iVector = Camera.mainCamera.ScreenToWorldPoint(iVector);
		secondIntroPos = new Vector3(initIntroPos.x, iVector.y, 21);
		thirdIntroPos = new Vector3(iVector.x, iVector.y, -5);
		
		iVector = new Vector3(Screen.width * 0.15f, Screen.height * 0.2f, -5);
		iVector = Camera.mainCamera.ScreenToWorldPoint(iVector);
		finalIntroPos = iVector;
		
		introState = 0;
		reloadSoundCounter = 0;
		
		if(ParticleManager.instance != null){
			cannonPuff = ParticleManager.instance.GetFXWithCopy(FXID.BOSSCANNONPUFF, transform.position, transform.rotation);
		}
		
	}
	
	void FixedUpdate () {
		// start is set in Start, so after Start this block runs every physics step.
		if(start){
			SetMatrix();
			Positioning();
			if(hasEntered){
				// Once blastTimer is spent, Blast runs every step until a volley completes or
				// finds nothing and resets the timer.
				if(blastTimer <= 0.0f){
					Blast();
				}else{
					Collider[] colliders = Physics.OverlapSphere(transform.position, mistRange);
					// Unity's integer Random.Range excludes its upper bound, so MinBlast 1 and
					// MaxBlast 3 gives 1 or 2.
					if(toBlast == 0){
						bool hasvapor = false;
						toBlast = Random.Range(MinBlast, MaxBlast);
						for(int i = 0; i < colliders.Length; i++){
							if(colliders[i].tag == "VaporFloor"){
								if(colliders[i].transform.GetChild(0).renderer.isVisible){
									hasvapor = true;
									break;
								}
							}
						}
						
						// Reload clicks are queued only when a visible vapor exists, one per
						// planned shot; toBlast 2 gives two clicks spaced reloadMaxTimer (0.2 s)
						// apart.
						if(hasvapor){
							reloadSoundCounter = toBlast;
							reloadSoundTimer = 0.0f;
						}
					}
					
					if(SoundManager.instance != null){
						if(reloadSoundCounter > 0){
							if(reloadSoundTimer <= 0.0f){
								SoundManager.instance.PlayFX((int)SOUNDFX.LOADWEAPON, 0.6f);
								reloadSoundCounter --;
								reloadSoundTimer = reloadMaxTimer;
							}else{
								reloadSoundTimer -= Time.deltaTime;
							}
						}
					}
					
					// The countdown pauses while Blast is active because this else branch is
					// skipped.
					blastTimer -= Time.deltaTime;
				}
			}
		}
	}
	
	void Blast(){
		// The first call of a volley chooses targets; later calls only advance bullets.
		if(!doTheLazer){
			Collider[] colliders = Physics.OverlapSphere(transform.position, mistRange);
			for(int i = 0; i < colliders.Length; i++){
				if(colliders[i].tag == "VaporFloor"){
					if(colliders[i].transform.GetChild(0).renderer.isVisible){
						vapors.Add(colliders[i]);
					}
				}
			}
			
			if(vapors.Count > 0){
			// With fewer visible vapors than wanted, every vapor is targeted: toBlast 3 with 2
			// vapors gives destroyIndex {0, 1}.
			if(toBlast > vapors.Count){
				destroyIndex = new int[vapors.Count];
				for(int i = 0; i < vapors.Count; i++){
					destroyIndex[i] = -1;
				}
				for(int i = 0; i < vapors.Count; i++){
					destroyIndex[i] = i;
				}
			}else{
				// Each slot gets a random index into vapors; when a draw repeats a stored index,
				// it is redrawn and i is set back to 0.
				destroyIndex = new int[toBlast];
				for(int i = 0; i < toBlast; i++){
					destroyIndex[i] = -1;
				}
				for(int i = 0; i < toBlast; i++){
					int randomPick = Random.Range(0, vapors.Count);
					for(int j = 0; j < destroyIndex.Length; j++){
						if(randomPick == destroyIndex[j]){
							i = 0;
							randomPick = Random.Range(0, vapors.Count);
						}
					}
					destroyIndex[i] = randomPick;
				}
			}
			
			if(destroyIndex[0] != -1){
				lazerDist = new float[destroyIndex.Length];
				toKill = destroyIndex.Length;
				
				doTheLazer = true;
				// A fresh array is all Vector3.zero, which tells shootLazer to record each origin
				// on its first step.
				LazerInit = new Vector3[destroyIndex.Length];
				for(int i = 0; i < destroyIndex.Length; i++){
					// Only inactive bullets are moved to the boss before being shown.
					if(!plazer[i].active){
						plazer[i].transform.position = transform.position;
						plazer[i].SetActiveRecursively(true);
					}
				}
				if(SoundManager.instance != null){
					SoundManager.instance.PlayFX((int)SOUNDFX.BOSSBULLET);
				}
				if(ParticleManager.instance != null){
					cannonPuff.transform.position = puffOffset.position;
					cannonPuff.GetComponent<ParticleSystem>().Clear();
					cannonPuff.GetComponent<ParticleSystem>().enableEmission = true;
					cannonPuff.GetComponent<ParticleSystem>().Play();
				}
			}
			}else{
				vapors = new System.Collections.Generic.List<Collider>();
				destroyIndex = null;
				toBlast = 0;
				blastTimer = Random.Range(minBlastTime, maxBlastTime);
				doTheLazer = false;
				reloadSoundCounter = 0;
			}
		}else{
			shootLazer(destroyIndex);
		}
	}
	
	void shootLazer(int[] index){
		float dist = 0.0f;
		Vector3 lazerDir = Vector3.zero;
		if(index.Length > 0){
			lazers = new RaycastHit[index.Length];
		}
		for(int i = 0; i < lazers.Length; i++){
			// Null entries are targets already hit in this volley.
			if(vapors[index[i]] != null){
				if(LazerInit[i] == Vector3.zero){
					lazerDir = vapors[index[i]].gameObject.transform.position - bulletInitOffset.position;
					LazerInit[i] = bulletInitOffset.position;
				}else{
					lazerDir = vapors[index[i]].gameObject.transform.position - LazerInit[i];
				}
				lazerDir = lazerDir.normalized;
				
				// The distance is measured to the target's current position, so a moving target is
				// still reached.
				dist = Vector3.Distance(LazerInit[i], vapors[index[i]].gameObject.transform.position);
				
				// Arrival test: with lazerSpeed 0.1 and a target 2 units from its origin, the
				// bullet lands after about 20 steps.
				if(lazerDist[i] >= dist){
					if(ParticleManager.instance != null){
						ParticleManager.instance.CallPoolTypePartSystem(FXID.SPARK3, vapors[index[i]].gameObject.transform.position);
					}
					// Clamping to the exact distance keeps the bullet from being drawn past the
					// target.
					lazerDist[i] = dist;
					plazer[i].SetActiveRecursively(false);
					vapors[index[i]].gameObject.GetComponent<VaporCollider>().vanish = true;
					vapors[index[i]] = null;
					toKill--;
				}else{
					lazerDist[i] += lazerSpeed;
				}
				
				// Places the bullet along the line from its origin toward the target.
				plazer[i].transform.position = LazerInit[i] + (lazerDir * lazerDist[i]);
			}
		}
		
		// Resetting toBlast to 0 lets FixedUpdate draw a new count and queue reload clicks for the
		// next volley.
		if(toKill <= 0){
			vapors = new System.Collections.Generic.List<Collider>();
			destroyIndex = null;
			LazerInit = null;
			toBlast = 0;
			blastTimer = Random.Range(minBlastTime, maxBlastTime);
			doTheLazer = false;
		}
	}
	
	void Positioning(){
		
		if(!deathMode){
		
			// The intro runs in order: stage 0 drops in over 2 seconds (half-speed timer), stages
			// 1 and 2 take 1 second each, and stage 3 finishes it.
			if(!hasEntered){
				switch(introState){
				case 0:
					if(moveTimer < 1){
						moveTimer += Time.deltaTime * 0.5f;
						rigidbody.MovePosition(Vector3.Lerp(initIntroPos, secondIntroPos, moveTimer));
					}else{
						moveTimer = 0;
						introState ++;
					}
					break;
				case 1:
					Vector3 pos;
					if(moveTimer < 1){
						moveTimer += Time.deltaTime;
						pos = Vector3.Lerp(secondIntroPos, thirdIntroPos, moveTimer);
						// Intro stages 1 and 2 pin the body at z -10 whatever the interpolated
						// depth.
						pos = new Vector3(pos.x, pos.y, -10);
						rigidbody.MovePosition(pos);
					}else{
						// Full scale and the engine jets appear only once stage 1 has finished.
						transform.localScale = maxIntroScale;
						moveTimer = 0;
						if(ParticleManager.instance != null){
							leftJet.SetActiveRecursively(true);
							rightJet.SetActiveRecursively(true);
						}
						introState ++;
					}
					break;
				case 2:
					if(moveTimer < 1){
						moveTimer += Time.deltaTime;
						pos = Vector3.Lerp(thirdIntroPos, finalIntroPos, moveTimer);
						pos = new Vector3(pos.x, pos.y, -10);
						rigidbody.MovePosition(pos);
					}else{
						moveTimer = 0;
						introState ++;
					}
					break;
				case 3:
					hasEntered = true;
					break;
				}
			}else{
				
				// After a stall, the boss moves from lastDestination to destination over one
				// second while turning; while stalled, moveTimer stays 0 and it holds at
				// lastDestination.
				if(stallTimer <= 0){
					if(moveTimer < 1.0f){
						moveTimer += Time.deltaTime;
						float rotY = Mathf.Lerp(angleY, rotateToward, moveTimer);
						transform.localEulerAngles = new Vector3(0, rotY, 0);
					}else{
					
						stallTimer = Random.Range(minPosStall, maxPosStall);
						lastDestination = destination;
						// Picks from all seven points and may pick the current one, in which case
						// the boss stays put.
						destination = Random.Range(0, mainMatrix.Length);
						moveTimer = 0.0f;
						rigidbody.velocity = Vector3.zero;
						int destSide = GetMatrixSide(destination);
						
						// Points on the left column tilt one way, the right column the other, and
						// point 1 faces forward; a value of -1000 matches no case and leaves
						// rotateToward unchanged.
						switch(destSide){
						case -1:
							rotateToward = Random.Range(-5, -15);
							break;
						case 0:
							rotateToward = 0;
							break;
						case 1:
							rotateToward = Random.Range(5, 15);
							break;
						}
					}
				}else{
					stallTimer -= Time.deltaTime;
					// Euler angles read back as 0..360; 350 becomes -10 so the lerp toward a small
					// tilt turns the short way.
					angleY = transform.localEulerAngles.y;
					if(angleY > 180){
						angleY = angleY - 360;
						transform.localEulerAngles = new Vector3(0, angleY, 0);
					}
				}
	
				// Runs in every wander step, so during a stall the body is held at
				// mainMatrix[lastDestination].
				rigidbody.MovePosition(Vector3.Lerp(mainMatrix[lastDestination], mainMatrix[destination], moveTimer));
			}
		}else{ //start death stuff:
			
			// Records the position once, on the first death-mode step.
			if(lastPosPattern == Vector3.zero){
				lastPosPattern = transform.position;
			}
			
			// The final phase moves from preparePos to deathPos over one second, then plays the
			// "death" clip.
			if(dieAlready){
				if(deathLerp < 1){
					deathLerp += Time.deltaTime;
					rigidbody.MovePosition(Vector3.Lerp(preparePos, deathPos.transform.position, deathLerp));
				}else{
					bossAnim.Play("death");
					// Deactivating hoodyMesh inside this block means the explosion and diamond
					// spawn happen once even though this branch runs every step.
					if(hoodyMesh != null){
						if(hoodyMesh.active){
							if(ParticleManager.instance != null){
								ParticleManager.instance.GetFX(FXID.FINAL_BOSS_BOOM, transform.position);
								leftJet.SetActiveRecursively(false);
								rightJet.SetActiveRecursively(false);
							}
							hoodyMesh.SetActiveRecursively(false);
							// The diamond is loaded from Resources, placed at z 0 and launched
							// upward at speed 20.
							GameObject diamond = Instantiate(Resources.Load("Diamond/FakeDiamond")) as GameObject;
							diamond.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
							diamond.GetComponent<DiamondUpdate>().dir = new Vector3(0, 1, 0);
							diamond.GetComponent<DiamondUpdate>().speed = 20;
						}
						if(sphereMesh.active){
							sphereMesh.SetActiveRecursively(false);
						}
					}
					// The boss music is stopped only once the death clip has finished, and only if it
					// is still playing.
					if(bossAnim["death"].time >= bossAnim["death"].length){
						if(SoundManager.instance != null && SoundManager.instance.IsMusicPlaying((int)SOUNDFX.BOSSMUSIC)){
							SoundManager.instance.StopMusic();
							SoundManager.instance.PlayFX((int)SOUNDFX.SCRATCH);
						}
					}
				}
			}else{
				// Before the final phase, the boss slides from lastPosPattern to preparePos over
				// one second and then holds there.
				if(deathLerp < 1){
					deathLerp += Time.deltaTime;
				}
				rigidbody.MovePosition(Vector3.Lerp(lastPosPattern, preparePos, deathLerp));
			}
		}
		
		// The jets are moved onto the engine transforms each step so they follow the body.
		if(ParticleManager.instance != null){
			leftJet.transform.position = leftEngine.position;
			rightJet.transform.position = rightEngine.position;
		}
	}
	
	/// <summary>
	/// Recomputed every step so the points track the current screen size; columns sit at 15%, 50%
	/// and 85% of the width, with 0, 3 and 5 on the left, 2, 4 and 6 on the right and 1 at the
	/// bottom centre.
	/// </summary>
	void SetMatrix(){
		
		// Screen-space z is the distance from the camera used by ScreenToWorldPoint.
		int zNumber = 5;
		
		Vector3 screenMatrix = new Vector3(Screen.width * 0.15f, Screen.height * 0.2f, zNumber);
		mainMatrix[0] = Camera.mainCamera.ScreenToWorldPoint(screenMatrix);
		screenMatrix = new Vector3(Screen.width * 0.5f, Screen.height * 0.1f, zNumber);
		mainMatrix[1] = Camera.mainCamera.ScreenToWorldPoint(screenMatrix);
		screenMatrix = new Vector3(Screen.width * 0.85f, Screen.height * 0.2f, zNumber);
		mainMatrix[2] = Camera.mainCamera.ScreenToWorldPoint(screenMatrix);
		screenMatrix = new Vector3(Screen.width * 0.15f, Screen.height * 0.5f, zNumber);
		mainMatrix[3] = Camera.mainCamera.ScreenToWorldPoint(screenMatrix);
		screenMatrix = new Vector3(Screen.width * 0.85f, Screen.height * 0.5f, zNumber);
		mainMatrix[4] = Camera.mainCamera.ScreenToWorldPoint(screenMatrix);
		screenMatrix = new Vector3(Screen.width * 0.15f, Screen.height * 0.85f, zNumber);
		mainMatrix[5] = Camera.mainCamera.ScreenToWorldPoint(screenMatrix);
		screenMatrix = new Vector3(Screen.width * 0.85f, Screen.height * 0.85f, zNumber);
		mainMatrix[6] = Camera.mainCamera.ScreenToWorldPoint(screenMatrix);
	
		// preparePos stops updating once dieAlready is set, so the final lerp starts from a fixed
		// point.
		if(!dieAlready){
			screenMatrix = new Vector3(Screen.width / 2, -(Screen.height * 1.2f), zNumber);
			preparePos = Camera.mainCamera.ScreenToWorldPoint(screenMatrix);
		}
		
		if(!hasEntered){
		
			Vector3 iVector = Vector3.zero;
		
			iVector = new Vector3(Screen.width * 0.15f, Screen.height * 1.5f, 21);
			iVector = Camera.mainCamera.ScreenToWorldPoint(iVector);
			secondIntroPos = new Vector3(initIntroPos.x, iVector.y, 21);
			thirdIntroPos = new Vector3(iVector.x, iVector.y, -5);
		
			iVector = new Vector3(Screen.width * 0.15f, Screen.height * 0.2f, -5);
			iVector = Camera.mainCamera.ScreenToWorldPoint(iVector);
			finalIntroPos = iVector;
		}
	}
	
	/// <summary>
	/// Maps a mainMatrix index to its column: -1 left, 0 centre, 1 right; any index outside 0..6
	/// yields -1000.
	/// </summary>
	int GetMatrixSide(int destination){
		if(destination == 0 || destination == 3 || destination == 5){
			return -1;
		}else if(destination == 1 || destination == 3){
			return 0;
		}else if(destination == 2 || destination == 4 || destination == 6){
			return 1;
		}else{
			return -1000;
		}
	}
	
	/// <summary>
	/// Draws the same screen layout at depth 19 rather than SetMatrix's 5, plus the preparePos
	/// point and an 8-unit wire sphere at deathPos.
	/// </summary>
	void OnDrawGizmos() {
		
		int zNumber = 19;
		
		Vector3 screenMatrix = new Vector3(Screen.width * 0.15f, Screen.height * 0.2f, zNumber);
		screenMatrix = Camera.mainCamera.ScreenToWorldPoint(screenMatrix);
		Gizmos.DrawSphere(screenMatrix, 0.5f);
		screenMatrix = new Vector3(Screen.width * 0.5f, Screen.height * 0.1f, zNumber);
		screenMatrix = Camera.mainCamera.ScreenToWorldPoint(screenMatrix);
		Gizmos.DrawSphere(screenMatrix, 0.5f);
		screenMatrix = new Vector3(Screen.width * 0.85f, Screen.height * 0.2f, zNumber);
		screenMatrix = Camera.mainCamera.ScreenToWorldPoint(screenMatrix);
		Gizmos.DrawSphere(screenMatrix, 0.5f);
		screenMatrix = new Vector3(Screen.width * 0.15f, Screen.height * 0.5f, zNumber);
		screenMatrix = Camera.mainCamera.ScreenToWorldPoint(screenMatrix);
		Gizmos.DrawSphere(screenMatrix, 0.5f);
		screenMatrix = new Vector3(Screen.width * 0.85f, Screen.height * 0.5f, zNumber);
		screenMatrix = Camera.mainCamera.ScreenToWorldPoint(screenMatrix);
		Gizmos.DrawSphere(screenMatrix, 0.5f);
		screenMatrix = new Vector3(Screen.width * 0.15f, Screen.height * 0.85f, zNumber);
		screenMatrix = Camera.mainCamera.ScreenToWorldPoint(screenMatrix);
		Gizmos.DrawSphere(screenMatrix, 0.5f);
		screenMatrix = new Vector3(Screen.width * 0.85f, Screen.height * 0.85f, zNumber);
		screenMatrix = Camera.mainCamera.ScreenToWorldPoint(screenMatrix);
		Gizmos.DrawSphere(screenMatrix, 0.5f);
		
		screenMatrix = new Vector3(Screen.width / 2, -(Screen.height * 1.2f), zNumber);
		screenMatrix = Camera.mainCamera.ScreenToWorldPoint(screenMatrix);
		Gizmos.DrawSphere(screenMatrix, 0.5f);
		
		Gizmos.DrawWireSphere(deathPos.transform.position, 8.0f);
		
	}
	
	/// <summary>
	/// Every MistTrigger overwrites all blast settings and both death flags, including setting them
	/// back to false.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if(col.tag == "MistTrigger"){
			minBlastTime = col.gameObject.GetComponent<MistTrigger>().minTimer;
			maxBlastTime = col.gameObject.GetComponent<MistTrigger>().maxTimer;
			MinBlast = col.gameObject.GetComponent<MistTrigger>().minBlast;
			MaxBlast = col.gameObject.GetComponent<MistTrigger>().maxBlast;
			// Resetting deathLerp makes whichever death phase starts next interpolate from its
			// beginning.
			if(col.gameObject.GetComponent<MistTrigger>().dieNow || col.gameObject.GetComponent<MistTrigger>().beginDeath){
				deathLerp = 0;
			}
			deathMode = col.gameObject.GetComponent<MistTrigger>().beginDeath;
			dieAlready = col.gameObject.GetComponent<MistTrigger>().dieNow;
			// Disabling the collider keeps each trigger from applying twice.
			col.enabled = false;
		}
	}
	
}
