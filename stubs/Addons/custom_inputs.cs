// Stands in for custom_inputs, the outside input-manager add-on (remappable keys and its own menu); only SetMenu is called.
using UnityEngine;

public class custom_inputs : MonoBehaviour
{
	public bool menuOn;

	public void SetMenu(bool on)
	{
		menuOn = on;
	}
}
