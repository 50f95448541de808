/*
 * Builds and drives a layered burst-charge effect from up to four plane objects: a back plane, a
 * mid plane and two front planes. Start creates any empty slot in backObj with its own material
 * copy and mesh, and tilts every slot. Each physics step FixedUpdate reads
 * PlayerStateMaster.chargeBurst; while it is set, the planes are shown and placed around the
 * player, and otherwise they are hidden.
 */
using UnityEngine;

public class BurstBar : MonoBehaviour 
{
	//Whole effect
	public Plane backBurst;

	public Material backBurstMat;
	public Material midBurstMat;
	public Material frontBurstMat;

	public Mesh backPlane;
	private MeshFilter backFilter;
	private MeshRenderer backRender;

	public Mesh midPlane;
	private MeshFilter midFilter;
	private MeshRenderer midRender;

	public Mesh frontPlane;
	private MeshFilter front1Filter,front2Filter;
	private MeshRenderer front1Render,front2Render;

	public GameObject[] backObj;

	public float yOffSet;
	/// <summary>
	/// setSize is the back plane's scale, and the other three planes use a third of its x.
	/// </summary>
	public Vector3 setSize;
	/// <summary>
	/// Z of the back plane after Start. Mid sits .1 below it and the front planes .2 below it,
	/// which keeps their layer order.
	/// </summary>
	private float fixedZ;
	/// <summary>
	/// Grows from burstLvCounter only while that is under 20, and otherwise keeps its last value.
	/// Only Start resets it.
	/// </summary>
	private float midIncreaser;

	void Awake()
	{

	}
	// Use this for initialization
	void Start () 
	{
		Vector3 rot90 =  new Vector3(-57,0,0);
		backFilter = new MeshFilter();
		backRender = new MeshRenderer();
		midFilter = new MeshFilter();
		midRender = new MeshRenderer();
		midIncreaser = 0;
		for(int i=0; i<backObj.Length; i++)
		{
			// Only empty slots are built here. An object assigned in the inspector keeps its own
			// mesh, scale and material and only gets the rotation below.
			if(backObj[i] == null)
			{
				backObj[i] = new GameObject();
				backObj[i].AddComponent("MeshFilter");
				backObj[i].AddComponent("MeshRenderer");
				switch(i)
				{
				case 0:
					backObj[i].name = "backBurst";
					backObj[i].transform.localScale = setSize;
					backFilter = backObj[i].GetComponent<MeshFilter>();
					backRender = backObj[i].GetComponent<MeshRenderer>();
					// renderer.material gives this renderer its own instance, so the source
					// material asset is left unchanged.
					backRender.material.CopyPropertiesFromMaterial(backBurstMat);
					backRender.material.shader = backBurstMat.shader;
					backFilter.sharedMesh = backPlane;
					break;
				case 1:
					backObj[i].name = "midBurst";
					backObj[i].transform.localScale = new Vector3(setSize.x/3,setSize.y,setSize.z);
					midFilter = backObj[i].GetComponent<MeshFilter>();
					midRender = backObj[i].GetComponent<MeshRenderer>();
					midRender.material.CopyPropertiesFromMaterial(midBurstMat);
					midRender.material.shader = midBurstMat.shader;
					midFilter.sharedMesh = midPlane;
					break;
				case 2:
					backObj[i].name = "frontBurst1";
					backObj[i].transform.localScale = new Vector3(setSize.x/3,setSize.y,setSize.z);
					front1Filter = backObj[i].GetComponent<MeshFilter>();
					front1Render = backObj[i].GetComponent<MeshRenderer>();
					front1Render.material.CopyPropertiesFromMaterial(frontBurstMat);
					front1Render.material.shader = frontBurstMat.shader;
					front1Filter.sharedMesh = frontPlane;
					break;
				case 3:
					backObj[i].name = "frontBurst2";
					backObj[i].transform.localScale = new Vector3(setSize.x/3,setSize.y,setSize.z);
					front2Filter = backObj[i].GetComponent<MeshFilter>();
					front2Render = backObj[i].GetComponent<MeshRenderer>();
					front2Render.material.CopyPropertiesFromMaterial(frontBurstMat);
					front2Render.material.shader = frontBurstMat.shader;
					front2Filter.sharedMesh = frontPlane;
					break;
				}



			}
			backObj[i].transform.rotation = new Quaternion(Mathf.Deg2Rad*rot90.x,rot90.y,rot90.z,1);
		}
		// backObj must hold at least one entry, because FixedUpdate keys everything on slot 0.
		fixedZ = backObj[0].transform.position.z;
	}
	
	void FixedUpdate () 
	{
		if(PlayerStateMaster.chargeBurst)
		{
			// Only slot 0's active flag is checked, so all planes are shown and hidden together.
			if(!backObj[0].active)
			{
				for(int i=0; i<backObj.Length; i++)
				{
					backObj[i].SetActiveRecursively(true);
				}
			}



			for(int i=0; i<backObj.Length; i++)
			{
				switch(i)
				{
				case 0:
					backObj[i].transform.position =  new Vector3(PlayerStateMaster.instance.transform.position.x,PlayerStateMaster.instance.transform.position.y+yOffSet,backObj[i].transform.position.z);
					break;
				case 1:
					if(PlayerStateMaster.burstLvCounter < 20)
					{
						midIncreaser = PlayerStateMaster.burstLvCounter/300;
					}
					backObj[i].transform.localScale = new Vector3(setSize.x/3+midIncreaser,setSize.y,setSize.z);

					// With setSize.x 1 and midIncreaser 0, mid sits at player x minus 3.33,
					// frontBurst1 on the player and frontBurst2 at plus 3.33. Mid then shifts
					// right by 5.023 per unit of midIncreaser as it widens.
					float master = PlayerStateMaster.instance.transform.position.x-((setSize.x*3.33f)-(midIncreaser*5.023f));
					//back left
					backObj[i].transform.position =  new Vector3(master,PlayerStateMaster.instance.transform.position.y+yOffSet,fixedZ-.1f);
					break;
				case 2:
					backObj[i].transform.position =  new Vector3(PlayerStateMaster.instance.transform.position.x,PlayerStateMaster.instance.transform.position.y+yOffSet,fixedZ-.2f);
					break;
				case 3:
					backObj[i].transform.position =  new Vector3(PlayerStateMaster.instance.transform.position.x+(setSize.x*3.33f),PlayerStateMaster.instance.transform.position.y+yOffSet,fixedZ-.2f);
					break;
				}
			}
		}
		else
		{
			if(backObj[0].active)
			{
				for(int i=0; i<backObj.Length; i++)
				{
					backObj[i].SetActiveRecursively(false);
				}
			}
		}
	}
}
