/*
 * Sits on an enemy body part and turns trigger hits into reactions on the enemy's root
 * ZALNEBEXEnemyScripts. Awake finds that root by climbing the parents. It also takes the root
 * player's transform as the look target for a head part. A hit counts only if the collider is
 * tagged PlayerBody and its root carries an Animator. The collider's name then picks a branch.
 * That branch disables the collider, passes a reaction code with the collider's name and tag to
 * the root, and plays a clip looked up by name in the SoundManager.
 */
using UnityEngine;

namespace ZALNEBEX {
	[AddComponentMenu("ZALNEBEX/EnemyBodyPart")]
	public class EnemyBodyPart : MonoBehaviour {

		ZALNEBEXEnemyScripts rootParent;
		Collider collider;

		[Tooltip("Check this if the GameObject is Head")]
		public bool isHead = false;
		[HideInInspector]
		public Transform playerHead;

		bool resetCollider;
		
		// Use this for initialization
		void Awake ()
		{

		Transform mine = transform;
		// Climbs at most 20 levels to the first object with ZALNEBEXEnemyScripts, so a body part
		// must sit within that depth under it.
		for (int i = 0; i < 20; i++) {
			if (mine.GetComponent<ZALNEBEXEnemyScripts> () == null) {
				mine = mine.parent;
			} else {
				break;
			}
		}

		rootParent = mine.GetComponent<ZALNEBEXEnemyScripts> ();
		// The root's player must already be assigned by this point. Any serialized value of
		// playerHead is replaced here.
		playerHead = rootParent.player.transform;
		collider = GetComponent<Collider> ();
		}

		void Start()
		{
		
		}

		// Update is called once per frame
		void Update ()
		{
		if (collider.enabled == true) {

			resetCollider = false;

		}

		if (collider.enabled == false) {

			resetCollider = true;

		}

		if (resetCollider == true) {

			resetCollider = false;

		}

			// The head turns toward playerHead every frame only while the root's lookAtPlayer is
			// true. playerHead is the root's player, handed on in Awake.
			if (isHead == true && rootParent.lookAtPlayer == true) {
				transform.LookAt (playerHead);
			}

		}
		void ResetCollider ()
		{
			collider.enabled = true;
		}

		void OnTriggerEnter (Collider other)
		{

		// Every branch below sits inside this tag check, so weapon colliders must also be tagged
		// PlayerBody.
		if (other.transform.root.GetComponent<Animator> () != null  && other.tag == "PlayerBody") {

			if (other.name == "LeftHand" && other.tag == "PlayerBody") 
			{

				Debug.Log (other.name + "-- Triggered on --" + transform.name);
                // Disabling the hitting collider stops the same contact from firing again, and
                // nothing in this script turns it back on.
                other.GetComponent<Collider>().enabled = false;
                // Codes are 100, 101 or 102, set branch by branch: LeftHand and every B weapon
                // send 101, and rightFoot_trigger and DaggerC send 102.
                rootParent.SetReaction(101, other.name, other.tag);
				//Sound
				PlaySound ("Punch");

			}

			if (other.name == "RighteHand" && other.tag == "PlayerBody") 
			{

                    
				Debug.Log (other.name + "-- Triggered on --" + transform.name);
                other.GetComponent<Collider>().enabled = false;
                rootParent.SetReaction(100, other.name, other.tag);
                //Sound
                PlaySound("Punch");

			}

			// Names are compared exactly, so each collider must be named as written here,
			// RighteHand included.
			if (other.name == "rightFoot_trigger" ) 
			{

					Debug.Log(other.name + "-- Triggered on --" + transform.name);
					other.GetComponent<Collider>().enabled = false;
					rootParent.SetReaction(102, other.name, other.tag);
					//Sound
					PlaySound("Punch");

			}

			if (other.name == "DaggerA") 
			{

					other.GetComponent<Collider>().enabled = false;
					rootParent.SetReaction(100, other.name, other.tag);
					//Sound
					PlaySound("DaggerA");

			}

			if (other.name == "DaggerB") 
			{

					other.GetComponent<Collider>().enabled = false;
					rootParent.SetReaction(101, other.name, other.tag);
					//Sound
					PlaySound("DaggerB");

			}

			if (other.name == "DaggerC") 
			{

					other.GetComponent<Collider>().enabled = false;
					rootParent.SetReaction(102, other.name, other.tag);
					//Sound
					PlaySound("DaggerC");

			}

			// ShovelA and both crowbars play the ShovelB clip.
			if (other.name == "ShovelA") 
			{

				other.GetComponent<Collider>().enabled = false;
				rootParent.SetReaction(100, other.name, other.tag);
				//Sound
				PlaySound("ShovelB");

			}

			if (other.name == "ShovelB") 
			{

				other.GetComponent<Collider>().enabled = false;
				rootParent.SetReaction(101, other.name, other.tag);
				//Sound
				PlaySound("ShovelB");

			}

			if (other.name == "CrowbarA") 
			{

			other.GetComponent<Collider>().enabled = false;
			rootParent.SetReaction(100, other.name, other.tag);
			//Sound
			PlaySound("ShovelB");

			}

			if (other.name == "CrowbarB") 
			{

			other.GetComponent<Collider>().enabled = false;
			rootParent.SetReaction(101, other.name, other.tag);
			//Sound
			PlaySound("ShovelB");

			}

			if (other.name == "BaseBallA") 
			{

				other.GetComponent<Collider>().enabled = false;
				rootParent.SetReaction(100, other.name, other.tag);
				//Sound
				PlaySound("BaseballSwing");

			}

			if (other.name == "BaseBallB") 
			{

				other.GetComponent<Collider>().enabled = false;
				rootParent.SetReaction(101, other.name, other.tag);
				//Sound
				PlaySound("BaseballSwing");

			}
		}

		}

		void PlaySound(string name)
		{

			// The SoundManager is found by name on each hit. If several clips share the requested
			// name, every one of them plays.
			MeeleeSounds sounds = GameObject.Find("SoundManager").GetComponent<MeeleeSounds>();

			for (int i = 0; i < sounds.audioClips.Length; i++) {
				if (sounds.audioClips [i].name == name) {
					sounds.aud.PlayOneShot (sounds.audioClips [i].clip);
				}
			}

		}
	}
}
