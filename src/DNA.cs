/*
 * Follows the camera at depth zPos and reveals its particle texture step by step by shifting the
 * material's texture offset, then holds the full image, fades it out and starts over. Each cycle
 * picks at random whether the reveal runs along x or y. Particles get energy 1000 while shown;
 * ResetTxt clears them, zeroes energy and restores full alpha between cycles.
 */
using UnityEngine;

public class DNA : MonoBehaviour 
{
	Vector3 pos;

	int i;

	public float zPos;

	ParticleRenderer pRender;
	Texture2D txt2d;

	/// <summary>
	/// Steps taken so far, one per texture pixel column or row; a 64-pixel-wide texture takes 63
	/// steps.
	/// </summary>
	int currentBlock;
	float cooldown;
	int sidefrom;
	bool apear;
	float stallTime;
	public float minStallTime, maxStallTime;

	public float MAXCOOL, alphaSpeed;

	void Awake()
	{
		pRender = GetComponent<ParticleRenderer>();
		txt2d = pRender.material.mainTexture as Texture2D;
		ResetTxt();
		currentBlock = 0;
		cooldown = MAXCOOL;
		sidefrom = Random.Range( 0, 2 );
		apear = true;
		particleEmitter.minEnergy = 1000;
		particleEmitter.maxEnergy = 1000;
		stallTime = Random.Range( minStallTime, maxStallTime);
	}

	void FixedUpdate()              
	{
		pos = Camera.main.transform.position;
		pos.z = zPos;
		transform.position = pos;

		if ( apear )
		{
			switch( sidefrom )
			{
			case 0:
				if ( cooldown <= 0 )
				{
					if ( currentBlock < txt2d.width-1 )
					{
						// Offset moves from 1 toward 1/width; width 64 and block 16 give 0.75.
						pRender.material.mainTextureOffset = 
							new Vector2( 1- ( (float)currentBlock/(float)txt2d.width), 0 );

						currentBlock++;
						cooldown = MAXCOOL;
					}
					else if ( stallTime <= 0 )
					{
						// AlphaBlend fades a little each step and returns true once alpha reaches
						// zero; only then is the image reset and the cycle ended.
						if ( AlphaBlend() )
						{
							ResetTxt();
							apear = false;
						}
					}
					else
						stallTime -= Time.deltaTime;
				}
				else
					cooldown -= Time.deltaTime;
				break;
			case 1:
				if ( cooldown <= 0 )
				{
					if ( currentBlock < txt2d.height-1 )
					{
						pRender.material.mainTextureOffset = 
							new Vector2( 0, 1- ( (float)currentBlock / (float)txt2d.height ));

						currentBlock++;
						cooldown = MAXCOOL;
					}
					else if ( stallTime <= 0 )
					{
						if ( AlphaBlend() )
						{
							ResetTxt();
							apear = false;
						}
					}
					else
						stallTime -= Time.deltaTime;
				}
				else
					cooldown -= Time.deltaTime;
				break;
			}
		}

		else
		{
			// Between cycles: new side, new hold time, and the reveal restarts from block 0.
			sidefrom = Random.Range( 0, 2 );
			particleEmitter.minEnergy = 1000;
			particleEmitter.maxEnergy = 1000;
			stallTime = Random.Range( minStallTime, maxStallTime );
			currentBlock = 0;
			apear = true;
		}

	}	

	void ResetTxt()
	{
		particleEmitter.minEnergy = 0;
		particleEmitter.maxEnergy = 0;
		particleEmitter.ClearParticles();
		pRender.material.mainTextureOffset = new Vector2( 1, 1 );
		ResetBlend();
	}

	bool AlphaBlend()
	{
		Color color = new Color();
		color = pRender.material.GetColor( "_TintColor" ); 
		color.a -= alphaSpeed * Time.deltaTime;

		pRender.material.SetColor( "_TintColor", color );
	
		if ( pRender.material.GetColor( "_TintColor" ).a <= 0 )
			return true;
		return false;
	}

	void ResetBlend()
	{
		Color color = new Color();
		color = pRender.material.GetColor( "_TintColor" ); 
		color.a = 1;

		pRender.material.SetColor( "_TintColor", color );
	}
}
