/*
 * Each frame, restores originalMaterial on this object's MeshRenderer when its shared material is
 * missing or named Default, then restores originalTexture when the main texture is missing.
 */
using UnityEngine;

public class RecoverTexture : MonoBehaviour 
{
	public Material originalMaterial;
	public Texture originalTexture;
	
	MeshRenderer _mr;
	
	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	void Start () {
		_mr = this.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
	}
	
	void Update () {
		if ( _mr.sharedMaterial == null || _mr.sharedMaterial.name.StartsWith( "Default" ))
		{
			Debug.Log("Should recover material");
			_mr.sharedMaterial = originalMaterial;
		}

		if(_mr.sharedMaterial != null )
		{
			if( _mr.sharedMaterial.mainTexture == null || _mr.sharedMaterial.name.StartsWith( "Default" ))
			{
				Debug.Log("Should recover texture");
				// Sets the texture on the shared material, so every renderer using it changes.
				_mr.sharedMaterial.mainTexture = originalTexture;
			}
		}
	}
}
