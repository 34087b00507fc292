using UnityEngine;

public class DetectTriggerMessage : MonoBehaviour 
{
	// Set message if want to show a custom message else it's covered by stc messages from level manager itself and just empty this gameobject
	public string msg = string.Empty;		

	int index;
	public bool done;

    /// <summary>
    /// Fires once, when the player leaves the zone, then turns itself off.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player") && !done && gameObject.activeInHierarchy)
        {
			done = true;

			// With no custom text, the next entry in Level_Manager's message sequence is shown,
			// and its index moves forward by one.
			if(msg == string.Empty)
			{
				Level_Manager.instance.ShowMsgBanner();
			}
			else
			{
				Level_Manager.instance.ShowMsgBanner(msg);
			}

			gameObject.SetActive(false);
        }
    }
}
