/*
 * Drives the player character as a state machine and shares much of its runtime status through
 * static fields read by states and other components. Awake builds the state list in the order of
 * the int constants, starts in WARP and gives every state the character object. Once cameraAllGood
 * is set, each FixedUpdate regrows the capsule, reads keyboard input, applies pending swap
 * requests through RefreshStates and then runs the current state. Collision, trigger and public
 * hook methods forward events to the current state, and LateUpdate requests DEATH when the player
 * leaves the camera view.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStateMaster : MonoBehaviour {
	/// <summary>
	/// Awake fills this so each index equals a state constant, since states[WARP] is read by index;
	/// SwapStates finds states by Name instead.
	/// </summary>
	public List<BaseState> states;

	[HideInInspector]
	public BaseState currentState;

	public float warpSpeed = 0.8f;

	public static float offblastEnergy = 0;

	public static int leftRight = 0;

	public static bool jumpUp = false;

	public static bool Walled = false;
	public static int wallComboCount = 0;
	public static bool wallCombo = false;
	public static bool Floored = false;

	/// <summary>
	/// Raised back to 100 every FixedUpdate while the state is neither BURST nor CLING.
	/// </summary>
	public static float burstDuration = 100;
	public int minBurstToUse;
	public float burstChargeSpeed;
	public static bool chargeBurst = false;
	public static int burstLv = 0;
	public static float burstLvCounter = 0;
	public static bool cancelBurst = false;
	public static bool cancelInAir = false;
	public static bool doCling = false;
	public static Vector2 clingDir;
	public const int INACTIVE = 0;
	public const int WARP = 1;
	public const int IDLE = 2;
	public const int RUN = 3;
	public const int JUMP = 4;
	public const int BURST = 5;
	public const int AIR = 6;
	public const int WALL = 7;
	public const int JETPACK = 8;
	public const int DEATH = 9;
	public const int GOAL = 10;
	public const int OFFBLAST = 11;
	public const int STUN = 12;
	public const int CLING = 13;
	/// <summary>
	/// The combo bonus is value*COMBOTIMES - value, a tenth of the gathered value; 50 gives 55 - 50
	/// = 5 points.
	/// </summary>
	public const float COMBOTIMES = 1.1f;
	public static CapsuleCollider capsule;
	[HideInInspector]
	public Renderer render;
	public Renderer burstRender;

	/// <summary>
	/// Lets the first LateUpdate after the camera is ready skip the off-screen check.
	/// </summary>
	private bool once = false;
	
	public static PlayerStateMaster instance;

	public static bool comboActive = false;
	public static float comboTimer = 0;
	public static int comboHits = 0;
	public static float comboValue = 0;
	public static bool hasDied = false;

	public SpeedStats ss;

	public static float canFloat = 0;
	public float maxFloat =0;

	public static bool canX = false;
	public static bool canY = false;
	
	public static bool JoyOn = false;
	public static bool cameraAllGood = false;
	public static bool sleepWalking = false;
	public static Vector3 rayVec = Vector3.zero;

	public static Vector3 warpExit;//Armazena a posição o exit na fase

	public static GameObject clingCollider;
	
	[HideInInspector]
	public GameObject deathParticles;

	/// <summary>
	/// Per-step amount added to the burst direction while steering.
	/// </summary>
	public const float BOUNCECONTROL = 0.01f;

	public static float comboMaxTime = 1f;

	public Transform modelTransform;

	public static bool outOfBounds = false;		
	private Plane[] frustumPlanes;

	[HideInInspector]
	public int burstCount = 0;
	[HideInInspector]
	public int maxBurstCount = 0;
	/// <summary>
	/// Statics live for the whole run, so instance is replaced by each new player. Each state
	/// receives the character before its own Awake runs.
	/// </summary>
	public void Awake () {
		
		//Instancio a si mesmo a static ao iniciar o jogo
		instance = this;
		//Cria a lista de estados
		states = new List<BaseState>();
		
		//Adiciona os estados.
		states.Add(new Inactive());	
		states.Add(new Warp());
		states.Add(new Idle());
		states.Add(new Run());
		states.Add(new Jump());
		states.Add(new Burst());
		states.Add(new Air());
		states.Add(new Wall());
		states.Add(new Jetpack());
		states.Add(new Death());
		states.Add(new Goal());
		states.Add(new Offblast());
		states.Add(new Stun());
		states.Add(new Cling());

		//Instancia o estado inicial
		currentState = states[WARP];
		currentState.LastState = states[WARP];

		//passo os elementos da state machine para cada estado.
		foreach(BaseState myState in states){
			myState.character = this.gameObject;
			myState.Awake();
		}

		jumpUp = false;
		JoyOn = false;
		//pego os componentes das particulas de inicio pra instanciar depois

		if(ParticleManager.instance != null){
			ParticleManager.instance.GetFX(FXID.ENERGYGATHER,this.transform.position,this.transform.rotation);
			ParticleManager.instance.GetFX(FXID.WALKDIRT,this.transform.position,this.transform.rotation);
			ParticleManager.instance.GetFX(FXID.WALLGRIP,this.transform.position,this.transform.rotation);
			ParticleManager.instance.GetFX(FXID.JUMPTRAIL,this.transform.position,this.transform.rotation);
			deathParticles = ParticleManager.instance.GetFXWithCopy(FXID.DEATHPUFF,this.transform.position,this.transform.rotation);
		}

		// When several children share a name, the last one found is kept.
		foreach(Renderer mesh in GetComponentsInChildren<Renderer>()){
			if(mesh.name == "Bip001"){
				render = mesh;
			}

			if(mesh.name == "escapist@burst_ball"){
				burstRender = mesh;
			}
		}

		foreach(Transform tube in GetComponentsInChildren<Transform>()){
			if(tube.name=="escapist"){
				modelTransform = tube;
			}
		}
		
		// The as cast leaves capsule null if the collider is not a CapsuleCollider.
		capsule = this.rigidbody.collider as CapsuleCollider; 

		//Armazena o exit
		if( GameObject.FindGameObjectWithTag("Exit") ){
			warpExit = GameObject.FindGameObjectWithTag("Exit").transform.position;
		}else{
			// With no object tagged Exit the exit falls back to the origin.
			warpExit = Vector3.zero;
		}

		// Starts as an empty object so clingCollider is set before any cling collision replaces
		// it.
		clingCollider = new GameObject();
		clingDir = Vector2.zero;

		maxBurstCount = 2;
	}

	/// <summary>
	/// Resets the static flags and combo values, which would otherwise keep what a previous player
	/// left in them.
	/// </summary>
	public void Start(){
		cameraAllGood = false;
		rigidbody.sleepVelocity = 0;
		canFloat = this.maxFloat;

		chargeBurst = false;
		cancelInAir = false;

		foreach(BaseState myState in states){
			myState.Start();
		}

		burstRender.enabled = false;

		ss = this.GetComponent<SpeedStats>();

		foreach(Transform tube in GetComponentsInChildren<Transform>()){
			if(tube.name == "escapist"){
				modelTransform = tube;
			}
		}
		
		outOfBounds = false;

		comboValue = 0;
		comboHits = 0;
		comboTimer = 0;
		comboActive = false;
	}
	public void OnEnable(){
		foreach(BaseState myState in states){
			myState.OnEnable();
		}
	}
	public void OnDisable(){
		foreach(BaseState myState in states){
			myState.OnDisable();
		}
	}

	/// <summary>
	/// Input is read before RefreshStates so swaps requested by input hooks take effect in the same
	/// step, before the current state runs.
	/// </summary>
	public void FixedUpdate () {
		if(cameraAllGood){//Nao faz nada enquanto a camera esta entrando em posicao
			if( currentState.Name != BURST && currentState.Name != CLING ){
				if( burstDuration < 100 ){
					burstDuration = 100;
				}
				if(currentState.LastState.Name == JUMP){
					// After a jump the capsule only regrows once falling. Height rises 2 units per
					// second until it reaches 2, so from 1 with a 0.02 step it gains 0.04 a step,
					// about 25 steps.
					if( rigidbody.velocity.y <= 0 && capsule.height < 2 ){//Nao respeita o estado do Wall
						capsule.height += 2*Time.deltaTime;
						BurstRays.SetRaysLenght(false);
						DetectWall.SetRaysLenght(false);
						DetectFloor3.SetRaysLenght(false);
					}
				}else if( capsule.height < 2){
							capsule.height += 2*Time.deltaTime;
							BurstRays.SetRaysLenght(false);
							DetectWall.SetRaysLenght(false);
							DetectFloor3.SetRaysLenght(false);

				}
			}

			//GET INPUT IN THE PLAYER STATE MASTER
			if(!JoyOn && currentState.Name != GOAL && !sleepWalking && currentState.Name != DEATH){ //Se o joyo nao estiver ligado, entao usa o input comum	
				this.HandleInput();
			}
			this.RefreshStates();
			currentState.FixedUpdate();

			rigidbody.constraints |= RigidbodyConstraints.FreezePositionZ;

			// The timer counts down once a combo is active. At zero, a combo of 2 or more hits
			// pays its bonus, a single hit pays nothing, and both cases reset.
			if( comboActive ){
				if( comboTimer <= 0 ){
					if( comboHits > 1 ){
						comboValue = (comboValue*COMBOTIMES) - comboValue;
						ScoreManager.AddScore(Mathf.RoundToInt(comboValue));
						comboValue = 0;
						comboHits = 0;
						comboTimer = comboMaxTime;
						comboActive = false;
					}else{
						comboValue = 0;
						comboHits = 0;
						comboTimer = comboMaxTime;
						comboActive = false;
					}
				}else{
					comboTimer -= Time.deltaTime;
				}
			}
		}
	}

	/// <summary>
	/// Keeps the JoyInput component's enabled flag matching GameGUI.joyPad. Releasing Jump clears
	/// jumpUp, so HandleInput fires DoJump once per press.
	/// </summary>
	public void Update (){
		if( cameraAllGood && !sleepWalking ){
			if( GameGUI.joyPad ){
				if(!GetComponent<JoyInput>().enabled){
					GetComponent<JoyInput>().enabled = GameGUI.joyPad;
				}
			}
			JoyOn = GameGUI.joyPad;
			//GET INPUT IN THE PLAYER STATE MASTER
			if(!JoyOn){
				if(GetComponent<JoyInput>().enabled){
					GetComponent<JoyInput>().enabled = GameGUI.joyPad;
				}
				if( Input.GetButtonUp("Jump") ){
					jumpUp = false;
				}
			}
			currentState.Update();
		}
	}

	public void LateUpdate (){
		if( cameraAllGood ){//Nao faz nada enquanto a camera esta entrando em posicao
			currentState.LateUpdate();
			if( once ){
				// Off-screen only counts when both renderers are invisible and the collider bounds
				// fall outside the main camera frustum; the DEATH request is applied at the next
				// RefreshStates.
				if( render.isVisible == false && burstRender.isVisible == false ){
					frustumPlanes = GeometryUtility.CalculateFrustumPlanes(Camera.mainCamera);
					if( !GeometryUtility.TestPlanesAABB( frustumPlanes, instance.collider.bounds ) ){
						outOfBounds = true;
						currentState.SwapState(DEATH);	
					}			
				}
			}else{
				once = true;
			}
		}

	}
	
	public void HandleInput(){
		if( Input.GetAxisRaw("Horizontal") != 0 ){
			if( Input.GetAxisRaw("Horizontal") > 0 ){
				// Facing is flipped through the model's z scale.
				modelTransform.localScale = new Vector3(1f,1f,1f);
			}else{
				modelTransform.localScale = new Vector3(1f,1f,-1f);
			}
			currentState.Move();
		}
		if( Input.GetAxisRaw("Jump") == 1 && !jumpUp ){
			currentState.DoJump();
			jumpUp = true;
		}

		if( Input.GetAxisRaw("CancelBurst") > 0f && currentState.Name != PlayerStateMaster.BURST && chargeBurst ){
			cancelBurst = true;
			if( currentState.Name == AIR ){
				cancelInAir = true;
			}
		}

		// Holding Fire1 calls OnCling each step and charges outside BURST. Releasing it resets the
		// burst level and float time, then either shrinks the capsule to 1, shortens the rays and
		// calls Thrust, or, when cancelled, only turns gravity back on.
		if( Input.GetAxisRaw("Fire1") > 0 ){
			currentState.OnCling();
			if( currentState.Name != BURST ){
				chargeBurst = true;
			}
		}else if( chargeBurst == true){
			burstLvCounter = 0;
			burstLv = 0;
			canFloat = this.maxFloat;
			chargeBurst = false;
			if(!cancelBurst){
				capsule.height = 1f;
				BurstRays.SetRaysLenght(true);
				DetectWall.SetRaysLenght(true);
				DetectFloor3.SetRaysLenght(true);
				currentState.Thrust();
			}else{
				rigidbody.useGravity = true;
			}
			cancelBurst = false;
		}

		if( currentState.Name == BURST ){
			// A component is nudged by 0.01 only while its size is under 1 or the input opposes
			// it. Example: x at 0.995 with right input becomes 1.005 and then stops, while left
			// input still works.
			if( Input.GetAxisRaw("Horizontal") != 0 && ( Mathf.Abs(currentState.direction.x) < 1f || currentState.direction.x*Input.GetAxisRaw("Horizontal") < 0f ) ){
				currentState.direction.x = currentState.direction.x + ( Input.GetAxisRaw("Horizontal")*BOUNCECONTROL );
			}

			if( Input.GetAxisRaw("Vertical") != 0 && ( Mathf.Abs(currentState.direction.y) < 1f || currentState.direction.y*Input.GetAxisRaw("Vertical") < 0f ) ){
				currentState.direction.y = currentState.direction.y + ( Input.GetAxisRaw("Vertical")*BOUNCECONTROL );
			}
		}
	}
	/// <summary>
	/// Ignored during DEATH, so falling cannot change state after death.
	/// </summary>
	public void OnAir(){
		if( currentState.Name != DEATH ){
			currentState.Fall();
		}
	}
	public void OnFloor(){
		currentState.Ground();
	}

	public void OnWall(){
		currentState.Climb();
	}

	public void Inactive(){
		currentState.Unavailable();
	}
	public void Stun(){
		currentState.Stuned();
	}
	public void OnDeath(){
		currentState.OnDeath();
	}
	public void Stick(Vector3 pos, Vector2 dir ){
		currentState.OnStick(pos, dir);
	}


	/// <summary>
	/// Every state is polled, not only the current one; each flagged state triggers a swap in list
	/// order.
	/// </summary>
	public void RefreshStates(){
		foreach(BaseState myState in states){
			if(myState.MustSwap){
					SwapStates(myState.SwapTo);
			}
		}
	}

	
	/// <summary>
	/// nextState must equal the Name of some state, otherwise newState stays null. The old state
	/// sleeps first, and the new one gets LastState before Wake so it can see where it came from.
	/// </summary>
	private void SwapStates(int nextState){
		BaseState newState = null;
		BaseState lastState = null;

		foreach(BaseState myState in states){
			if (myState.Name == nextState){
				newState = myState;
				break;
			}
		}
		currentState.Sleep();
		lastState = currentState;
		currentState = newState;
		currentState.LastState = lastState;
		currentState.Wake();
	}

	public void OnCollisionEnter(Collision col){

		// Exit swaps at once instead of through the request flag. A hazard plays its tag's sound
		// only if that sound is not already playing, then kills the player unless in GOAL or
		// JETPACK.
		if(col.gameObject.layer == LayerMask.NameToLayer("Exit")){
			SwapStates(GOAL);	
		}else if(col.gameObject.layer == LayerMask.NameToLayer("Hazzard")){
			if(col.collider.gameObject.tag == "Saw" || col.collider.gameObject.tag == "MoveKillerFloor"){
				if( SoundManager.instance != null && SoundManager.instance.IsFxPlaying((int)SOUNDFX.SAW) == false){
					SoundManager.instance.PlayFXOnce((int)SOUNDFX.SAW);
				}
			}else if(col.collider.gameObject.tag == "KillerFloor"){
				if( SoundManager.instance != null && SoundManager.instance.IsFxPlaying((int)SOUNDFX.BURN) == false){
					SoundManager.instance.PlayFXOnce((int)SOUNDFX.BURN);
				}
				
				if(ParticleManager.instance != null && PlayerStateMaster.instance.currentState.Name != DEATH ){
					ParticleManager.instance.CallPoolTypePartSystem(FXID.KILLERFLOOR,col.contacts[0].point);
				}
			}else if(col.collider.gameObject.tag == "Spike"){
				if( SoundManager.instance != null && SoundManager.instance.IsFxPlaying((int)SOUNDFX.SPIKE) == false){
					SoundManager.instance.PlayFXOnce((int)SOUNDFX.SPIKE);
				}
			}else if(col.collider.gameObject.tag == "TheWall"){
				if( SoundManager.instance != null && SoundManager.instance.IsFxPlaying((int)SOUNDFX.THEWALLDRILL) == false){
					SoundManager.instance.PlayFXOnce((int)SOUNDFX.THEWALLDRILL);
				}
			}

			if(currentState.Name != GOAL && currentState.Name != JETPACK){
				OnDeath();
			}
		}

		// Matched by collider name. In CLING the floor is kept as clingCollider before being set
		// to vanish.
		if(col.collider.name == "DestructableFloor"){
			if( currentState.Name == CLING ){
				clingCollider = col.gameObject;
			}
			col.gameObject.GetComponent<Desintegrator>().vanish = true;
		}
		currentState.OnCollide();

	}

	public void OnCollisionExit(){
		currentState.OnCollide();
	}

	/// <summary>
	/// Same hazard handling as collisions, but particles appear at the trigger point closest to the
	/// player. The Offblast layer calls OnBumper, which by default requests OFFBLAST.
	/// </summary>
	public void OnTriggerEnter(Collider col){
		if(col.gameObject.layer == LayerMask.NameToLayer("Exit")){
			SwapStates(GOAL);	
		}
		if(col.gameObject.layer == LayerMask.NameToLayer("Hazzard")){
			if(col.collider.gameObject.tag == "Saw" || col.collider.gameObject.tag == "MoveKillerFloor"){
				if( SoundManager.instance != null && SoundManager.instance.IsFxPlaying((int)SOUNDFX.SAW) == false){
					SoundManager.instance.PlayFXOnce((int)SOUNDFX.SAW);
				}
			
			}else if(col.collider.gameObject.tag == "KillerFloor"){
				if( SoundManager.instance != null && SoundManager.instance.IsFxPlaying((int)SOUNDFX.BURN) == false){
					SoundManager.instance.PlayFXOnce((int)SOUNDFX.BURN);
				}
				
				if(ParticleManager.instance != null && PlayerStateMaster.instance.currentState.Name != DEATH ){
					ParticleManager.instance.CallPoolTypePartSystem(FXID.KILLERFLOOR,col.ClosestPointOnBounds(this.transform.position));
				}
			}else if(col.collider.gameObject.tag == "Spike"){
				if( SoundManager.instance != null && SoundManager.instance.IsFxPlaying((int)SOUNDFX.SPIKE) == false){
					SoundManager.instance.PlayFXOnce((int)SOUNDFX.SPIKE);
				}
			}else if(col.collider.gameObject.tag == "TheWall"){
				if( SoundManager.instance != null && SoundManager.instance.IsFxPlaying((int)SOUNDFX.THEWALLDRILL) == false){
					SoundManager.instance.PlayFXOnce((int)SOUNDFX.THEWALLDRILL);
				}
			}
			
			if(currentState.Name != GOAL && currentState.Name != JETPACK){
				OnDeath();
			}
		}

		if(col.gameObject.layer == LayerMask.NameToLayer("Offblast")){
			currentState.OnBumper();
		}
	}

	/// <summary>
	/// Turns off the collider and the floor, wall and burst sensor components.
	/// </summary>
	public void DissableCollision(){
		this.collider.enabled = false; 	
		this.GetComponent<DetectFloor3>().enabled = false;	
		this.GetComponent<DetectWall>().enabled = false;	
		this.GetComponent<BurstRays>().enabled = false;
	}
	
	/// <summary>
	/// Returns true when the collider bounds are outside the camera view, the reverse of
	/// TestPlanesAABB.
	/// </summary>
	public bool CalculateFrustum(){
		frustumPlanes = GeometryUtility.CalculateFrustumPlanes(Camera.mainCamera);
		if( !GeometryUtility.TestPlanesAABB( frustumPlanes, instance.collider.bounds ) ){
			return true;
		}else{
			return false;
		}
	}

}
