/*
 * A pickup worth 5, 25 or 50 by CoinType. At scene start each pickup adds its value to
 * ScoreManager.lvRaw, so that total sums every collectible in the level. Touching the player adds
 * the score, extends or starts the combo shared through PlayerStateMaster, plays one of thirteen
 * coin tones at a random volume, spawns a cash effect and destroys the pickup.
 */
using UnityEngine;

public class CoinTrigger : MonoBehaviour 
{
	private const float maxVol = 0.12f;
	private const float minVol = 0.07f;
	public CoinType type;

	Vector3 posOffset;

	/// <summary>
	/// Shared by all pickups; ToneSwitch overwrites it with a fresh random pick before each use, so
	/// no value carries from one coin to the next.
	/// </summary>
	private static int toneScale;

	/// <summary>
	/// Replaced by ToneSwitch before every sound, so this starting value is never played.
	/// </summary>
	private float coinVolume = 0.01f;

	void Start()
	{
		switch ( type )
		{
		case CoinType.coin:
			ScoreManager.lvRaw += 5;
			break;
		case CoinType.bag:
			ScoreManager.lvRaw += 25;
			break;
		case CoinType.bar:
			ScoreManager.lvRaw += 50;
			break;
		}
		toneScale = 0;
	}

	void OnTriggerEnter( Collider col )
	{
		if ( col.tag == "Player" )
		{
			switch ( type )
			{
				case CoinType.coin:
				ScoreManager.AddScore( 5 );

				// An active combo gains the value and one hit; otherwise a new combo starts at one
				// hit. comboValue is added to rather than reset, so with 30 stored a coin starting
				// a combo makes it 35. The timer restarts at comboMaxTime either way.
				if ( PlayerStateMaster.comboActive )
				{
					PlayerStateMaster.comboValue += 5;
					PlayerStateMaster.comboHits ++;
					PlayerStateMaster.comboTimer = PlayerStateMaster.comboMaxTime;
				}
				else
				{
					PlayerStateMaster.comboActive = true;
					PlayerStateMaster.comboValue += 5;
					PlayerStateMaster.comboHits = 1;
					PlayerStateMaster.comboTimer = PlayerStateMaster.comboMaxTime;
				}

				if ( SoundManager.instance != null )
					ToneSwitch();

				if ( ParticleManager.instance != null )
				{
					posOffset = transform.position;
					posOffset.z = -3;

					// Coins use the pooled call; bags and bars use GetFX with the coin's rotation.
					ParticleManager.instance.CallPoolTypePartSystem(FXID.CASH_A, posOffset);
				}
					break;
					
				case CoinType.bag:
					ScoreManager.AddScore( 25 );
				
				if ( PlayerStateMaster.comboActive )
				{
					PlayerStateMaster.comboValue += 25;
					PlayerStateMaster.comboHits ++;
					PlayerStateMaster.comboTimer = PlayerStateMaster.comboMaxTime;
				}
				else
				{
					PlayerStateMaster.comboActive = true;
					PlayerStateMaster.comboValue += 25;
					PlayerStateMaster.comboHits = 1;
					PlayerStateMaster.comboTimer = PlayerStateMaster.comboMaxTime;
				}

				if ( SoundManager.instance != null )
					ToneSwitch();

				if ( ParticleManager.instance != null )
				{
					posOffset = transform.position;
					posOffset.z = -3;

					ParticleManager.instance.GetFX(FXID.CASH_B, posOffset, transform.rotation );
				}
					break;
					
				case CoinType.bar:
					ScoreManager.AddScore( 50 );

				if ( PlayerStateMaster.comboActive )
				{
					PlayerStateMaster.comboValue += 50;
					PlayerStateMaster.comboHits ++;
					PlayerStateMaster.comboTimer = PlayerStateMaster.comboMaxTime;
				}
				else
				{
					PlayerStateMaster.comboActive = true;
					PlayerStateMaster.comboValue += 50;
					PlayerStateMaster.comboHits = 1;
					PlayerStateMaster.comboTimer = PlayerStateMaster.comboMaxTime;
				}

				if ( SoundManager.instance != null )
					ToneSwitch();

				if ( ParticleManager.instance != null )
				{
					posOffset = transform.position;
					posOffset.z = -3;

					ParticleManager.instance.GetFX(FXID.CASH_C, posOffset, transform.rotation );
				}
					break;
			}

			// Runs after every branch, so each pickup is collected at most once.
			Destroy ( gameObject );
		}
	}

	void ToneSwitch()
	{
		// The int overload of Random.Range excludes the upper limit, so 0 to 12 map to sound
		// effects SCOIN1 to SCOIN13.
		toneScale = Random.Range( 0, 13);
		// Random float between 0.07 and 0.12 for this coin's volume.
		coinVolume = Random.Range( minVol, maxVol );

		switch( toneScale )
		{
		case 0:
			SoundManager.instance.PlayFX( (int)SOUNDFX.SCOIN1, coinVolume );
			break;
		case 1:
			SoundManager.instance.PlayFX( (int)SOUNDFX.SCOIN2, coinVolume );
			break;
		case 2:
			SoundManager.instance.PlayFX( (int)SOUNDFX.SCOIN3, coinVolume );
			break;
		case 3:
			SoundManager.instance.PlayFX( (int)SOUNDFX.SCOIN4, coinVolume );
			break;
		case 4:
			SoundManager.instance.PlayFX( (int)SOUNDFX.SCOIN5, coinVolume );
			break;
		case 5:
			SoundManager.instance.PlayFX( (int)SOUNDFX.SCOIN6, coinVolume );
			break;
		case 6:
			SoundManager.instance.PlayFX( (int)SOUNDFX.SCOIN7, coinVolume );
			break;
		case 7:
			SoundManager.instance.PlayFX( (int)SOUNDFX.SCOIN8, coinVolume );
			break;
		case 8:
			SoundManager.instance.PlayFX( (int)SOUNDFX.SCOIN9, coinVolume );
			break;
		case 9:
			SoundManager.instance.PlayFX( (int)SOUNDFX.SCOIN10, coinVolume );
			break;
		case 10:
			SoundManager.instance.PlayFX( (int)SOUNDFX.SCOIN11, coinVolume );
			break;
		case 11:
			SoundManager.instance.PlayFX( (int)SOUNDFX.SCOIN12, coinVolume );
			break;
		case 12:
			SoundManager.instance.PlayFX( (int)SOUNDFX.SCOIN13, coinVolume );
			break;
		}
	}
}
