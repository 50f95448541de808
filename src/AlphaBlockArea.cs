/*
 * Fades a shared material like the single-block version, but contact and counter are static and
 * shared by every instance. Entering any area fades the material out, and it fades back in only
 * when the count of Player entries across all areas falls to zero.
 */
using UnityEngine;

public class AlphaBlockArea : MonoBehaviour {
	private Color color;
	private static bool contact;
	public float speed;
	private Material mat;
	public static int counter;
	
	void Start () {
		// Every instance's Start resets the shared counter and contact flag.
		counter = 0;
		contact = false;
		// sharedMaterial is the asset used by every renderer with this material, so the fade shows
		// on all of them at once.
		mat = GetComponentInChildren<Renderer>().sharedMaterial;
		color = mat.color;
		color.a = 1.0f;
		mat.SetColor("_Color", color);
		
		
	}
	
	void Update () {
		if(contact){
			if(mat.color.a > 0.0f){
				color = mat.color;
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
			counter ++;
		}
	}
	void OnTriggerStay(Collider col){
		if(col.tag == "Player"){
			// This re-asserts contact each physics step while a Player is inside, even after
			// another area's exit cleared it.
			contact = true;
		}
	}
	
	void OnTriggerExit(Collider col){
		if(col.tag == "Player"){
			counter --;
			if(counter <= 0){
				contact = false;
			}
			
		}
	}
}
