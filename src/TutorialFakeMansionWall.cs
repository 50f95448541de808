/*
 * When a Player-tagged collider enters, hides the fake wall and then this trigger object.
 */
using UnityEngine;

public class TutorialFakeMansionWall : MonoBehaviour 
{
	public GameObject fakeWall;

	public void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player")
		{
			fakeWall.SetActiveRecursively(false);
			gameObject.SetActiveRecursively(false);
		}
	}
}
