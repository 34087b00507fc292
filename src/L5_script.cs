/*
 * Runs a six-step level by polling the first unfinished objective each frame and unlocking the
 * next step when it completes. Start spawns the player at child 0, turns on the first trigger and
 * keeps the second one off. Step 0 shows objective 0 only once its trigger reports done, so the
 * objective text shown runs one step behind the objectives index. Step 3 keeps a box counter built
 * from Puzzle_Checker.Boxes on screen until Puzzle_Checker2 reports the task done. Completing all
 * six steps starts the delayed level-complete flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class L5_script : MonoBehaviour
{

	public Level_Manager parent;
	public bool[] objectives;
	public GameObject[] Activities;
	public GameObject[] PuzzlePlatforms;
	public Text Boxtext;
	public GameObject Keys;
	bool lvlcomp;



	void Start ()
	{
		parent.Player.transform.position = this.transform.GetChild(0).position;
		parent.Player.transform.rotation = this.transform.GetChild(0).rotation;
        parent.Player.SetActive(true);
        parent.PlayerCamera.SetActive(true);
        parent.PlayerUI.SetActive(true);
		// Step 1's trigger stays off until step 0 enables it, so the steps complete in order.
		Activities [0].SetActive (true);
		Activities [1].SetActive (false);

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

            if (!objectives[0])
            {

                // Step 0 reads DetectTriggerMessage, not DetectTrigger, so Activities[0] needs
                // that component.
                objectives[0] = Activities[0].GetComponent<DetectTriggerMessage>().done;


                if (objectives[0])
                {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed - 1);
					Show_Objective (0);
					Activities [1].SetActive (true);
                }
            }
            else if (!objectives[1])
            {

				objectives [1] = Activities [1].GetComponent<DetectTrigger> ().done;


				if (objectives [1]) {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed - 1);
					parent.ShowMsgBanner ();
					Show_Objective (1);
					Activities [2].SetActive (true);
				}
            }

			else if (!objectives[2])
            {


				objectives [2] = Activities [2].GetComponent<DetectTrigger> ().done;


				if (objectives [2]) {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed - 1);
					Show_Objective (2);
                    parent.ShowMsgBanner();

                    // All puzzle platforms appear together when step 2 completes.
                    for (int i = 0; i < PuzzlePlatforms.Length; i++) {
						PuzzlePlatforms [i].SetActive (true);
					}
				}
                
            }
            else if (!objectives[3])
            {

				objectives [3] = Activities [3].GetComponent<Puzzle_Checker2> ().TaskCompleted;

				// The counter box is reactivated and its text rewritten every frame while step 3
				// is pending; with Boxes at 1 it reads Boxes Completed 1 / 2.
				Boxtext.transform.parent.gameObject.SetActive (true);
				Boxtext.text = "Boxes Completed " + Puzzle_Checker.Boxes + " / 2";


				if (objectives [3]) {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed - 1);
					Show_Objective (3);
					// Hiding it here is final, since this branch is never entered again once
					// objectives[3] is set.
					Boxtext.transform.parent.gameObject.SetActive (false);
				}
            }
            else if (!objectives[4])
            {
				objectives [4] = Activities [4].GetComponent<DetectTrigger> ().done;

				if (objectives [4]) {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed - 1);
                    Show_Objective (4);
					Keys.SetActive (true);
				}
            }
            else if (!objectives[5])
            {
				// The door step counts as done once UnlockDoor.closed is false.
				objectives [5] = !Activities [5].GetComponent<UnlockDoor> ().closed;

				if (objectives [5]) {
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
