/*
 * Flickers the red beams under this object by alternating random idle periods with random flicker
 * periods. During a flicker period it blinks each matching material between its original colour
 * and a fully transparent copy. At the end of a flicker period it leaves the beams on or off by
 * chance, and OnDestroy restores the colour.
 */
using UnityEngine;

public class SpotLightFlicker : MonoBehaviour 
{	
	private bool flicker;
	public float maxIdleTime = 4f;
	public float minIdleTime = .2f;
	public float minFlickerTime = 3f;
	public float maxFlickerTime = .5f;
	public float minIntermitence = .04f;
	public float maxIntermitence = .2f;

	private float idleTimer;
	private Material[] sharedBeamMat;
	private float selectedFlickerTime;
	private float intermitentTime;
	private Color mainColor;
	private Color tansparentColor;
	private float flashScale;

	public float lightOnPercent = 70;

	void Awake()
	{
		idleTimer = 0;
		selectedFlickerTime = 0;
		Renderer[] mats = GetComponentsInChildren<Renderer>();
		sharedBeamMat = new Material[mats.Length];
		int identifier = 0;
		foreach(Renderer renderer in mats)
		{
			// Counts the matches first so the array is sized exactly. At least one match is
			// needed, since the colour is read from entry 0.
			if(renderer.sharedMaterials[0].name.Contains("beamRed"))
			{
				identifier++;
			}
		}
		sharedBeamMat = new Material[identifier];
		identifier = 0;
		foreach(Renderer renderer in mats)
		{
			if(renderer.sharedMaterials[0].name.Contains("beamRed"))
			{
				sharedBeamMat[identifier] = renderer.materials[0];
				identifier++;
			}
		}
		mainColor = new Color(sharedBeamMat[0].color.r,sharedBeamMat[0].color.g,sharedBeamMat[0].color.b,sharedBeamMat[0].color.a);
		tansparentColor = new Color(mainColor.r,mainColor.g,mainColor.b,0);
		SelectPercentage();
	}

	void FixedUpdate()
	{
		if(flicker)
		{
			if(selectedFlickerTime > 0f)
			{
				// With intermitence .04 to .2, flashScale falls in 20 to 100, so this threshold is
				// .002 to .01. The beam is therefore transparent for most of each interval and
				// shows only just before intermitentTime runs out.
				if(intermitentTime >= maxIntermitence/flashScale)
				{
					for(int i=0; i<sharedBeamMat.Length; i++)
					{
						sharedBeamMat[i].color = tansparentColor;
					}
				}else{
					for(int i=0; i<sharedBeamMat.Length; i++)
					{
						sharedBeamMat[i].color = mainColor;
					}
				}

				if(intermitentTime <= 0f)
				{
					intermitentTime = Random.Range(minIntermitence,maxIntermitence);
					SelectPercentage();
				}else{
					intermitentTime-=Time.deltaTime;
				}


				
				selectedFlickerTime-=Time.deltaTime;
			}
			else
			{
				int sel = Random.Range(0,100);

				// Integer Random.Range gives 0 to 99, so with lightOnPercent 70 the beams stay on
				// for 71 of the 100 values.
				if(sel <= lightOnPercent)
				{
					for(int i=0; i<sharedBeamMat.Length; i++)
					{
						sharedBeamMat[i].color = mainColor;
					}
				}else{
					for(int i=0; i<sharedBeamMat.Length; i++)
					{
						sharedBeamMat[i].color = tansparentColor;
					}
				}

				idleTimer = Random.Range(minIdleTime,maxIdleTime);
				flicker = false;
			}
		}
		else
		{
			if(idleTimer <= 0f)
			{
				intermitentTime = Random.Range(minIntermitence,maxIntermitence);
				selectedFlickerTime = Random.Range(minFlickerTime,maxFlickerTime);
				SelectPercentage();
				flicker = true;
			}
			else
			{
				idleTimer-=Time.deltaTime;
			}
		}
	}

	void SelectPercentage()
	{
		flashScale = Random.Range(minIntermitence, maxIntermitence);
		if(maxIntermitence > 1)
		{
			flashScale = (maxIntermitence/100)*flashScale;
		}else{
			flashScale = (100f/maxIntermitence)*flashScale;
		}

	}

	void OnDestroy()
	{
		for(int i=0; i<sharedBeamMat.Length; i++)
		{
			sharedBeamMat[i].color = mainColor;
		}
	}
}
