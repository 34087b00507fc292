/*
 * One-shot cutscene trigger reached by message through the private DisableObjects, which runs only
 * while active is true. It stops anim, frames sceneCam at camPosition, turns on ObjectToActive and
 * plays a sound. Four seconds later it turns off ObjectToDeactive, and after 2 more seconds it
 * hides the camera and sets TaskComplete for other scripts to poll. Awake makes sure the objects
 * to be turned off start out active.
 */
using UnityEngine;
using System.Collections;

public class ObjectDisabler : MonoBehaviour {

    [Header("Objects To Disable")]
    public GameObject[] ObjectToDeactive;

    [Header("Objects To Enable")]
    public GameObject[] ObjectToActive;

    public bool active;

    public GameObject sceneCam;
    public Transform camPosition;

    public Animator anim;

    public bool TaskComplete = false;
    void Awake()
    {
        for (int i = 0; i < ObjectToDeactive.Length; i++)
        {
            ObjectToDeactive[i].SetActive(true);
        }
    }

    void DisableObjects()
    {
        if (active)
        {
            anim.enabled = false;
            sceneCam.transform.position = camPosition.position;
            sceneCam.transform.eulerAngles = camPosition.eulerAngles;
            sceneCam.SetActive(true);

            print("Disable Object In Script");
            active = false;
            for (int i = 0; i < ObjectToActive.Length; i++)
            {
                ObjectToActive[i].SetActive(true);
            }
            StartCoroutine(DelayDeactivate(4f));

            GetComponent<AudioSource>().Play();
        }
    }

    IEnumerator DelayDeactivate(float time)
    {
        yield return new WaitForSeconds(time);

        for (int i = 0; i < ObjectToDeactive.Length; i++)
        {
            ObjectToDeactive[i].SetActive(false);
        }
        yield return new WaitForSeconds(2);

        sceneCam.SetActive(false);
        TaskComplete = true;
    }
}
