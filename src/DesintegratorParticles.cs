/*
 * Animates a burst of debris pieces, each child renderer's object drifting mostly downward along
 * its own random direction while spinning. The shared speed grows every frame. The whole object
 * destroys itself after a random lifetime between minKillTimer and maxKillTimer.
 */
using UnityEngine;

public class DesintegratorParticles : MonoBehaviour {
    private GameObject[] part;
    private Vector2[] directionArr;
    private Vector3 tempPos;
    private float[] rotationSpeed;
    public bool startDeath;
    public float speed = 0.01f;
    public const float speedModifier = 0.01f;

    public float maxRotation = 3;
    public float minRotation = 1 ;

    public float maxKillTimer;
    public float minKillTimer;
    private float killTimer;

	void Start () 
	{
        Renderer[] rendArr = GetComponentsInChildren<Renderer>();
        part = new GameObject[rendArr.Length];
        directionArr = new Vector2[rendArr.Length];
        rotationSpeed = new float[rendArr.Length];
        for (int i = 0; i < part.Length; i++)
        {
            part[i] = rendArr[i].gameObject;
            // The x spread is within ±0.1 and y lies between -0.5 and -1.2, so pieces fall with
            // little sideways drift.
            directionArr[i] = new Vector2(Random.Range(-0.1f, 0.1f), Random.Range(-0.5f, -1.2f));
            rotationSpeed[i] = Random.Range(minRotation, maxRotation);
        }

        killTimer = Random.Range(minKillTimer,maxKillTimer);
	}

	void Update () 
    {
        if (killTimer <= 0f)
        {
            Destroy(gameObject);
        }
        else
        {
            for (int i = 0; i < part.Length; i++)
            {
                tempPos = part[i].transform.position;
                // Movement is per frame, not scaled by time. With a y direction of -1, a piece
                // moves -0.01 on the first frame and -0.02 on the next, since speed gains
                // speedModifier each frame.
                tempPos.y += directionArr[i].y * speed;
                tempPos.x += directionArr[i].x * speed;
                part[i].transform.position = tempPos;

                // Pieces drifting right spin positive about z; all others spin negative.
                if (directionArr[i].x > 0)
                {
                    part[i].transform.Rotate(0, 0, rotationSpeed[i]);
                }
                else
                {
                    part[i].transform.Rotate(0, 0, -rotationSpeed[i]);
                }
            }

            killTimer -= Time.deltaTime;
            speed += speedModifier;
        }

	}
}
