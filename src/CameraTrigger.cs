using UnityEngine;

/// <summary>
/// Trigger volume that switches the camera mode once, when the player enters it.
/// </summary>
public class CameraTrigger : MonoBehaviour               //MonoBehaviour 클래스를 상속받았기때문에 스크립트가 가능한 것
{
	public float speed;							//속도
	public ControlType controlType;				//컨트롤타입 (State)
	public DirectionType dirType;				//방향타입 (State)
	public bool isFinalBoss;
	
	public CameraControl camControl;
	
	void Start()
	{
		// For the final boss camControl has to be set in the Inspector.
		if ( !isFinalBoss)
			camControl = Camera.main.GetComponent<CameraControl>();
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.black;
		
		Gizmos.DrawCube( transform.position, transform.localScale );
	}
	
	void OnTriggerEnter( Collider col )
	{
		// Disabling the script does not stop OnTriggerEnter, so enabled is checked here too.
		if ( enabled && col.tag == "Player" )
		{
			camControl.selectType( controlType , speed , dirType );
			enabled = false;
		}
	}
}
