/*
 * Tracks a group of breakable stones kept as this object's children. Picking up the key switches
 * the player to the mining tool. Once no children remain, Update marks the group done, removes the
 * tool and turns off this object's box collider.
 */
using UnityEngine;
using Invector.CharacterController;

public class Rocks_Manager : MonoBehaviour
{
	public bool toolPicked = false;
	public int totalStones;
	[Space]
	public bool done = false;

	// Use this for initialization
	void Start ()
	{
		totalStones = transform.childCount - 1;
	}

	// Update is called once per frame
	void Update ()
	{
		// The check is skipped while time is stopped, and done makes the finishing step run only
		// once.
		if (Time.timeScale > 0)
			if (!done) {
				if (transform.childCount <= 0) {
					done = true;
					ThirdPersonController.instance.Disable_Mining_Tool ();
					GetComponent<BoxCollider> ().enabled = false;
				}
			}
	}

	public void KeyPickedUp ()
	{
		toolPicked = true;
		ThirdPersonController.instance.Change_Mining_Tool ();
		Level_Manager.instance.ShowMsgBanner ("Now I Can Break The Stones To Clear My Way");
	}

	public void MiningComplete ()
	{
		Destroy (this);
	}
}
