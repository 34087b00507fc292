/*
 * Drives a five-step level as a chain of objectives polled every frame. Start places the player at
 * the pose of child 0, turns on the player, camera and UI, and shows objective 0. Update checks
 * only the first unfinished entry of objectives, reading its flag from the matching Activities
 * component. When that flag flips, the last HUD message is cleared, the next objective text is
 * shown and the next activity is enabled. Once all five are set, LevelComplete runs once and flags
 * Level_Changer after three seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class L4_script : MonoBehaviour
{
    /// <summary>
    /// Supplies the player, camera, UI objects and message banner used by Start and Update.
    /// </summary>
    public Level_Manager parent;
    public bool[] objectives;
    public GameObject[] Activities;

    bool lvlcomp;

    void Start ()
    {
        // Child 0 of this object marks the spawn pose; it must exist, or GetChild throws.
        parent.Player.transform.position = this.transform.GetChild(0).position;
        parent.Player.transform.rotation = this.transform.GetChild(0).rotation;
        parent.Player.SetActive(true);
        parent.PlayerCamera.SetActive(true);
        parent.PlayerUI.SetActive(true);
		Show_Objective (0);
        parent.ShowMsgBanner();
    }

	void Update ()
	{
        if (Time.timeScale > 0)
        {
            // While the level timer is not above zero, no objective is checked for that frame.
            if (!(Level_Changer.time > 0))
            {
                Level_Changer.levelfailed = 0;
                return;
            }

            // Because of the else-if chain, only one objective is polled per frame, so Activities
            // must be ordered to match objectives.
            if (!objectives[0])
            {
                objectives[0] = Activities[0].GetComponent<DetectTrigger>().done;
                if (objectives[0])
                {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed - 1);
					Show_Objective (1);
                    parent.ShowMsgBanner();
                }
            }
            else if (!objectives[1])
            {
				objectives [1] = Activities [1].GetComponent<ObjectDisabler> ().TaskComplete;
				if (objectives [1]) {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed - 1);
					parent.ShowMsgBanner ();
					Show_Objective (2);
					Activities [2].SetActive (true);
				}
            }

            else if (!objectives[2])
            {
				objectives [2] = Activities [2].GetComponent<DetectTrigger> ().done;
				if (objectives [2]) {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed - 1);
					Show_Objective (3);
					parent.ShowMsgBanner ();
					Activities [3].SetActive (true);
				}
            }
            else if (!objectives[3])
            {
				objectives [3] = Activities [3].GetComponent<LiftActive> ().playerPassed;
				if (objectives [3]) {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed - 1);
					Show_Objective (4);
					parent.ShowMsgBanner ();
					Activities [4].SetActive (true);
				}
            }
            else if (!objectives[4])
            {
				objectives [4] = Activities [4].GetComponent<DetectTrigger> ().done;
				if (objectives [4]) 
                {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed - 1);
                }
            }
            else if(!lvlcomp)
            {
                lvlcomp = true;
				StartCoroutine (LevelComplete (3f));
            }
        }
	}


	void Show_Objective(int index){
		HUDController.instance.SetMessage (Level_Manager.Objectives[Level_Manager.levels, index], HUDController.instance.messageUsed);
	}

    private IEnumerator LevelComplete(float time)
    {
        yield return new WaitForSeconds(time);
        Level_Changer.LevelComplete = true;
    }
}
