/*
 * When any collider leaves this trigger, it deactivates the listed objects only if that collider
 * is tagged Player, then sends PlayerPassed upward and destroys its own object.
 */
using UnityEngine;

public class DeactiveComponents : MonoBehaviour 
{
	[Header("Objects To Deactive At Trigger Exit")]
	public GameObject[] objects;

	void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			for(int i = 0; i < objects.Length; i ++)
			{
				objects[i].SetActive(false);
			}
		}

		SendMessageUpwards("PlayerPassed");

		Destroy(this.gameObject);
	}
}
