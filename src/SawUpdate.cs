/*
 * Drives a saw that rises out of a hidden spot, travels distToCover, sinks away at the far end,
 * waits maxTimer seconds and repeats, after a first delay of initTimer. Start uses pop to pick the
 * side the saw hides on, then works out the hidden start, travel end and hidden end points.
 * MoveLogic runs three phases flagged by amHiding, amShowing and goHide, each lerping along
 * Mathf.PingPong(ran, 1) and ending once that value stops rising.
 */
using UnityEngine;

public class SawUpdate : MonoBehaviour 
{
	public Vector3 offSet;
    private Vector3 initPos;

    private Vector3 hideInitPos;
    private Vector3 endPos;
    private Vector3 endHidePos;
    public float apearSpeed;
    
    public float maxTimer;
    private float startTimer;

    public float cruiseSpeed;

    public Vector3 distToCover;
    public Popin pop;

    private bool amHiding;
    private bool amShowing;
    private bool goHide;
    private float ran;
    private float oldPing;
    private Vector3 motionOffSet;

    private Vector3 initP;
    private Vector3 endP;

    public float initTimer;
    public float rotSpeed;
    private float rotZ;
    private Transform childTrans;
    void Awake()
    {
        rotZ = 0;
        Transform[] newTrans = GetComponentsInChildren<Transform>();
        foreach (Transform t in newTrans)
        {
            // If several children match, the last one found is the one that spins.
            if (t.name == "realSaw" || t.name == "Tiled_Mesh")
            {
                childTrans = t;
            }
        }
    }

	void Start () 
	{
		initPos = transform.position;
        // Cases 0 and 1 hide the saw vertically and travel along x; cases 2 and 3 hide it
        // horizontally and travel along y. Any other value sets nothing, and amHiding stays false,
        // so the saw never moves.
        switch((int) pop)
        {
            case 0:
                if (distToCover.x > 0)
                {
                    // motionOffSet is a one-unit step along the travel axis, signed like
                    // distToCover. Both the rise and the sink aim at a point shifted by it.
                    motionOffSet.x = 1;
                }
                if (distToCover.x < 0)
                {
                    motionOffSet.x = -1;
                }
             // With initPos.y 5, offSet.y -1 and extents.y 0.5, the hidden start y is 5 - 1 - 0.5
             // = 3.5. At the far end, only the extent is subtracted from endPos.y.
             float a = initPos.y + offSet.y - collider.bounds.extents.y;
             hideInitPos = new Vector3(initPos.x, a, initPos.z);
                endPos = initPos + distToCover;
                endHidePos = new Vector3(endPos.x, endPos.y-collider.bounds.extents.y, endPos.z);
                amHiding = true;
                transform.position = hideInitPos;
            break;
            case 1:
                if (distToCover.x > 0)
                {
                    motionOffSet.x = 1;
                }
                if (distToCover.x < 0)
                {
                    motionOffSet.x = -1;
                }
                a = initPos.y - offSet.y + collider.bounds.extents.y;
                hideInitPos = new Vector3(initPos.x, a, initPos.z);
                endPos = initPos + distToCover;
                endHidePos = new Vector3(endPos.x, endPos.y + collider.bounds.extents.y, endPos.z);
                amHiding = true;
                transform.position = hideInitPos;
            break;
            case 2:
                    if (distToCover.y > 0)
                    {
                        motionOffSet.y = 1;
                    }
                    if (distToCover.y < 0)
                    {
                        motionOffSet.y = -1;
                    }
                float b = initPos.x + offSet.x - collider.bounds.extents.x;
                hideInitPos = new Vector3(b, initPos.y, initPos.z);
                endPos = initPos + distToCover;
                endHidePos = new Vector3(endPos.x - collider.bounds.extents.x, endPos.y, endPos.z);
                amHiding = true;
                transform.position = hideInitPos;
            break;
            case 3:
                    if (distToCover.y > 0)
                    {
                        motionOffSet.y = 1;
                    }
                    if (distToCover.y < 0)
                    {
                        motionOffSet.y = -1;
                    }
                b = initPos.x - offSet.x + collider.bounds.extents.x;
                hideInitPos = new Vector3(b, initPos.y, initPos.z);
                endPos = initPos + distToCover;
                endHidePos = new Vector3(endPos.x + collider.bounds.extents.x, endPos.y, endPos.z);
                amHiding = true;
                transform.position = hideInitPos;
            break;
        }
	}

    void FixedUpdate()
    {
        if (initTimer > 0)
        {
            initTimer -= Time.deltaTime;
        }
        else
        {
            MoveLogic();
        }
    }

    void Update()
    {
        Debug.DrawLine(initPos, endPos, Color.red); 
    }

    private void MoveLogic()
    {
        #region newMovementLogic
        if (amHiding)
        {
            if (startTimer <= 0)
            {
                ran += Time.deltaTime * apearSpeed;

                // A phase ends when the ping-pong value is no longer above the previous one, one
                // step after it reaches 1. With apearSpeed 2 and a step of 0.02, ran peaks on step
                // 25, and the switch comes on step 26 at 0.96. A speed of 0 ends the phase on its
                // first step.
                if (Mathf.PingPong(ran, 1) <= oldPing)
                {
                    amHiding = false;
                    goHide = false;
                    amShowing = true;
                    startTimer = maxTimer;
                    ran = 0;
                }

                oldPing = Mathf.PingPong(ran, 1);
                initP = initPos + motionOffSet;
                transform.position = Vector3.Lerp(hideInitPos, initP, Mathf.PingPong(ran, 1));
            }
            else
            {
                startTimer -= Time.deltaTime;
                // ran stays 0 during the wait, so the rise starts from hideInitPos.
                ran = 0;
            }
        }

        // These are separate ifs, so when the rise ends, the cruise block runs in the same step
        // and its position write replaces the one just made.
        if (amShowing)
        {
            ran += Time.deltaTime * cruiseSpeed;
            if (Mathf.PingPong(ran, 1) <= oldPing)
            {
                amHiding = false;
                startTimer = maxTimer;
                ran = 0;
                amShowing = false;
                goHide = true;
            }


              // The child spins only while cruising, turning -rotSpeed degrees per second about z.
              rotZ = -(Time.deltaTime * rotSpeed);
              childTrans.Rotate(new Vector3(0, 0, rotZ));

              
            oldPing = Mathf.PingPong(ran, 1);
            transform.position = Vector3.Lerp(initP, endPos, Mathf.PingPong(ran, 1));
        }

        // goHide comes after amShowing, so a finished cruise starts the sink within the same step.
        if (goHide)
        {
            ran += Time.deltaTime * apearSpeed;
            if (Mathf.PingPong(ran, 1) <= oldPing)
            {
                amHiding = true;
                startTimer = maxTimer;
                ran = 0;
                amShowing = false;
                goHide = false;
                // oldPing is cleared and the saw snaps to hideInitPos, ready for the next wait.
                oldPing = 0;
                transform.position = hideInitPos;
            }
            else
            {
                oldPing = Mathf.PingPong(ran, 1);
                endP = endHidePos + motionOffSet;
                transform.position = Vector3.Lerp(endPos, endP, Mathf.PingPong(ran, 1));
            }

        }
        #endregion
    }

}
