/*
 * Shows the shared material at full alpha while a Player is inside any instance's trigger and
 * hides it at zero alpha otherwise. It switches at once instead of fading, and contactRev and
 * counterRev are static, so all instances share one state.
 */
using UnityEngine;

public class AlphaBlockAreaReverse : MonoBehaviour {
	private Color color;
	private static bool contactRev;
	private Material mat;
	public static int counterRev;
	
	void Start () {
		counterRev = 0;
		contactRev = false;
		// Changing sharedMaterial affects every renderer that uses it, not only this one.
		mat = GetComponentInChildren<Renderer>().sharedMaterial;
		color = mat.color;
		color.a = 0.0f;
		mat.SetColor("_Color", color);
		
		
	}
	
	void Update () {
		if(contactRev){
			if(mat.color.a < 1.0f){
				color = mat.color;
				color.a = 1.0f;
				mat.SetColor("_Color", color);
			}
		}
		else{
			if(mat.color.a > 0.0f){
				color = mat.color;
				color.a = 0.0f;
				mat.SetColor("_Color", color);
			}
		}
	}
	
	void OnTriggerEnter(Collider col){
		if(col.tag == "Player"){
			contactRev = true;
			counterRev ++;
		}
	}
	void OnTriggerStay(Collider col){
		if(col.tag == "Player"){
			contactRev = true;
	
		}
	}
	
	void OnTriggerExit(Collider col){
		if(col.tag == "Player"){
			counterRev --;
			// A Player entry in one area and an exit from another cancel out in the shared
			// counter.
			if(counterRev <= 0){
				contactRev = false;
			}
			
		}
	}
}
