using UnityEngine;

/// <summary>
/// A vapour floor block (tag "VaporFloor") that Mist shoots. Once vanish is set it bursts into a
/// pooled VAPORBRICK effect and stops being solid and drawn, so Mist no longer targets it.
/// </summary>
public class VaporCollider : MonoBehaviour
{
	public bool vanish;

	void Update()
	{
		if (vanish)
		{
			vanish = false;
			if (ParticleManager.instance != null)
			{
				ParticleManager.instance.CallPoolTypeFX(FXID.VAPORBRICK, transform.position);
			}
			collider.enabled = false;
			// Child 0 holds the renderer Mist checks for visibility.
			transform.GetChild(0).renderer.enabled = false;
		}
	}
}
