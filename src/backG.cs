/*
 * Builds and recycles a stack of background tiles for the current world. Awake picks the world
 * from the loaded scene name and disables the object if that world's mustScroll flag is off.
 * Otherwise it instantiates the world's prefabs and lays them out from the DownRight object at z
 * 10: as a row in scenes of the first world whose name contains Boss, and as an upward column
 * elsewhere. Awake also derives camera extent values. LateUpdate compares the main camera's
 * position with CameraControl.oldPos to find the movement direction. It moves each tile that has
 * fallen far enough behind the view to just past the furthest tile ahead, so a few tiles repeat
 * without end.
 */
using UnityEngine;

public class backG : MonoBehaviour {
	public GameObject[] lab;
	public GameObject[] dgn;
	public GameObject[] prison;
	public LabData labData;
	public DgnData dgnData;
	public JailData jailData;
	private GameObject[] backArr;
	private MeshRenderer [] backRender;
	private int currentWorld;
	
	private Vector3[] initPos;
	private float cameraWid;
	private float cameraHei;
	
    /// <summary>
    /// Each world's flag is wrapped in a serializable class so it appears as its own group in the
    /// inspector.
    /// </summary>
    [System.Serializable]
    public class LabData
    {
        public bool mustScroll;
    }
	
    [System.Serializable]
    public class DgnData
    {
        public bool mustScroll;
    }
    
	[System.Serializable]
    public class JailData
    {
        public bool mustScroll;
    }
	// Use this for initialization
	void Awake () {

		// The names are tested in order, so a name containing Level1 wins. A name matching none
		// leaves currentWorld at 0 and uses the first world's data.
		if(Application.loadedLevelName.Contains("Level1")){
			currentWorld=0;
		}else if(Application.loadedLevelName.Contains("Level2")){
			currentWorld=1;
		}else if(Application.loadedLevelName.Contains("Level3")){
			currentWorld=2;
		}
		
		switch (currentWorld) {
		case 0:
			if(!labData.mustScroll){
				// Deactivating the object stops Unity from calling LateUpdate on it, which matters
				// because backArr is never created on this path.
				gameObject.SetActiveRecursively(false);
				return;
			}else{
				backArr = new GameObject[lab.Length];
				backRender = new MeshRenderer[lab.Length];
				for(int j =0; j < backArr.Length;j++){
					backArr[j] = Instantiate(lab[j])as GameObject;
					backRender[j] = new MeshRenderer();
					// The first MeshRenderer found under each tile supplies the bounds used for
					// all spacing and recycle tests.
					backRender[j] =backArr[j].GetComponentInChildren<MeshRenderer>();
				}
			}
		break;
		case 1:
			if(!dgnData.mustScroll){
				gameObject.SetActiveRecursively(false);
				return;
			}else{
				backArr = new GameObject[dgn.Length];
				backRender = new MeshRenderer[dgn.Length];
				for(int j =0; j < backArr.Length;j++){
					backArr[j] = Instantiate(dgn[j])as GameObject;
					backRender[j] = new MeshRenderer();
					backRender[j] =backArr[j].GetComponentInChildren<MeshRenderer>();
				}
			}
		break;
		case 2:
			if(!jailData.mustScroll){
				gameObject.SetActiveRecursively(false);
				return;
			}else{
				backArr = new GameObject[prison.Length];
				backRender = new MeshRenderer[prison.Length];
				for(int j =0; j < backArr.Length;j++){
					backArr[j] = Instantiate(prison[j])as GameObject;
					backRender[j] = new MeshRenderer();
					backRender[j] =backArr[j].GetComponentInChildren<MeshRenderer>();
				}
			}
		break;
		}
		// This object is moved to the camera's x at depth 5, while the tiles themselves are placed
		// at depth 10.
		gameObject.transform.position = new Vector3(Camera.main.transform.position.x,
													gameObject.transform.position.y,5);
		initPos = new Vector3[backArr.Length];
		for(int j =0; j < backArr.Length;j++){ 
			switch (currentWorld) {
			case 0:
				// In the boss layout, tile 0 is centred on the camera's x with its bottom on
				// DownRight's y. Each later tile sits one full width to the right of the one
				// before; with extents.x 4, that is 8 units apart.
				if(Application.loadedLevelName.Contains("Boss")){
					if(j==0){
						backArr[j].transform.position = new Vector3(Camera.main.transform.position.x,
													GameObject.Find("DownRight").transform.position.y + backRender[j].bounds.extents.y ,10);
						initPos[j] = backArr[j].transform.position;
					}else{
						backArr[j].transform.position = new Vector3(backArr[j-1].transform.position.x + backRender[j].bounds.extents.x*2,
													backArr[j-1].transform.position.y ,10);
						initPos[j] = backArr[j].transform.position;
					}
				}else {
					// Tiles are stacked upward by each one's own full height. With DownRight at y
					// -5 and extents.y 3, tile 0 is centred at -2 and tile 1 at 4.
					if(j==0){
						backArr[j].transform.position = new Vector3(Camera.main.transform.position.x,
													GameObject.Find("DownRight").transform.position.y + backRender[j].bounds.extents.y ,10);
						initPos[j] = backArr[j].transform.position;
					}else{
						backArr[j].transform.position = new Vector3(Camera.main.transform.position.x,
													backArr[j-1].transform.position.y + backRender[j].bounds.extents.y*2 ,10);
						initPos[j] = backArr[j].transform.position;
					}
				}
				break;
			case 1:
				if(j==0){
						backArr[j].transform.position = new Vector3(Camera.main.transform.position.x,
													GameObject.Find("DownRight").transform.position.y + backRender[j].bounds.extents.y ,10);
						initPos[j] = backArr[j].transform.position;
					}else{
						backArr[j].transform.position = new Vector3(Camera.main.transform.position.x,
													backArr[j-1].transform.position.y + backRender[j].bounds.extents.y*2 ,10);
						initPos[j] = backArr[j].transform.position;
					}
				break;
			case 2:
				if(j==0){
						backArr[j].transform.position = new Vector3(Camera.main.transform.position.x,
													GameObject.Find("DownRight").transform.position.y + backRender[j].bounds.extents.y ,10);
						initPos[j] = backArr[j].transform.position;
					}else{
						backArr[j].transform.position = new Vector3(Camera.main.transform.position.x,
													backArr[j-1].transform.position.y + backRender[j].bounds.extents.y*2 ,10);
						initPos[j] = backArr[j].transform.position;
					}
				break;
			}	
		}
		// cameraHei is the full view height (twice the orthographic size), while cameraWid is half
		// the view width. With a size of 5 and an aspect of 1.6, these give 10 and 8.
		float vertExtent = Camera.mainCamera.orthographicSize * 2;
		cameraHei = vertExtent;
		cameraWid = vertExtent * Camera.mainCamera.aspect/2f;
	}
	// Update is called once per frame
	void LateUpdate () {
		// Vector3.zero marks that no tile has been picked yet, and it is reset before each tile's
		// scan.
		Vector3 newPos=Vector3.zero;
		for(int i =0; i< backArr.Length; i++){
			
			switch (currentWorld) {
			case 0:
				if(labData.mustScroll){
					newPos=Vector3.zero;
					if(Application.loadedLevelName.Contains("Boss")){
						
						// Direction comes from CameraControl.oldPos on the main camera; when the
						// positions are equal, no tile moves this frame.
						if(Camera.mainCamera.GetComponent<CameraControl>().oldPos.x < Camera.mainCamera.transform.position.x){
							// A tile is recycled once its centre plus a full width is left of the
							// camera x minus cameraWid. With the camera at 20, cameraWid 8 and a
							// width of 8, a tile at x 3 gives 11, which is below 12, so it moves.
							if(backArr[i].transform.position.x + backRender[i].bounds.extents.x*2 <
							   	(Camera.mainCamera.transform.position.x - cameraWid)){
								// This scan includes the tile itself and picks the rightmost tile,
								// so the recycled tile goes one width past the current end of the
								// row.
								for(int k =0; k < backArr.Length ; k++){
									if(newPos==Vector3.zero){
										newPos = backArr[k].transform.position;
									}else if(newPos.x < backArr[k].transform.position.x){
										newPos = backArr[k].transform.position;
									}
								}
								backArr[i].transform.position = new Vector3(newPos.x + backRender[i].bounds.extents.x*2,
					                                      									backArr[i].transform.position.y,
                                						  									backArr[i].transform.position.z);		
							}
						}else if(Camera.mainCamera.GetComponent<CameraControl>().oldPos.x > Camera.mainCamera.transform.position.x){
							// This mirrors the rightward case: a tile that is too far right goes
							// one width left of the leftmost tile.
							if(backArr[i].transform.position.x - backRender[i].bounds.extents.x*2 >
							   	(Camera.mainCamera.transform.position.x + cameraWid)){
								for(int k =0; k < backArr.Length ; k++){
									if(newPos==Vector3.zero){
										newPos = backArr[k].transform.position;
									}else if(newPos.x > backArr[k].transform.position.x){
										newPos = backArr[k].transform.position;
									}
								}
								backArr[i].transform.position = new Vector3(newPos.x - backRender[i].bounds.extents.x*2,
					                                     					 backArr[i].transform.position.y,
                                						  					 backArr[i].transform.position.z);		
							}
						}
						
					}else{
						// The vertical test uses the full view height as its margin. With the
						// camera at 30, cameraHei 10 and extents.y 3, a tile at y 13 gives 19,
						// which is below 20, so it moves to the topmost tile's y plus 6.
						if(Camera.mainCamera.GetComponent<CameraControl>().oldPos.y <Camera.mainCamera.transform.position.y ){
							
							if(backArr[i].transform.position.y + backRender[i].bounds.extents.y*2 < 
								(Camera.mainCamera.transform.position.y - cameraHei)){
								
								for(int k =0; k < backArr.Length ; k++){
									if(newPos==Vector3.zero){
										newPos = backArr[k].transform.position;
									}else if(newPos.y < backArr[k].transform.position.y){
										newPos = backArr[k].transform.position;
									}
								}
								backArr[i].transform.position = new Vector3(backArr[i].transform.position.x,
					                                     					 newPos.y + backRender[i].bounds.extents.y*2,
                                						  					 backArr[i].transform.position.z);
							}	
							
						}else if( Camera.mainCamera.GetComponent<CameraControl>().oldPos.y >Camera.mainCamera.transform.position.y){
							// When the camera moves down, a tile that is too high is placed one
							// height below the lowest tile.
							if(backArr[i].transform.position.y - backRender[i].bounds.extents.y*2 > 
								(Camera.mainCamera.transform.position.y + cameraHei)){
								
								for(int k =0; k < backArr.Length ; k++){
									if(newPos==Vector3.zero){
										newPos = backArr[k].transform.position;
									}else if(newPos.y > backArr[k].transform.position.y){
										newPos = backArr[k].transform.position;
									}
								}
								
							 	backArr[i].transform.position = new Vector3(backArr[i].transform.position.x,
					                                     					 newPos.y - backRender[i].bounds.extents.y*2,
                                						  					 backArr[i].transform.position.z);
							}
						 }
					}
				}
				break;
			// The other two worlds always scroll vertically, whatever the scene name; their logic
			// matches the first world's non-boss branch.
			case 1:
				if(dgnData.mustScroll){
					newPos=Vector3.zero;
					if(Camera.mainCamera.GetComponent<CameraControl>().oldPos.y <Camera.mainCamera.transform.position.y ){
							if(backArr[i].transform.position.y + backRender[i].bounds.extents.y*2 < 
								(Camera.mainCamera.transform.position.y - cameraHei)){
								
								for(int k =0; k < backArr.Length ; k++){
									if(newPos==Vector3.zero){
										newPos = backArr[k].transform.position;
									}else if(newPos.y < backArr[k].transform.position.y){
										newPos = backArr[k].transform.position;
									}
								}
								backArr[i].transform.position = new Vector3(backArr[i].transform.position.x,
					                                     					 newPos.y + backRender[i].bounds.extents.y*2,
                                						  					 backArr[i].transform.position.z);
							}	
							
						}else if( Camera.mainCamera.GetComponent<CameraControl>().oldPos.y >Camera.mainCamera.transform.position.y){
							if(backArr[i].transform.position.y - backRender[i].bounds.extents.y*2 > 
								(Camera.mainCamera.transform.position.y + cameraHei)){
								
								for(int k =0; k < backArr.Length ; k++){
									if(newPos==Vector3.zero){
										newPos = backArr[k].transform.position;
									}else if(newPos.y > backArr[k].transform.position.y){
										newPos = backArr[k].transform.position;
									}
								}
								
							 	backArr[i].transform.position = new Vector3(backArr[i].transform.position.x,
					                                     					 newPos.y - backRender[i].bounds.extents.y*2,
                                						  					 backArr[i].transform.position.z);
							}
						 }
				}
				break;
			// The third world uses the same vertical recycling, gated by jailData.mustScroll.
			case 2:
				if(jailData.mustScroll){
					newPos=Vector3.zero;
					if(Camera.mainCamera.GetComponent<CameraControl>().oldPos.y <Camera.mainCamera.transform.position.y ){
							if(backArr[i].transform.position.y + backRender[i].bounds.extents.y*2 < 
								(Camera.mainCamera.transform.position.y - cameraHei)){
								
								for(int k =0; k < backArr.Length ; k++){
									if(newPos==Vector3.zero){
										newPos = backArr[k].transform.position;
									}else if(newPos.y < backArr[k].transform.position.y){
										newPos = backArr[k].transform.position;
									}
								}
								backArr[i].transform.position = new Vector3(backArr[i].transform.position.x,
					                                     					 newPos.y + backRender[i].bounds.extents.y*2,
                                						  					 backArr[i].transform.position.z);
							}	
							
						}else if( Camera.mainCamera.GetComponent<CameraControl>().oldPos.y >Camera.mainCamera.transform.position.y){
							if(backArr[i].transform.position.y - backRender[i].bounds.extents.y*2 > 
								(Camera.mainCamera.transform.position.y + cameraHei)){
								
								for(int k =0; k < backArr.Length ; k++){
									if(newPos==Vector3.zero){
										newPos = backArr[k].transform.position;
									}else if(newPos.y > backArr[k].transform.position.y){
										newPos = backArr[k].transform.position;
									}
								}
								
							 	backArr[i].transform.position = new Vector3(backArr[i].transform.position.x,
					                                     					 newPos.y - backRender[i].bounds.extents.y*2,
                                						  					 backArr[i].transform.position.z);
							}
						 }
				}
				break;
			}	
		}
	}
	
}
