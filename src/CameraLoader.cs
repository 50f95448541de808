/*
 * Shows a centered Loading label and, once the selected level has finished streaming, asks
 * LevelLoader to load it; the check runs every frame.
 */
using UnityEngine;

public class CameraLoader : MonoBehaviour {
	Rect loadingTextRect;
	
	public GUISkin loaderTextSkin;
	
	// Use this for initialization
	void Start () {
		loadingTextRect = new Rect( GameGUI.nativeWidth / 2 -150, GameGUI.nativeHeight / 2 - 50, 300, 100 );
	}
	
	void OnGUI()
	{
		GameGUI.SetAspect();

		GUI.skin = loaderTextSkin;
		
		GUI.Label( loadingTextRect, "Loading" );
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		if ( Application.GetStreamProgressForLevel(LevelLoader.Instance.GetSelectedLevel()) == 1.0f )
			LevelLoader.Instance.LoadSelected();
	}
}
