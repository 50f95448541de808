/*
 * Defines the base for each player state: holds the swap request that PlayerStateMaster polls,
 * references to the character and its stat components, and virtual hooks that do nothing unless a
 * subclass overrides them. A state asks to leave through SwapState, and the master later calls
 * Sleep on it and Wake on the next state.
 */
using UnityEngine;

public class BaseState {

	protected bool mustSwap = false;
	protected int swapTo;
	protected int name;
	protected BaseState lastState;
	public Vector3 direction = new Vector3();
	protected SpeedStats ss;
	public UpgradeStats us;
	public GameObject character;

	public Animation characterAnimation;

	public bool MustSwap{
		get{
			return mustSwap;
		}
	}

	public int SwapTo{
		get{
			return swapTo;
		}
	}

	public int Name{
		get{
			return name;
		}
	}

	public BaseState LastState{
		get{ 
			return lastState;
		}
		set{
			lastState = value;
		}
	}
	public virtual void Wake(){

	}

	/// <summary>
	/// Clearing the request here stops RefreshStates from swapping away again the next time this
	/// state is polled; -1 marks no target.
	/// </summary>
	public virtual void Sleep(){
		this.mustSwap = false;
		this.swapTo = -1;
	}

	/// <summary>
	/// Only the first request counts; later calls are ignored until Sleep clears mustSwap.
	/// </summary>
	public virtual void SwapState(int nextState){
		if ( mustSwap == false ){
			mustSwap = true;
			swapTo = nextState;
		}
	}
	public void OnDown(){
		// Velocity.y above -maxAirDiveSpeed means still slower than the dive cap, so a downward
		// force is added, but only while not floored. Example: cap 10, vy -4 adds force; at vy -12
		// the velocity keeps x and y and only z is zeroed.
		if ( character.rigidbody.velocity.y > -ss.maxAirDiveSpeed ){ 
			if ( PlayerStateMaster.Floored == false ){
				this.character.rigidbody.AddForce(new Vector3(0,-ss.airDiveSpeed[0]));
			}
		}else{
			this.character.rigidbody.velocity = new Vector3(this.character.rigidbody.velocity.x,this.character.rigidbody.velocity.y,0); 
		}
	}
	/// <summary>
	/// Must run before OnDown, which reads ss.
	/// </summary>
	public void GetSpeedStats(){
		this.ss = this.character.GetComponent<SpeedStats>();
	}
	public void GetUpgrades(){
		this.us = this.character.GetComponent<UpgradeStats>();
	}
	public virtual void OnBumper(){		
		SwapState(PlayerStateMaster.OFFBLAST);
	}
	public virtual void Move(){
		
	}
	public virtual void DoJump(){
		
	}
	public virtual void Thrust(){

	}
	public virtual void Fall(){

	}
	public virtual void Climb(){
		
	}
	public virtual void Fly(){
		
	}
	public virtual void Yeah(){
		
	}
	public virtual void Ground(){
		
	}
	public virtual void Unavailable(){

	}
	public virtual void Stuned(){

	}
	public virtual void OnCling(){
		
	}
	public virtual void OnCharge(){

	}
	public virtual void OnStick(Vector3 pos, Vector2 dir ){
		
	}
	public virtual void setDistToCover(RaycastHit currentRay){
		
	}
	//MONOBEHAVIOUR FUNCTIONS:
	public virtual void Awake(){

	}
	public virtual void OnDeath(){
	
	}

	public virtual void Start(){

	}
	public virtual void OnEnable(){

	}
	public virtual void OnDisable(){

	}
	
	public virtual void FixedUpdate(){
		
	}
	
	public virtual void Update(){
		
	}

	public virtual void LateUpdate(){
		
	}

	public virtual void OnCollide(){

	}

	public virtual void OnCollideExit(){

	}
}
