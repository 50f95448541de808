/*
 * Start finds every BlinkingPlat and sets banner A opaque and banner B clear. While the player is
 * in BURST, okTimer counts to one second and then makes B opaque; a jump press does the same and
 * sets lastCondition. After that, once okTimer reaches 1 with B visible, B is cleared, every
 * platform's vanishTimer is set to 1 and the script disables itself.
 */
using UnityEngine;

/// <summary>
/// Tutorial prompt: banner A is shown first, banner B blinks while the player is in BURST, and a
/// jump makes the blinking platforms vanish.
/// </summary>
public class TutorialBlink : MonoBehaviour {

    Vector3 pos;
    Object[] blinkObj;
    BlinkingPlat blink;
    public GameObject bankA, bankB;
    public float maxTimer;
    /// <summary>
    /// One Color is reused for both banners; after Start it holds banner B's color.
    /// </summary>
    private Color alpha;
    private float okTimer = 0f;
    private bool lastCondition; 

	// Use this for initialization
	void Start () {
        
        blinkObj = FindSceneObjectsOfType(typeof(BlinkingPlat));
        okTimer = 0f;
        lastCondition = false;
        alpha = bankA.renderer.sharedMaterial.color;
        alpha.a = 1f;
        bankA.renderer.sharedMaterial.color = alpha;
        alpha = bankB.renderer.sharedMaterial.color;
        alpha.a = 0f;
        bankB.renderer.sharedMaterial.color = alpha;
	}
	
	void FixedUpdate () {

        if(PlayerStateMaster.instance.currentState.Name == PlayerStateMaster.BURST)//disabled
        {
            if (bankA.renderer.sharedMaterial.color.a >= 1f)
            {
                alpha.a = 0f;
                bankA.renderer.sharedMaterial.color = alpha;
            }

            if (okTimer >= 1f)
            {
                if (bankB.renderer.sharedMaterial.color.a < 1f)
                {
                    alpha.a = 1f;
                    bankB.renderer.sharedMaterial.color = alpha;
                }
                okTimer = 0f;
            }
            else
            {
                okTimer += Time.deltaTime;
            }

            // Only an exact raw value of 1 counts as a jump.
            if (Input.GetAxisRaw("Jump") == 1f)
            {
                if (bankB.renderer.sharedMaterial.color.a < 1f)
                {
                    alpha.a = 1f;
                    bankB.renderer.sharedMaterial.color = alpha;
                }
                lastCondition = true;
            }
        }

        if (lastCondition)
        {
            if (okTimer >= 1f)
            {
                // B was made opaque when lastCondition was set, so this passes on the first step
                // that okTimer reaches 1.
                if (bankB.renderer.sharedMaterial.color.a > 0f)
                {
                    alpha.a = 0f;
                    bankB.renderer.sharedMaterial.color = alpha;
                    for (int i = 0; i < blinkObj.Length; i++)
                    {
                        // The cast always succeeds, since the array holds only BlinkingPlat
                        // objects.
                        blink = blinkObj[i] as BlinkingPlat;
                        blink.vanishTimer = 1f;
                    }
                    this.enabled = false;   
                }
            }
            else if (PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.BURST)
            {
                // In BURST the block above has already advanced okTimer this step.
                okTimer += Time.deltaTime;
            }
        }
	}
}
