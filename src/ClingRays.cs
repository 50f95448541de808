/*
 * Casts eight short probes from the player on each physics step, using the same layer mask as the
 * diagonal sensors. Horizontal rays go left and right from points straightOffset above and below
 * the centre, and vertical rays go up and down from points straightOffset to each side. As in
 * BurstRays, each hit goes to this class's own BurstLogic only in BURST, then to its RayLogic.
 * Start fixes the probe size and sets the static instance.
 */
using UnityEngine;

public class ClingRays : MonoBehaviour {
	//Created a new class to handle diffrences between starying and bursting rays
	#region Fields
    public float straightRayLenght;
    public float straightOffset;
    
    private RaycastHit upLeft;
    private RaycastHit upRight;
    private RaycastHit downLeft;
    private RaycastHit downRight;
   
    private RaycastHit straightUpLeft;
    private RaycastHit straightUpRight;
    private RaycastHit straightDownLeft;
    private RaycastHit straightDownRight;


    private Vector3 pos;
    private Vector3 LeftDir = new Vector3(-1, 0, 0);
    private Vector3 RightDir = new Vector3(1, 0, 0);



    private Vector3 striaghtLeft;
    private Vector3 striaghtRight;
	private Vector3 handOffset;
    private int layerMask;
    private Vector3 currDir;

    public static ClingRays instance;
    #endregion

    #region FSM
    // Use this for initialization
    void Start()
    {
        instance = this;
        // Excludes Projectile, Stunt, Feet and Exit, then inverts, so each probe may hit any other
        // layer.
        layerMask = 1 << LayerMask.NameToLayer ("Projectile") | 
		1 << LayerMask.NameToLayer("Stunt") |
		1 << LayerMask.NameToLayer("Feet") |
		1 << LayerMask.NameToLayer("Exit");
        layerMask = ~layerMask;
		// These overwrite any inspector value on every Start. With offset .3 and length .9, a
		// player at x = 0 casts hand rays out to x = ±0.9, and the vertical probes start at x =
		// ±0.3 and reach y = ±0.9.
		instance.straightRayLenght = .9f;
		instance.straightOffset = .3f;
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        ///Player Position
        pos = PlayerStateMaster.instance.transform.position;
		// The hand points sit straightOffset above and then below the centre. handOffset is
		// rebuilt before each cast, even when the value repeats.
		currDir = this.LeftDir;
		handOffset = new Vector3(pos.x,pos.y + straightOffset,pos.z);
		
        // Casts run upper-left, upper-right, lower-left, lower-right, then the vertical probes.
        // The RaycastHit names give the probe's position, not the ray's direction.
        if (Physics.Raycast(handOffset, currDir, out upLeft, straightRayLenght, layerMask))
        {
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST)
            {
                BurstLogic(upLeft);
            }

            RayLogic(upLeft);
        }
		
		currDir = this.RightDir;
		handOffset = new Vector3(pos.x,pos.y + straightOffset,pos.z);
		if (Physics.Raycast(handOffset, currDir, out upRight, straightRayLenght, layerMask))
        {
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST)
            {
                BurstLogic(upRight);
            }

            RayLogic(upRight);
        }
		
		currDir = this.LeftDir;
		handOffset = new Vector3(pos.x,pos.y - straightOffset,pos.z);
		if (Physics.Raycast(handOffset, currDir, out downLeft, straightRayLenght, layerMask))
        {
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST)
            {
                BurstLogic(downLeft);
            }

            RayLogic(downLeft);
        }
		
		currDir = this.RightDir;
		handOffset = new Vector3(pos.x,pos.y - straightOffset,pos.z);
		if (Physics.Raycast(handOffset, currDir, out downRight, straightRayLenght, layerMask))
        {
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST)
            {
                BurstLogic(downRight);
            }

            RayLogic(downRight);
        }
        
        // Unlike in BurstRays, these side points are cast from, not only drawn.
        striaghtLeft = PlayerStateMaster.instance.transform.position;
        striaghtLeft.x -= straightOffset;
		

        if (Physics.Raycast(striaghtLeft, Vector3.up, out straightUpLeft, straightRayLenght, layerMask))
        {
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST)
            {
                BurstLogic(straightUpLeft);
            }

            RayLogic(straightUpLeft);
        }

        if (Physics.Raycast(striaghtLeft, Vector3.down, out straightDownLeft, straightRayLenght, layerMask))
        {
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST)
            {
                BurstLogic(straightDownLeft);
            }

            RayLogic(straightDownLeft);
        }
		
		

        striaghtRight = PlayerStateMaster.instance.transform.position;
        striaghtRight.x += straightOffset;
        

        if (Physics.Raycast(striaghtRight, Vector3.up, out straightUpRight, straightRayLenght, layerMask))
        {
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST)
            {
                BurstLogic(straightUpRight);
            }

            RayLogic(straightUpRight);
        }

        if (Physics.Raycast(striaghtRight, Vector3.down, out straightDownRight, straightRayLenght, layerMask))
        {
            if (PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST)
            {
                BurstLogic(straightDownRight);
            }

            RayLogic(straightDownRight);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        #region DebugLines
		// Only the four vertical probes are drawn, in green to set them apart from the red
		// BurstRays lines; the horizontal hand rays get no debug line.
		Vector3 temp = striaghtRight;
        Vector3 temp2 = striaghtLeft;
        Vector3 temp3 = striaghtLeft;
        Vector3 temp4 = striaghtRight;

        temp.y += straightRayLenght; 
        temp2.y += straightRayLenght;
        temp4.y -= straightRayLenght;
        temp3.y -= straightRayLenght;

        Debug.DrawLine(striaghtRight, temp, Color.green);
        Debug.DrawLine(striaghtLeft, temp2, Color.green);
        Debug.DrawLine(striaghtRight, temp4, Color.green);
        Debug.DrawLine(striaghtLeft, temp3, Color.green);
        #endregion
    }

    #endregion

    #region CustomLogic
    //OVERRIDE BURST LOGIC
    private void BurstLogic(RaycastHit tempRay)
    {
    }

    private void RayLogic(RaycastHit tempRay)
    {
    }
    #endregion
}
