/*
 * Fades this object's material out while a collider tagged Player is inside its trigger, and back
 * in after it leaves. Alpha changes by speed per second each frame, and the renderer is taken from
 * the object or its children.
 */
using UnityEngine;

public class AlphaBlock : MonoBehaviour {
	private Color color;
	private bool contact;
	public float speed;
	private Material mat;
	
	void Start () {
		contact = false;
		mat = GetComponentInChildren<Renderer>().material;
		color = mat.color;
		color.a = 1.0f;
		mat.SetColor("_Color", color);
		
		
	}
	
	void Update () {
		if(contact){
			if(mat.color.a > 0.0f){
				color = mat.color;
				// The guard only stops further steps, so the last step can go past the limit. At
				// speed 2 and a 0.016 s frame, an alpha of 0.02 becomes -0.012.
				color.a = color.a - speed * Time.deltaTime;
				mat.SetColor("_Color", color);
			}
		}
		else{
			if(mat.color.a < 1.0f){
				color = mat.color;
				color.a = color.a + speed * Time.deltaTime;
				mat.SetColor("_Color", color);
			}
		}
	}
	
	void OnTriggerEnter(Collider col){
		if(col.tag == "Player"){
			contact = true;
		}
	}
	
	void OnTriggerExit(Collider col){
		if(col.tag == "Player"){
			contact = false;
		}
	}
}
