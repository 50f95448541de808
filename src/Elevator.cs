/*
 * Moves a platform back and forth between initPos and initPos + offSet, using Mathf.PingPong over
 * an accumulating range. A child tagged MoveKillerFloor spins in step with the travel direction.
 * Turning points are found by comparing the ping-pong value with the previous step's sample, and
 * each one can start an idle pause with a rail sound.
 */
using UnityEngine;

public class Elevator : MonoBehaviour 
{  
    public Vector3 offSet;

    public Vector3 initPos;
    public float speed;
    public float idleTimer;
    private float range;
    private float getPing;
    private string curr;
    public bool stopOnStart;
    public bool stopOnEnd;
    public float maxTime;
    public float rotSpeed;
    private int dir;
    private float rotZ;
    private Transform newTrans;
    private Renderer childRender;

    void Awake()
    {
        // The start point is captured before any movement, so the path is relative to where the
        // platform was placed.
        initPos = transform.position;
        range = 0;
        curr = "up";
        dir = 1;
        Transform[] childTrans = GetComponentsInChildren<Transform>();
        foreach(Transform trans in childTrans)
        {
            if(trans.tag == "MoveKillerFloor")
            {
                // If several children carry the tag, the last one found is the one that spins.
                newTrans = trans;
            }
        }
        childRender = GetComponentInChildren<Renderer>();
    }
	void Start () 
	{	
	}

    void FixedUpdate()
    {     
        // getPing holds the value from before the last range increase, so a negative difference
        // means travel back toward initPos. curr keeps a pause from restarting on every step. On
        // the very first step the difference is 0, so the else branch runs and stopOnEnd pauses at
        // once.
        if (Mathf.PingPong(range, 1f)-getPing<0)
        {
            if (curr != "up")
            {
                curr = "up";
                dir = -1;
                if (stopOnStart)
                {

                    idleTimer = maxTime;
                    PlaySound();
                }
            }
        }
        else
        {
            if (curr != "down")
            {
                curr = "down";
                dir = 1;
                if (stopOnEnd)
                {

                    idleTimer = maxTime;
                    PlaySound();
                }
            }
        }



        if (idleTimer <=0)
        {
            getPing = Mathf.PingPong(range, 1f);
            range += Time.deltaTime * speed;
            rotZ = Time.deltaTime * rotSpeed * dir;
            newTrans.Rotate(new Vector3(0, 0, rotZ));
            transform.position = Vector3.Lerp(initPos, initPos + offSet, Mathf.PingPong(range, 1f));
        }
        
        else
        {
            // range is frozen while idle, so the difference keeps its sign and no new turn is
            // detected.
            idleTimer -= Time.deltaTime;
        }  
    }

    void Update()
    {
        Vector3 endPos = initPos + offSet;
        Debug.DrawLine(initPos, endPos, Color.red);
    }

    private void PlaySound()
    {
        // The sound plays only while the platform is visible and the rail clip is not already
        // playing.
        if (childRender.isVisible)
        {
            if ((SoundManager.instance !=null) && (!SoundManager.instance.IsFxPlaying((int)SOUNDFX.RAILWAY)))
            {
                SoundManager.instance.PlayFX((int)SOUNDFX.RAILWAY, 0.3f);
            }
        }
    }
}
