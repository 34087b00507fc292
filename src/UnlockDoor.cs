/*
 * Counts keys for a door. Awake sets totalKeys to the number of children under keys. KeyPickedUp
 * adds one key and shows a message. OpenDoor plays the animation, disables the Animator and plays
 * the sound once enough keys are held.
 */
using UnityEngine;

public class UnlockDoor : MonoBehaviour {
    AnimationClip dooropenandclose;
    public AudioClip Celldooropensound;
    GameObject door;
	[Header("Total Keys Req To Unlock This Door")]
	public int totalKeys;
	[Header("Total Keys Accquired")]
	public int keysAccquired;
  	public Transform keys;
	public Animator anim;
    public bool closed = true;
	public bool readyToUnlock
	{
		get
		{
			// If keys has no children, totalKeys is 0 and the door is ready from the start.
			return keysAccquired>=totalKeys;
		}
	}
	void Awake()
	{
		totalKeys = keys.childCount;
	}
    void OpenDoor()
    {
		// Clearing closed makes the door open at most once.
		if (closed && readyToUnlock) {
			print ("Open Door In Script");
			closed = false;
			if (GetComponent<Animation> ()) {
				GetComponent<Animation> ().Play ();
			}
			if (anim) {
				anim.enabled = false;
			}
			GetComponent<AudioSource> ().PlayOneShot (Celldooropensound);
		}
    }

	public void KeyPickedUp()
	{
		keysAccquired++;
		if (readyToUnlock) {
			Level_Manager.instance.ShowMsgBanner ("Now I Can Unlock The Door");
		} else {
			Level_Manager.instance.ShowMsgBanner ("I Have Found A Key");
		}
	}
}
