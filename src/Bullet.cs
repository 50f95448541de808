/*
 * Moves a projectile every physics step, either straight along its forward axis or, for seekers,
 * by pushing it forward while turning it toward the player in the XY plane. For seekers it also
 * flips and tilts a child mesh to match. Awake finds that child mesh by name and records its
 * scale. Start takes a seeker trail effect from the particle pool, and FixedUpdate keeps the trail
 * on the bullet. Touching the player, level or hazard colliders spawns a spark, stops the trail,
 * may play a sound, and destroys the bullet.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	
	public BulletType	type;
	private Transform childT;
	public float speed;
	public ForceMode mode;
	public float timer;
	
	//logica del seeker
	private Vector3 dir;
	private Vector3 realScale;
	
	private PSpark2 spark;
	
	private ParticleSystem seekerTrail;
	private PSeeker pSeeker;
		
	// Use this for initialization
	void Awake () {
		
		Transform[] trans = GetComponentsInChildren<Transform>(); 
		
		foreach (Transform t in trans)
		{
			// If several children match either name, the last one in the returned order is kept.
			if (t.name =="Piso_template" || t.name == "Tiled_Mesh")
			{ 
				
				childT = t.transform; 
			}
		}
		
		dir = new Vector3(0,0,0);
		// The unflipped scale is kept so every flip below is built from the original values rather
		// than compounding each step.
		realScale =childT.transform.localScale;
	}
	
	void Start(){
		
	
		if (type==BulletType.Seeker && ParticleManager.instance != null) {
			
			GameObject trail = ParticleManager.instance.CallPoolTypeFXWithCopy(FXID.PSEEKER,transform.position);
			seekerTrail = trail.GetComponent <ParticleSystem>();
			pSeeker = trail.GetComponent <PSeeker> ();
		}
	}
	
	//mover la bala y escalarla
	void FixedUpdate () {
		
		if (type == BulletType.Standart) {
			// No deltaTime factor is used, so speed is units per physics step; for example, speed
			// 0.5 moves the bullet 0.5 units every FixedUpdate.
			rigidbody.MovePosition(transform.position + transform.forward * speed);
		}
		else if (type == BulletType.Seeker) {
			
			
			if (seekerTrail!=null)
			seekerTrail.gameObject.transform.position = transform.position;
			
			Vector3 rot = transform.eulerAngles;
			// The trail uses the bullet's angles with x lowered by 90; for example, (0,90,0)
			// becomes (-90,90,0).
			rot.x-=90;
			if (seekerTrail!=null)
			seekerTrail.gameObject.transform.eulerAngles = rot;
			
			dir = PlayerStateMaster.instance.transform.position - transform.position ;
			// Zeroing z keeps the look direction, and so the turning, in the XY plane.
			dir.z=0f;
			rigidbody.AddForce(transform.forward * speed ,mode );
			// Quaternion.Lerp clamps t to the 0 to 1 range, so a t of 3 applies the full look
			// rotation each step.
			rigidbody.MoveRotation(Quaternion.Lerp (rigidbody.rotation,Quaternion.LookRotation(dir),3));
			
			// Both of the first two branches cover the player being to the right, above or below,
			// and apply the same flip. The tilt is atan2(|vy|,|vx|), so a velocity of (3,3) gives
			// 45 degrees.
			if(PlayerStateMaster.instance.transform.position.y < transform.position.y &&
			   PlayerStateMaster.instance.transform.position.x > transform.position.x ){
				childT.transform.localScale = new Vector3(-realScale.x,-realScale.y,realScale.z);
				childT.localEulerAngles = new Vector3(Mathf.Atan2(Mathf.Abs(rigidbody.velocity.y),Mathf.Abs(rigidbody.velocity.x)) * Mathf.Rad2Deg,90,-90);
			}else if(PlayerStateMaster.instance.transform.position.y > transform.position.y &&
			         PlayerStateMaster.instance.transform.position.x > transform.position.x ){
				childT.transform.localScale = new Vector3(-realScale.x,-realScale.y,realScale.z);
				childT.localEulerAngles = new Vector3(Mathf.Atan2(Mathf.Abs(rigidbody.velocity.y),Mathf.Abs(rigidbody.velocity.x)) * Mathf.Rad2Deg,90,-90);
			}else{
				childT.transform.localScale = new Vector3(realScale.x,realScale.y,realScale.z);
				childT.localEulerAngles = new Vector3(Mathf.Atan2(Mathf.Abs(rigidbody.velocity.y),Mathf.Abs(rigidbody.velocity.x)) * Mathf.Rad2Deg,-90f,-90);
			}
		}
	}
	
	void OnTriggerEnter ( Collider col ) {
		
		// Only colliders tagged Player, Level or Hazzard, or named colBox, end the bullet; other
		// triggers are ignored.
		if(col.tag== "Player" ||col.name =="colBox" || col.tag =="Level" || col.tag =="Hazzard" )
		{
			if (ParticleManager.instance != null )
			ParticleManager.instance.CallPoolTypePartSystem(FXID.SPARK3,transform.position);
			
			
			if (type==BulletType.Seeker && pSeeker != null) {
				pSeeker.TurnOffSeeker();
			}
			
			
			// The sound plays only when the first child renderer is visible to some camera, so
			// off-screen hits stay silent.
			if(SoundManager.instance != null && GetComponentInChildren<Renderer>().isVisible) {
				SoundManager.instance.PlayFX((int)SOUNDFX.EXPLOSION1,0.5f);
			}
			
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// This covers destruction from any path, so after a hit TurnOffSeeker runs here as well as in
	/// OnTriggerEnter.
	/// </summary>
	void OnDestroy(){
		if (type==BulletType.Seeker && pSeeker != null)
			pSeeker.TurnOffSeeker();
	}
	
}
