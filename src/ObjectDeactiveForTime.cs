/*
 * Runs a one-time sequence that takes a set of objects away for a limited window and shows the
 * time left on a slider. DisableObjects is private, so outside code reaches it through Unity
 * messaging. When it is called with active set, it stops the animators, frames sceneCam and plays
 * a sound, then hides the objects 2 s later. After 5 more seconds it drops the camera and starts
 * the slider and a switchofTime timer, and when that timer ends the objects and animators return
 * unless PlayerPassed was called.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Invector.CharacterController;

public class ObjectDeactiveForTime : MonoBehaviour
{
    
    [Header("Objects To Disable")]
    public GameObject[] ObjectToDeactive;

    public Animator[] anim;

    public bool active;

    public float switchofTime;

    public Slider decremnt;


    [Space]
    public GameObject sceneCam;
    public Transform camPosition;

    public bool playerPassed;

    void Awake()
    {
        for(int i=0; i < ObjectToDeactive.Length ;i++)
        {
            ObjectToDeactive[i].SetActive(true);
        }
    }

    void FixedUpdate()
    {
        if (decremnt.gameObject.activeInHierarchy)
        {
            // Drains the full slider range over switchofTime seconds. With maxValue 1,
            // switchofTime 10 and fixedDeltaTime 0.02, each step removes 0.002, reaching 0 after
            // 500 steps.
            decremnt.value -= decremnt.maxValue / (switchofTime) * Time.fixedDeltaTime;
        }
    }

    void DisableObjects()
    {
        if (active)
        {
           foreach(Animator animation in anim)
            {
                animation.enabled = false;
            }
           
            sceneCam.transform.position = camPosition.position;
            sceneCam.transform.eulerAngles = camPosition.eulerAngles;
            sceneCam.SetActive(true);

            print("Disable Object In Script");
            active = false;
            // The 5 s argument is the second wait; the first wait before hiding is fixed at 2 s.
            StartCoroutine(DelayDeactivate(5f));

            GetComponent<AudioSource>().Play();
        }
    }

    IEnumerator DelayDeactivate(float time)
    {

        yield return new WaitForSeconds(2);

        for(int i =0;i<ObjectToDeactive.Length;i++)
        {
            ObjectToDeactive[i].SetActive(false);
        }
        yield return new WaitForSeconds(time);

        sceneCam.SetActive(false);

        StartCoroutine(ActivateObjects(switchofTime));
        decremnt.gameObject.SetActive(true);
    }

    IEnumerator ActivateObjects(float time)
    {
       
        yield return new WaitForSeconds(time);

        // active stays false, so later DisableObjects calls do nothing unless something sets it
        // true again.
        active = false;

        if (!playerPassed)
        {
            for(int i=0;i<ObjectToDeactive.Length;i++)
            {
                ObjectToDeactive[i].SetActive(true);
            }

            foreach(Animator animation in anim)
            {
                animation.enabled = true;
            }
            decremnt.gameObject.SetActive(false);
        }

    }

    public void PlayerPassed()
    {
        print("Player Passed ");
        playerPassed = true;
    }
}
