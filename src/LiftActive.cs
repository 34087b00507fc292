/*
 * Runs a timed camera sequence. DisableObjects acts once while active is true: it stops the
 * animators, shows the scene camera at the first position and plays a sound. After two seconds
 * every target animator gets Active set to true and the camera moves to the second position. Three
 * seconds later the camera turns off. PlayerPassed sets Active back to false and sets
 * playerPassed, which L4_script polls.
 */
using UnityEngine;
using System.Collections;

public class LiftActive : MonoBehaviour {
    
	[Header("Objects To Perform Action")]
	public GameObject[] ObjectToAction;
	public Animator[] anim;
	public bool active;
	[Space]
	public GameObject sceneCam;
	public Transform[] camPosition;

    public bool playerPassed;

	void DisableObjects()
	{
		// Clearing active below makes any later call do nothing.
		if (active == true) 
		{
			for (int i = 0; i < anim.Length; i++) {
				anim [i].enabled = false;
			}

			sceneCam.transform.position = camPosition[0].position;
        	sceneCam.transform.eulerAngles = camPosition[0].eulerAngles;
       		sceneCam.SetActive(true);

            print("Disable Object In Script");
			active = false;
			StartCoroutine (DelayDeactivate (2f));
			GetComponent<AudioSource>().Play();
		}
	}


	IEnumerator DelayDeactivate(float time){

		yield return new WaitForSeconds (time);

        for (int i = 0; i < ObjectToAction.Length; i++)
        {
            ObjectToAction[i].GetComponent<Animator>().SetBool("Active", true);
        }

		sceneCam.transform.position = camPosition[1].position;
        sceneCam.transform.eulerAngles = camPosition[1].eulerAngles;

		StartCoroutine (ActivateObjects (3f));
	}

	IEnumerator ActivateObjects(float time)
	{
		yield return new WaitForSeconds (time);


        sceneCam.SetActive(false);
	}


    public void PlayerPassed()
    {
        print("Player Passed ");
        for (int i = 0; i < ObjectToAction.Length; i++)
        {
            ObjectToAction[i].GetComponent<Animator>().SetBool("Active", false);
        }
        playerPassed = true;
    }
}
