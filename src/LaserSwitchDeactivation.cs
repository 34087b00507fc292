/*
 * Gates a laser behind a number of pickups, where the number needed equals the child count of the
 * keys transform. KeyPickedUp adds one to the count on each call and shows a banner that depends
 * on whether enough keys have been gathered. DisableLaser then turns the laser off, swaps the
 * first child's material to unlockedMat, plays this object's AudioSource and clears the closed
 * flag that level scripts poll.
 */
using UnityEngine;

public class LaserSwitchDeactivation : MonoBehaviour 
{
	public GameObject laser;											// Laser that need to be disabled
	public Material unlockedMat;										// Material texture to get changed to green after laser is off

	GameObject door;	
	[Header("Total Keys Req To Unlock This Door")]
	public int totalKeys;
	[Header("Total Keys Accquired")]
	public int keysAccquired;											// Int variable to store total number of keys collected
	public Transform keys;												// Keys parent
	public bool closed = true;

	/// <summary>
	/// keysAccquired &gt;= totalKeys, so pickups beyond the required number keep this true.
	/// </summary>
	public bool readyToUnlock
	{
		get
		{
			return keysAccquired >= totalKeys;
		}
	}

	//---------------------------------------------------------------------------------------------------------------//

	void Awake()
	{
		// Awake overwrites any inspector value of totalKeys. For example, keys with 3 children
		// means 3 pickups are needed.
		totalKeys = keys.childCount;
	}

	//---------------------------------------------------------------------------------------------------------------//

	void DisableLaser()
	{
		// Both conditions must hold. Because closed becomes false inside, the effects below run at
		// most once.
		if(closed && readyToUnlock)
		{
			print("Disable Laser In Script");

			closed = false;

			laser.SetActive(false);

			// The first child must carry a Renderer, and this object must have an AudioSource, or
			// these lines fail.
			Renderer renderer = transform.GetChild(0).GetComponent<Renderer> ();
			renderer.material = unlockedMat;

			GetComponent<AudioSource>().Play();
		}
	}

	//---------------------------------------------------------------------------------------------------------------//

	public void KeyPickedUp()
	{
		// For example, with totalKeys at 2 the first call shows the access-card banner and the
		// second shows the disable-laser banner.
		keysAccquired ++;

		if(readyToUnlock)
		{
			Level_Manager.instance.ShowMsgBanner("Now I Can Disable The Laser");
		}
		else
		{
			Level_Manager.instance.ShowMsgBanner("Yeah I Found An Access Card");
		}
	}
}
