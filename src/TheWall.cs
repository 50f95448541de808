/*
 * Drives a boss wall that first builds camera shake and a rumble sound, then, after initTimer runs
 * out, slides along x toward endPoint while the player is not dying. Within xMetersBeforeEnd of
 * endPoint.x it starts a death sequence: it eases toward endPoint, jitters by a growing random
 * amount and flickers its material between its original color and redColor. When the jitter
 * reaches maxRumble it swaps the idle object for the death object, plays an explosion, spawns a
 * diamond once and moves its collision onto a new box-collider object. Awake and Start fill the
 * shared fields that FixedUpdate reads and advances each physics step.
 */
using UnityEngine;

public class TheWall : MonoBehaviour {

 
    private Vector3 initPos;
    public float speed;
 
    public Vector3 endPoint;
 
    public float initTimer;
 
    private bool rumble;
    public bool shootDiamond;
 
	private Animation runAnim;

    public bool deathRumble;
 
	public float spikeRotSpeed = 5.0f;
	private float rumbleAmount;
 
    public float maxRumble = 0.5f;
    public float minRumble = 0.1f;
    public float rumbleScale= 0.1f;
 
    private float rumbleTimer;
	private float posTimer;
	
	private float lvRumbleLerp = 0.0f;
	public float maxLvRumbleLerp;
	public float lvRumbleSpeed;
	
    public bool deathAnim;
    private Vector3 steadyVec;
 
    public float xMetersBeforeEnd = 2.0f;
    public float deathPosSpeed = 0.02f;
 
	private Material bossMat;
	private Color mainCol;
    public Color redColor;
	private float flickerTimer;
    public float maxFlicker = 1.0f;
	private float flickerLerp;
    public float flickerScale = 2.0f;
    private bool flicker;
	
    public GameObject deathObj;
    public GameObject idleObj;
    GameObject colliderToSwap;
    Vector3 BoxCenter;
    Vector3 BoxSize;
 
   
    void Awake()
    {
        rumble = false;
        initPos = transform.position;
        shootDiamond = false;
        deathRumble = false;
        // Movement only steers by endPoint.x; y is aligned with the starting height.
        endPoint.y = transform.position.y;
        rumbleAmount = minRumble;
        deathAnim = false;
        steadyVec = Vector3.zero;
        posTimer = 0;
        rumbleTimer = 0;
       
        Renderer[] childRenderers = GetComponentsInChildren<Renderer>();
        foreach(Renderer renderer in childRenderers)
        {
            // Matches on the shared material's name but keeps the renderer's own material
            // instance, so color changes touch only that renderer; if several match, the last one
            // wins.
            if(renderer.sharedMaterial.name== "boss1_map")
                bossMat = renderer.material;
        }
        // Center and size given to the box collider that replaces the wall's own collider when the
        // death sequence ends.
        BoxCenter = new Vector3(0, 0, 0);
        BoxSize = new Vector3(2, 25, 3);
    }
    // Use this for initialization
    void Start () {
		
		runAnim = GetComponentInChildren<Animation>();
		runAnim.Play("idle");
		runAnim["idle"].speed = spikeRotSpeed;
		// Saved so the flicker can return to it and the final step can restore it.
		mainCol = bossMat.color;
		flickerTimer = 0.0f;
        flickerLerp = 0.0f;
        flicker = false;
    }
   
	void FixedUpdate () {
       
        if(!rumble)
        {
            // The camera shake strength ramps with lvRumbleLerp each step; once it reaches
            // maxLvRumbleLerp the shake and RUMBLE2 stop and rumble stays true, so this ramp runs
            // only once. With lvRumbleSpeed 0.5 and maxLvRumbleLerp 1 it lasts about two seconds.
            Camera.mainCamera.GetComponent<CameraControl>().setRumble(1, lvRumbleLerp);
            if(lvRumbleLerp >= maxLvRumbleLerp)
            {
                rumble = true;
                Camera.mainCamera.GetComponent<CameraControl>().setRumble(0, 0);
				if(SoundManager.instance != null && SoundManager.instance.IsFxPlaying((int)SOUNDFX.RUMBLE2))
				{
					SoundManager.instance.StopFX((int)SOUNDFX.RUMBLE2);
				}
            }
            else
            {
				lvRumbleLerp += Time.deltaTime*lvRumbleSpeed;
				if(SoundManager.instance != null && !SoundManager.instance.IsFxPlaying((int)SOUNDFX.RUMBLE2))
				{
					SoundManager.instance.PlayFX((int)SOUNDFX.RUMBLE2);
				}
            }
           
        }
       
        // The ramp above runs regardless of this delay, which counts down below.
        if(initTimer <= 0)
        {
            // With endPoint.x 50 and xMetersBeforeEnd 2, the death sequence begins once x reaches
            // 48.
            if(transform.position.x >= endPoint.x - xMetersBeforeEnd)
            {
                if(deathAnim == false)
                {
                    deathAnim = true;
					if(SoundManager.instance != null)
					{
						SoundManager.instance.PlayFX((int)SOUNDFX.RUMBLE3);
						SoundManager.instance.PlayFX((int)SOUNDFX.RUMBLE3);
					}
                }
            }
            if(deathAnim && deathRumble == false)
            {
                // steadyVec.x is lerped from itself each step, so it closes on endPoint.x by a
                // growing fraction and lands on it when posTimer reaches 1; deathPosSpeed 0.02
                // takes about 50 seconds.
                posTimer += Time.deltaTime*deathPosSpeed;
                rumbleTimer +=Time.deltaTime*rumbleScale;
                steadyVec.x = Mathf.Lerp(steadyVec.x, endPoint.x, posTimer);
                transform.position = steadyVec;
               
                if(deathRumble == false)
                {
                    Vector3 temp = Vector3.zero;
                    temp.z = transform.position.z;
                    // Jitter is applied around the steady position, so the shake never accumulates
                    // into drift.
                    temp.x =steadyVec.x+ Random.Range(-rumbleAmount, rumbleAmount);
                    temp.y=  steadyVec.y+ Random.Range(-rumbleAmount, rumbleAmount);
                    transform.position = temp;
                 
                    // Mathf.Lerp clamps, so rumbleAmount reaches exactly maxRumble once
                    // rumbleTimer hits 1; rumbleScale 0.1 gives about ten seconds.
                    rumbleAmount = Mathf.Lerp(minRumble,maxRumble, rumbleTimer);
                   
                    Color col;
                    // Red phase: each step blends the current color toward redColor; when
                    // flickerLerp passes 1 it switches to the return phase. flickerScale 2 makes
                    // each phase about half a second.
                    if(flicker == false)
                    {
                        if(flickerLerp >= 1.0f)
                        {
                            flickerLerp = 0.0f;
                            flicker = true;
                        }
                        else
                        {
                            col.a = bossMat.color.a;
                            col.r = Mathf.Lerp(bossMat.color.r, redColor.r, flickerLerp);
                            col.g = Mathf.Lerp(bossMat.color.g, redColor.g, flickerLerp);
                            col.b = Mathf.Lerp(bossMat.color.b, redColor.b, flickerLerp);
                            bossMat.color = col;
                            flickerLerp += Time.deltaTime*flickerScale;
                        }
                    }
                    else
                    {
                        // After returning to mainCol, the color holds for maxFlicker seconds
                        // before the next red phase.
                        if(flickerLerp >= 1.0f)
                        {
                            if(flickerTimer >= maxFlicker)
                            {
                                flicker = false;
                                flickerTimer = 0.0f;
                                flickerLerp = 0.0f;
                            }
                            else
                            {
                                flickerTimer+=Time.deltaTime;
                            }
                        }
                        else
                        {
                            col.a = bossMat.color.a;
                            col.r = Mathf.Lerp(bossMat.color.r, mainCol.r, flickerLerp);
                            col.g = Mathf.Lerp(bossMat.color.g, mainCol.g, flickerLerp);
                            col.b = Mathf.Lerp(bossMat.color.b, mainCol.b, flickerLerp);
                            bossMat.color = col;
                            flickerLerp += Time.deltaTime*flickerScale;
                     
                        }
                    }
                   
                    // Ends the sequence; setting deathRumble stops this whole block on later
                    // steps.
                    if(rumbleAmount >= maxRumble)
                    {
                        deathRumble = true;
                        bossMat.color = mainCol;
                        idleObj.SetActiveRecursively(false);
                        deathObj.SetActiveRecursively(true);
                        gameObject.layer = LayerMask.NameToLayer("Level");
						if(SoundManager.instance != null)
						{
							SoundManager.instance.PlayFX((int)SOUNDFX.BOSS1EXPLOSION);
							if(SoundManager.instance.IsFxPlaying((int)SOUNDFX.RUMBLE3))
								SoundManager.instance.StopFX((int)SOUNDFX.RUMBLE3);
						}
                        // Spawns the diamond only once, travelling in +x from the wall's position.
                        if (shootDiamond == false)
                        {
                            GameObject diamond = Instantiate(Resources.Load("Diamond/FakeDiamond")) as GameObject;
                            diamond.transform.position = new Vector3(transform.position.x,  transform.position.y, 0);
                            DiamondUpdate diamondScript = diamond.GetComponent<DiamondUpdate>();
                            diamondScript.dir = new Vector3(1, 0, 0);
                            shootDiamond = true;
                        }
                        // The wall's own collider is removed at once and a new, unparented
                        // box-collider object is placed at its x and y with z 0.
                        DestroyImmediate(collider);
                        colliderToSwap = new GameObject();
                        colliderToSwap.AddComponent<BoxCollider>();
                        colliderToSwap.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
                        BoxCollider temp2 = (BoxCollider)colliderToSwap.collider;
                        temp2.center = BoxCenter;
                        temp2.size = BoxSize;
                    }
                }
            }
            else
            {
                // The wall holds still while the player is in the DEATH state.
                if(PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.DEATH)
                {
                    // Moves at speed units per second toward endPoint.x with y locked to the
                    // start; steadyVec records the spot so the death sequence starts from here.
                    transform.position = new Vector3( Mathf.MoveTowards(transform.position.x, endPoint.x, Time.deltaTime*speed), initPos.y, transform.position.z);
                    steadyVec = transform.position;
                }
            }
           
        }else
        {
            // Nothing moves until this delay reaches zero.
            initTimer -= Time.deltaTime;
        }
          
       
       
	}
}
