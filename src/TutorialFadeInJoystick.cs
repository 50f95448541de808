/*
 * When GameGUI.joyPad is true, fades this object's first material in: after waiting out time,
 * alpha rises by speed per second until it reaches 1. OnEnable resets the alpha to 0.
 */
using UnityEngine;

public class TutorialFadeInJoystick : MonoBehaviour 
{
	public float time;
	public float speed;

	private Color mainColor;

	// Use this for initialization
	void Start () 
	{

	}

	void OnEnable()
	{
		mainColor = renderer.materials[0].color;
		mainColor.a = 0;
		renderer.materials[0].color = mainColor;
	}
	
	void FixedUpdate () 
	{
		if (GameGUI.joyPad) 
		{
			if (time <= 0f) {
				if (renderer.materials [0].color.a < 1f) {
					mainColor.a += Time.deltaTime * speed;
					renderer.materials [0].color = mainColor;
				}
			} else {
				time -= Time.deltaTime;
			}
		}
	}
}
