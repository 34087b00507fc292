/*
 * Runs a four-step level of a trigger, a door, a laser switch and a final door, polling only the
 * first unfinished objective each frame. Start spawns the player at child 0, hides every key, then
 * shows objective 0 and turns back on only Keys[0]. Each completed step except the last shows the
 * next objective in the HUD and on the banner. Steps 1 and 2 also enable Keys[1] and Keys[2], so
 * the keys appear one at a time in step order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class L8_script : MonoBehaviour
{
	public Level_Manager parent;
	public bool[] objectives;
	public GameObject[] Activities;
	public GameObject[] Keys;

	bool lvlcomp;

	void Start ()
	{
		parent.Player.transform.position = this.transform.GetChild(0).position;
		parent.Player.transform.rotation = this.transform.GetChild(0).rotation;
		parent.Player.SetActive(true);
		parent.PlayerCamera.SetActive(true);
		parent.PlayerUI.SetActive(true);

        // Clearing every key first leaves only Keys[0] visible at start, whatever the scene had
        // enabled; Keys needs at least three entries.
        for (int i = 0; i < Keys.Length; i++)
        {
            Keys[i].SetActive(false);
        }

		Show_Objective (0);
		Keys [0].SetActive (true);
	}

	void Update ()
	{
        if (Time.timeScale > 0)
        {

            if (!(Level_Changer.time > 0))
            {
                Level_Changer.levelfailed = 0;
                return;
            }

            if (objectives[0] == false)
            {



                objectives[0] = Activities[0].GetComponent<DetectTrigger>().done;

                if (objectives[0] == true)
                {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed);
					Show_Objective (1);
                    parent.ShowObjBanner(1);
                }
            
			}
            else if (objectives[1] == false)
            {

                // Door and laser steps count as done once their closed field reads false.
                objectives[1] = !Activities[1].GetComponent<UnlockDoor>().closed;

                if (objectives[1] == true)
                {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed);
					Show_Objective (2);
                    parent.ShowObjBanner(2);
					Keys [1].SetActive (true);
                }


            }

            else if (objectives[2] == false)
            {

                objectives[2] = !Activities[2].GetComponent<LaserSwitchDeactivation>().closed;

				if (objectives [2] == true) {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed);
					Show_Objective (3);
					parent.ShowObjBanner (3);
					Keys [2].SetActive (true);
				}
            }
            else if (objectives[3] == false)
            {

                objectives[3] = !Activities[3].GetComponent<UnlockDoor>().closed;

                if (objectives[3] == true)
                {
					// The final step only clears a message; no further objective is shown.
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed - 1);
               
                }
            }
            else if (!lvlcomp)
            {
                // lvlcomp makes the three-second completion coroutine start only once.
                lvlcomp = true;
				StartCoroutine (LevelComplete (3f));
            }
        }
	}


	void Show_Objective(int index){
		HUDController.instance.SetMessage (Level_Manager.Objectives[Level_Manager.levels, index], HUDController.instance.messageUsed);
	}
	private IEnumerator LevelComplete(float time){
		yield return new WaitForSeconds (time);
		Level_Changer.LevelComplete = true;
	}

}
