/*
 * Plays a cutscene of picture slides: Update calls Sliding each frame, which moves the slide at
 * index current toward its finalPos, plays its sounds and advances current, while OnGUI draws the
 * background and every slide. When current reaches the slide count, after the last slide or a
 * skip, fadeout is set. Sliding then stops, and OnGUI fades in the overlay texture and disables
 * the component.
 */
using UnityEngine;
using System.Threading;

public class CutPage : MonoBehaviour {

	public GUISkin cutSkin;
	public GUISkin cutTxt1;


	public float maxTimer;

	public float timeBetweenSlide;
	public Vector2[] finalPos;
	public float[] speed;
	public Rect[] slideShow;
	public Texture2D[] txtForSlide;
	public AudioClip[] soundForSlide,finalSoundForSlide;
	float millisecondsToWait,slideTime;
	public int current;
	Rect backGround;
	float fadeTimer;
	public bool fadeout;
	GUITexture guiTex;
	Color guiColor;

	Rect skipCut;

	float lerpTimer;

	int oldInitSound;

	float goalFPS = 70;
	float delta = 0.02f;

	public void Start()
	{
		current = 0;
		// The background rect runs from -2 to 5 pixels past the native width and height, covering
		// every edge of the screen.
		backGround.x = -2;		backGround.y = -2;		backGround.xMax = GameGUI.nativeWidth+5;		backGround.yMax = GameGUI.nativeHeight+5;
		fadeTimer = maxTimer;
		fadeout = false;
		guiTex = GetComponent<GUITexture>();
		guiTex.pixelInset = new Rect(0, 0, GameGUI.nativeWidth, GameGUI.nativeHeight);
		guiColor = guiTex.color;		guiColor.a = 0;		guiTex.color = guiColor;
		skipCut = new Rect(880, 20, 100, 80);
		lerpTimer = 0;
		oldInitSound = -1;
	}

	void Update()
	{
		if(GameGUI.joyPad && Application.loadedLevelName != "FinalCut")
		{
			// if joypad you could skip cutscene by press jump button
			if(Input.GetButton("JoyJump") || Input.GetButton("JoyPause") || Input.GetKey(KeyCode.Escape))
			{
				fadeout = true;
				// Setting current to the slide count makes Sliding skip every slide and keeps
				// fadeout set.
				current = slideShow.Length;
			}
		}
		FixFrameRate();
		if(!fadeout)
			Sliding();
	}

	void FixFrameRate()
	{
		// The sleep changes by one millisecond per frame. With goalFPS 70 a frame's budget is
		// about 14.3 ms, so a 10 ms frame grows the wait and a 20 ms frame shrinks it. The clamp
		// and int cast keep the sleep between 0 and 14 ms.
		float deltaTime = (1 / goalFPS) - Time.deltaTime;
		if (deltaTime > 0) {
			millisecondsToWait++;
		}
		else {
			millisecondsToWait--;
		}
		Thread.Sleep((int)Mathf.Clamp(millisecondsToWait, 0, 1 / goalFPS * 1000));
		
	}

	void OnGUI()
	{
		GameGUI.SetAspect();
		GUI.skin = cutSkin;
		GUI.DrawTexture(backGround, guiTex.texture);
		for(int i = 0; i < slideShow.Length; i++)
		{
			GUI.skin = cutTxt1;
			GUI.DrawTexture(slideShow[i], txtForSlide[i]);
		}
		if(fadeout)
		{
			// fadeTimer falls by delta on each OnGUI call. Lerp(1, 0, fadeTimer) stays 0 while
			// fadeTimer is at least 1 and reaches alpha 1 as the timer hits 0; for example,
			// fadeTimer 0.4 gives alpha 0.6.
			fadeTimer -= delta;
			GUI.depth = 0;
			if(guiTex.color.a < 1)
			{
				guiColor.a = Mathf.Lerp(1, 0, fadeTimer);
				guiTex.color = guiColor;
			}
			Color a = GUI.color;
			GUI.color = guiTex.color;
			GUI.DrawTexture(new Rect(0, 0, GameGUI.nativeWidth, GameGUI.nativeHeight), guiTex.texture);
			GUI.color = a;
			// The component disables itself only when the timer has run out and the overlay is
			// opaque, which stops both Update and OnGUI.
			if(fadeTimer <= 0)
				if(guiTex.color.a >= 1)
					enabled = false;
		}
		if(Application.loadedLevelName != "FinalCut")
		{
			// skip the cutscene by click on the right top corner
			if(GUI.Button(skipCut, "SKIP") || Input.GetKeyDown(KeyCode.Escape))
			{
				fadeout = true;
				current = slideShow.Length;
			}
		}
	}

	public void Sliding()
	{
		// Moving each square containing a scene to its final place.

		for(int i = 0; i < slideShow.Length; i++)
		{
			if(i == current)
			{
				// slideTime is the pause before the current slide moves; it starts at 0, so the
				// first slide moves at once.
				if(slideTime <= 0)
				{
					// Lerping from the slide's current position with a growing factor eases it in.
					// lerpTimer rises 0.02 per frame, so a move takes about 50 frames.
					slideShow[i].x = Mathf.Lerp(slideShow[i].x, finalPos[i].x, lerpTimer);
					slideShow[i].y = Mathf.Lerp(slideShow[i].y, finalPos[i].y, lerpTimer);
					
					if(lerpTimer < 1)
					{
						lerpTimer += delta;
						// oldInitSound remembers which slide has already started its sound, so the
						// start clip plays once per slide.
						if(oldInitSound != current)
						{
							// play sound only once
							if(SoundManager.instance != null && i < soundForSlide.Length && soundForSlide[i] != null)
							{
								int a = SoundManager.instance.FindByClip(soundForSlide[i]);
								if(a != -1)
								{
									if(!SoundManager.instance.IsFxPlaying(SoundManager.instance.FindByClip(soundForSlide[i])))
											SoundManager.instance.PlayFX(SoundManager.instance.FindByClip(soundForSlide[i]));
								}
							}
							oldInitSound = current;
						}
					}
					else
					{
						// play sound only once
						if(SoundManager.instance != null && i < finalSoundForSlide.Length && finalSoundForSlide[i] != null)
						{
							int a = SoundManager.instance.FindByClip(finalSoundForSlide[i]);
							if(a != -1)
							{
								if(!SoundManager.instance.IsFxPlaying(SoundManager.instance.FindByClip(finalSoundForSlide[i])))
										SoundManager.instance.PlayFX(SoundManager.instance.FindByClip(finalSoundForSlide[i]));
							}
						}
						// Once lerpTimer reaches 1 the slide is done: its final clip plays, the
						// pause restarts and the next slide becomes current.
						lerpTimer = 0;
						slideTime = timeBetweenSlide;
						current++;
					}
				}
				else
					slideTime -= delta;
			}
		}
		if(current == slideShow.Length)
		{
			fadeout = true;
		}
	}
}
