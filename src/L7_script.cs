/*
 * Runs a six-step level whose objectives alternate between doors, triggers and a laser switch,
 * polled one at a time each frame. Start spawns the player at child 0 and shows objective 0. Each
 * completed step shows the next objective in the HUD and on the banner. Steps 0 to 2 also enable
 * Activities[1] to [3], while Activities[4] and [5] are not enabled by this script. The final door
 * clears a message, and the delayed completion flag follows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class L7_script : MonoBehaviour
{
	public Level_Manager parent;
	public bool[] objectives;
	public GameObject[] Activities;
	public GameObject[] Keys;
	public GameObject[] Fire;
	bool lvlcomp;

	void Start ()
	{
		parent.Player.transform.position = this.transform.GetChild(0).position;
		parent.Player.transform.rotation = this.transform.GetChild(0).rotation;
        parent.Player.SetActive(true);
        parent.PlayerCamera.SetActive(true);
        parent.PlayerUI.SetActive(true);
		Show_Objective (0);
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
                // Step 0 is a door, which counts as done once UnlockDoor.closed is false.
                objectives[0] = !Activities[0].GetComponent<UnlockDoor>().closed;

                if (objectives[0] == true)
                {
					// These steps clear the HUD message at index messageUsed, not at messageUsed -
					// 1 as the final step does.
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed);
					Show_Objective (1);
                    parent.ShowObjBanner(1);
					Activities [1].SetActive (true);
                }
            }
            else if (objectives[1] == false)
            {

				objectives [1] = Activities [1].GetComponent<DetectTrigger> ().done;

				if (objectives [1] == true) {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed);
					Show_Objective (2);
                    parent.ShowObjBanner(2);
					Activities [2].SetActive (true);
				}


            }

            else if (objectives[2] == false)
            {

				objectives [2] = Activities [2].GetComponent<DetectTrigger> ().done;

				if (objectives [2] == true) {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed);
					Show_Objective (3);
					parent.ShowObjBanner (3);
					Activities [3].SetActive (true);
				}
            }
            else if (objectives[3] == false)
            {

				objectives [3] = Activities [3].GetComponent<DetectTrigger> ().done;

				if (objectives [3] == true) {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed);
					Show_Objective (4);
					parent.ShowObjBanner (4);
				}
            }
            else if (objectives[4] == false)
            {
				// The laser switch reports through a field also named closed, read inverted in the
				// same way as the doors.
				objectives [4] = !Activities [4].GetComponent<LaserSwitchDeactivation> ().closed;

				if (objectives [4] == true) {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed);
					Show_Objective (5);
					parent.ShowObjBanner (5);
				}
            }
            else if (objectives[5] == false)
            {
				objectives [5] = !Activities [5].GetComponent<UnlockDoor> ().closed;

				if (objectives [5] == true) {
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
	/// <summary>
	/// Sets Level_Changer.LevelComplete after time seconds; the caller passes 3.
	/// </summary>
	private IEnumerator LevelComplete(float time){
		yield return new WaitForSeconds (time);
		Level_Changer.LevelComplete = true;
	}

}
