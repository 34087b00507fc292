/*
 * Deactivates its own object the first time a Player-tagged collider leaves the trigger, and sets
 * the public done flag that the level scripts poll.
 */
using UnityEngine;

public class DetectTrigger : MonoBehaviour 
{
	public bool done;

    void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player") && !done && gameObject.activeInHierarchy)
        {
			done = true;

			gameObject.SetActive(false);
        }
    }
}
