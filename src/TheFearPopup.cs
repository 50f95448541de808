/*
 * After a random delay, slides this object from its start point to the start point plus direction
 * over about a second. It plays a sound if visible and updates achievement stats while fully out.
 * Once the player comes within maxRad, it slides back to initPos.
 */
using UnityEngine;
using System;

public class TheFearPopup : MonoBehaviour 
{
	public float maxRad;
	public float minTimer, maxTimer;
	public Vector2 direction;
	
	private float timer;
	private Vector3 initPos , finalPos;
	private float lerpTimer;
	public float zRot;

	private Vector2 thisPos, playerPos;
	private bool disapear;

	public bool  useRotation, showRadius;
	private bool soundOnce;
	private Renderer childRender;
	// Use this for initialization
	void Awake () 
	{
		timer = UnityEngine.Random.Range(minTimer,maxTimer);
		initPos = transform.position;
		finalPos = new Vector3(initPos.x+direction.x,initPos.y+direction.y,initPos.z);
		lerpTimer = 0;
		childRender = GetComponentInChildren<Renderer>();
	}

	void Start()
	{
		if(!useRotation)
		{
			// With useRotation off, the rotation is replaced by zRot about z.
			transform.localEulerAngles = new Vector3(0,0,zRot);
		}
	}
	
	void FixedUpdate () 
	{
		if(timer <= 0f)
		{
			if(!disapear)
			{
				if(lerpTimer < 1f)
				{
					lerpTimer += Time.deltaTime;
					transform.position = Vector3.Lerp(initPos,finalPos,lerpTimer);

					if(SoundManager.instance != null)
					{
						if(!soundOnce && childRender.isVisible)
						{
							SoundManager.instance.PlayFX((int)SOUNDFX.SNEAKUP,.3f);
						}

						// Set on the first step with a SoundManager even when the object is not
						// visible, so the sound is only tried on that step.
						soundOnce = true;
					}
				}
				else
				{
					if(AchievementManager.instance != null)
					{
						// Runs on every physics step while the object stays fully out and the
						// player is outside maxRad.
						ApplyAchievement();
					}
				}
				thisPos = new Vector2(transform.position.x,transform.position.y);
				playerPos = new Vector2(PlayerStateMaster.instance.transform.position.x,PlayerStateMaster.instance.transform.position.y);

				if(Vector2.Distance(thisPos,playerPos) <= maxRad)
				{
					disapear = true;
					lerpTimer = 0f;
				}
			}
			else
			{
				if(lerpTimer < 1f)
				{
					lerpTimer += Time.deltaTime;
					// Lerping from the current position with a growing factor eases the object
					// back, landing on initPos once lerpTimer reaches 1.
					transform.position = Vector3.Lerp(transform.position,initPos,lerpTimer);
				}
			}

		}
		else
		{
			timer -= Time.deltaTime;
		}
	}

	void OnDrawGizmos()
	{
		if(showRadius)
		{
			Gizmos.DrawSphere(transform.position,maxRad);
		}
	}

	void ApplyAchievement()
	{
		string lvl = Application.loadedLevelName;
		AchievementManager.SetAchievementStat("HOODYFIRST",1);
		switch(lvl)
		{
		case "Tutorial1":
			AchievementManager.SetAchievementStat("HOODY1",1);
			break;
		case "Level1-7":
			AchievementManager.SetAchievementStat("HOODY2",1);
			break;
		case "Level1-13":
			AchievementManager.SetAchievementStat("HOODY3",1);
			break;
		case "Level1-15":
			AchievementManager.SetAchievementStat("HOODY4",1);
			break;
		case "Level2-6":
			AchievementManager.SetAchievementStat("HOODY5",1);
			break;
		case "Level2-10":
			AchievementManager.SetAchievementStat("HOODY6",1);
			break;
		case "Level3-9":
			AchievementManager.SetAchievementStat("HOODY7",1);
			break;
		}
		isAchievementComplete();
	}
	private void isAchievementComplete()
	{
		AchievementManager.CheckAllHoodie();
	}
}
