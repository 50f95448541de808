/*
 * Turns ambient light black and keeps a spotlight on the player at depth zPos, widening its angle
 * toward maxSpot while the player moves or jumps and narrowing it toward minSpot while idle. The
 * old ambient color returns when the component is destroyed.
 */
using UnityEngine;

public class SpotLight : MonoBehaviour 
{
	public float minSpot, maxSpot;
	public float range;
	private float currentRange;
	Vector3 pos;

	public float intense;

	public int zPos;

	public float lightScale, dimScale;

	Color oldColor;

	void Start()
	{
		oldColor = RenderSettings.ambientLight;
		RenderSettings.ambientLight = new Color( 0, 0, 0, 1 );

		light.range = range;
		// Starts narrow; Update changes the angle by lightScale or dimScale per second.
		currentRange = minSpot;

		pos.x = PlayerStateMaster.instance.transform.position.x;
		pos.y = PlayerStateMaster.instance.transform.position.y;
		pos.z = zPos;
	}

	void Update()
	{
		pos = PlayerStateMaster.instance.transform.position;
		pos.z = zPos;
		transform.position = pos;

		// States not listed here leave the angle unchanged.
		if ( PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.IDLE )
		{
			currentRange -= Time.deltaTime * dimScale;
			if ( currentRange <= minSpot )
				currentRange = minSpot;
		}

		else if ( PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.AIR 
			|| PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.RUN 
			|| PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.JUMP
			|| PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST
			|| PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.OFFBLAST )
		{

			currentRange += Time.deltaTime * lightScale;
			if ( currentRange >= maxSpot )
				currentRange = maxSpot;
		}

		light.spotAngle = currentRange;
	}

	void Sleep()
	{
		RenderSettings.ambientLight = oldColor;
	}

	void OnDestroy()
	{
		Sleep();
	}
}
