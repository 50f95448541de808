/*
 * Each frame adds valx and valy times the frame time to a running offset and applies it to go's
 * main texture, so it scrolls at a steady rate.
 */
using UnityEngine;

public class TextureUVMover : MonoBehaviour {
	public GameObject go ;
	public float valx;
	public float valy;
	
	private float texx;
	private float texy;
	
	void Update () {		
		texx += valx * Time.deltaTime;
		texy += valy * Time.deltaTime;
				
		go.renderer.material.mainTextureOffset = new Vector2 (texx, texy); 
	}
}
