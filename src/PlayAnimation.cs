/*
 * AniamtionFunction is private, so it is reached through Unity messaging. With an Animator it
 * enables the animator, plays the optional sound, and for a statue turns on obj's first child
 * after 5 s. Otherwise it plays the legacy Animation and stops it 5 s later through Invoke.
 */
using UnityEngine;
using System.Collections;


public class PlayAnimation : MonoBehaviour
{
    public GameObject obj;
    public Animator anim;
    public Animation animate;

    public AudioClip audioClip;
    public bool Statue;

    void AniamtionFunction()
    {
        if(anim)
        {
            anim.enabled = true;
            if (audioClip)
            {
               GetComponent<AudioSource>().PlayOneShot(audioClip);
            }
            if (Statue)
            {
                StartCoroutine(StatueFire(5));
            }
        }
        else if (animate)
        {
            animate.Play();
            if (audioClip)
            {
                GetComponent<AudioSource>().PlayOneShot(audioClip);
            }
            Invoke("ResetAnimation", 5);
        }       
    }

    IEnumerator StatueFire(float time)
    {
        yield return new WaitForSeconds(time);
        obj.transform.GetChild(0).gameObject.SetActive(true);
    }

    public void ResetAnimation()
    {
        if(animate)
        {
            animate.Stop();
            print("Reset");
        }
    }
}
