/*
 * Turns enemy limbs that enter this body part's trigger into hits on the player. Awake caches the
 * root player script and the sound list. OnTriggerEnter finds the enemy that owns the collider,
 * picks a reaction code from the limb's name and passes it with the enemy's damage to SetReaction,
 * and PlaySound plays the matching clip.
 */
using UnityEngine;
using ZALNEBEX;

namespace ZALNEBEX{
[AddComponentMenu("ZALNEBEX/PlayerBodyPart")]
public class PlayerBodyPart : MonoBehaviour {


	
	private ZALNEBEXPlayerScripts rootParent;
	public Collider collider;
	private bool resetCollider;
	
	private int attackDamage;
    private MeeleeSounds sounds;

    public bool useDebug = false;
	// Use this for initialization
	void Awake () {
        // The player script must be on the hierarchy's root object, because isDead and SetReaction
        // come from it.
        rootParent = transform.root.GetComponent<ZALNEBEXPlayerScripts>();
		collider = GetComponent<Collider>();
        // A scene object named SoundManager with MeeleeSounds must exist; it is found once here.
        sounds = GameObject.Find("SoundManager").GetComponent<MeeleeSounds>();
	}
	
	/// <summary>
	/// Walks up at most 20 parents looking for the enemy script; if none is found, t ends null.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		Transform t = other.transform;
		
		//get the parent Game Object Attached to either a gun, weapon, humanoid, etc.
		
		for(int i =0; i < 20; i++) {
			
			if(t != null) {
				if(t.GetComponent<ZALNEBEXEnemyScripts>() != null) {
					break;
				
				}else {
					t = t.parent;
				}
			}
			
		}
		
		if(useDebug && t != null)Debug.Log(t.name);
		
		// A dead player ignores every hit, so no reaction or sound fires.
		if(!rootParent.isDead) {

			if(useDebug)Debug.Log ("Player is Attacking");
            // The branch is chosen by the collider's exact name; each active branch disables that
            // limb's collider so it cannot hit again until something re-enables it, and sends its
            // own reaction code.
            if (other.name ==  "LeftHand")
            {
                int damage = t.GetComponent<ZALNEBEXEnemyScripts>().enemyAttackDamage;
                if (useDebug) Debug.Log("PlayerTrigger: " + other.name);
                other.GetComponent<Collider>().enabled = false;
                rootParent.SetReaction(901, other.name, damage);
                PlaySound("Punch");
            }

            if (other.name == "RighteHand")
            {
                int damage = t.GetComponent<ZALNEBEXEnemyScripts>().enemyAttackDamage;
                if (useDebug) Debug.Log("PlayerTrigger: " + other.name);
                other.GetComponent<Collider>().enabled = false;
                rootParent.SetReaction(900, other.name, damage);
                PlaySound("Punch");
            }

            if (other.name == "leftFoot_trigger")
            {

            }

            if (other.name == "RightToe_End")
            {
                int damage = t.GetComponent<ZALNEBEXEnemyScripts>().enemyAttackDamage;
                if (useDebug) Debug.Log(other.name);
                other.GetComponent<Collider>().enabled = false;
                rootParent.SetReaction(902, other.name, damage);
                PlaySound("Punch");
            }

        }
	
		
	}

    private void PlaySound(string name)
    {
        // Every clip with a matching name plays, so duplicate names all sound; if no name matches,
        // nothing plays.
        foreach (SoundType sound in sounds.audioClips)
        {
            if (sound.name == name)
            {
                sounds.aud.PlayOneShot(sound.clip);
            }
        }
    }
}
}
