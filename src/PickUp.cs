/*
 * Health pickup that reacts to the first Player-tagged trigger: it hides its first child, adds
 * health to the player controller, plays the clip, and destroys itself once the clip length has
 * passed.
 */
using UnityEngine;
using Invector.CharacterController;
public class PickUp : MonoBehaviour
{
  
   private AudioSource _audioSource;
   public AudioClip _audioClip;
   public GameObject _particle;

    public bool done;

    public float health = 50;

    // Use this for initialization
    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    void OnTriggerEnter(Collider other)
    {
        // done blocks repeat pickups during the delay before destruction; the non-short-circuit &
        // gives the same result on bools.
        if (other.CompareTag("Player") & !done)
        {
            done = true;
            transform.GetChild(0).gameObject.SetActive(false);
            
            ThirdPersonController.instance.currentHealth += health;
            
            _audioSource.PlayOneShot(_audioClip);
           
            Destroy(gameObject,_audioClip.length);
        }
    }
}
