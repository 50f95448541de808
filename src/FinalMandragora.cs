/*
 * Plays a one-time final chomp after StartFinalChomp is called. It waits delay seconds, then lerps
 * from the start position to start plus chompOffset. lerpTime grows by lerpSpeed per second, so a
 * speed of 5 takes 0.2 s. At the end it plays the chomp sound once and runs chomp3 until the clip
 * reaches 0.2 s. It then freezes the animation and moves the object and all its children to the
 * Default layer.
 */
using UnityEngine;

public class FinalMandragora : MonoBehaviour {

	private float lerpTime;
	public float lerpSpeed = 5;
	private Vector3 initPos;
	public Vector3 chompOffset;
	private Vector3 finalPos;
	private bool startFinalChomp;
	public float delay = 1;
	private Animation bossAnim;
	private bool chompSound;

	// Use this for initialization
	void Start () {
		lerpTime = 0;
		startFinalChomp = false;
		initPos = transform.position;
		finalPos = initPos + chompOffset;
		bossAnim = GetComponentInChildren<Animation> ();
		// ClampForever holds the clip on its last frame rather than looping.
		bossAnim ["chomp3"].wrapMode = WrapMode.ClampForever;
		chompSound = true;
	}

	void FixedUpdate () {
		if (startFinalChomp) {
			if(delay <= 0){
				lerpTime += Time.deltaTime * lerpSpeed;
				transform.position = Vector3.Lerp(initPos,finalPos,lerpTime);
				// Lerp clamps its factor to 1, so once lerpTime passes 1 the position equals
				// finalPos and this branch runs every step.
				if(transform.position == finalPos){
					if(chompSound){
						if(SoundManager.instance != null)
							SoundManager.instance.PlayFX((int)SOUNDFX.BOSS2CHOMP);
						chompSound = false;
					}
					
					if(bossAnim["chomp3"].time >= 0.2f){
						bossAnim["chomp3"].speed = 0;
						gameObject.layer = LayerMask.NameToLayer("Default");
						Transform[] childrens = gameObject.GetComponentsInChildren<Transform>();
						for(int i = 0; i < childrens.Length; i++)
							childrens[i].gameObject.layer = LayerMask.NameToLayer("Default");
					}
					else{
						bossAnim.Play("chomp3");		
					}
				}
			}
			else{
				// The public delay itself is consumed, so a second call to StartFinalChomp starts
				// with no wait.
				delay -= Time.deltaTime;
			}
		
		}
	}

	public void StartFinalChomp(){
		startFinalChomp = true;
	}

	void OnDrawGizmos(){
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere (transform.position + chompOffset, 3.0f);
	}
}
