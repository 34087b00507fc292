/*
 * Turns on ObjectToActive and plays a sound each time DisableObjects is messaged, then turns off
 * ObjectToDeactive after Coroutinetime seconds. Awake makes those start active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ObjectDisablerAnimate : MonoBehaviour
{

    [Header("Objects To Disable")]
    public GameObject[] ObjectToDeactive;

    [Header("Objects To Enable")]
    public GameObject[] ObjectToActive;

   
    public float Coroutinetime;
   
    
    void Awake()
    {
        for (int i = 0; i < ObjectToDeactive.Length; i++)
        {
            ObjectToDeactive[i].SetActive(true);
        }
    }

    /// <summary>
    /// No guard flag here, so every call starts another delayed deactivation and replays the sound.
    /// </summary>
    void DisableObjects()
    {
      
            for (int i = 0; i < ObjectToActive.Length; i++)
            {
                ObjectToActive[i].SetActive(true);
            }
        StartCoroutine(DelayDeactivate(Coroutinetime));

        GetComponent<AudioSource>().Play();
        
    }

    IEnumerator DelayDeactivate(float time)
    {
        yield return new WaitForSeconds(time);

        for (int i = 0; i < ObjectToDeactive.Length; i++)
        {
            ObjectToDeactive[i].SetActive(false);
        }
        yield return new WaitForSeconds(2);
    }
}
