/*
 * Runs the first level as a chain of polled objectives that includes a scripted camera sequence.
 * Start spawns the player at child 0, locks the third-person camera, shows the first message
 * banner and starts a fade out. Update then checks only the first objective that is still false,
 * using trigger exits, a door's closed flag, a camera path's progress and a box puzzle's
 * completion. Finishing the camera path swaps SceneCamera back to PlayerCamera. Once every
 * objective is done, LevelComplete is set after three seconds of scaled time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class L1_script : MonoBehaviour 
{
	public Level_Manager parent;
	//---------------------------------------------------------------------------------------------------------------//
	
	public bool[] objectives;											// Level booleans

	//---------------------------------------------------------------------------------------------------------------//

	public GameObject[] Activities;

	//---------------------------------------------------------------------------------------------------------------//

	public Text Boxtext;

	//---------------------------------------------------------------------------------------------------------------//

	GameObject Keys1;

	//---------------------------------------------------------------------------------------------------------------//

	bool lvlcomp = false;

	//---------------------------------------------------------------------------------------------------------------//
	//---------------------------------------------------------------------------------------------------------------//
	//---------------------------------------------------------------------------------------------------------------//

	void Start()
	{
		parent.Player.transform.position = transform.GetChild(0).position;
		parent.Player.transform.rotation = transform.GetChild(0).rotation;
		
		parent.Player.SetActive(true);
		parent.PlayerCamera.SetActive(true);
		parent.PlayerUI.SetActive(true);

		TPCamera.instance.LockCamera();

		// The parameterless ShowMsgBanner shows Messages[levels, index] and then increments index.
		// With index at 0, this call shows message 0 and leaves index at 1, so the call at
		// objective 1 shows message 1.
		parent.ShowMsgBanner();

		parent.FadeOut();

		Activities[0].SetActive(true);
		// Activities[3] stays hidden until the door opens at objective 2, so its DetectTrigger
		// cannot be passed early.
		Activities[3].SetActive(false);

		Transform keys = Activities[2].transform;
		 // The last child of Activities[2], the object that holds the UnlockDoor, is kept as Keys1
		 // and hidden until objective 1 completes.
		 Keys1  = keys.GetChild (keys.childCount - 1).gameObject;

		Keys1.SetActive(false);
	}

	//---------------------------------------------------------------------------------------------------------------//
	
	void Update () 
	{
		if(Time.timeScale > 0)
		{
			if(Level_Changer.time > 0)
			{
				if(!objectives[0])
				{
					objectives[0] = Activities[0].GetComponent<DetectTriggerMessage>().done;
					
					if(objectives[0])
					{
						HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
						Show_Objective(0);
						// Activities[1] is only enabled here, so its DetectTrigger can set done
						// only after objective 0.
						Activities[1].SetActive(true);
					}
				}
				else if(!objectives[1])
				{
					objectives[1] = Activities[1].GetComponent<DetectTrigger>().done;
					
					if(objectives[1])
					{
						HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);

						Keys1.SetActive(true);

						parent.ShowMsgBanner();
                        Show_Objective(1);
                    }
				}
				else if(!objectives[2])
				{
					// Objective 2 latches when the UnlockDoor reports closed as false. This step
					// shows no new objective text.
					objectives[2] = !Activities[2].GetComponent<UnlockDoor>().closed;
					
					if(objectives[2])
					{
						HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
						// Revealing Activities[3] arms the trigger that objective 3 polls next.
						Activities[3].SetActive(true);
					}
				}
				else if(!objectives[3])
				{
					objectives[3] = Activities[3].GetComponent<DetectTrigger>().done;
					
					if(objectives[3])
					{
						// Leaving that trigger hands the view to SceneCamera and activates both
						// the camera path in Activities[4] and the puzzle in Activities[5].
						parent.PlayerCamera.SetActive(false);
						parent.SceneCamera.SetActive(true);
						Activities[4].SetActive(true);
						Activities[5].SetActive(true);
					}
				}
				else if(!objectives[4])
				{
					print(Activities[4].GetComponent<CameraPathAnimator>().percentage);
					// Completes once the path's percentage reaches 1 or more. The print above runs
					// on every frame while this step waits.
					objectives[4] = Activities[4].GetComponent<CameraPathAnimator>().percentage >= 1;

					if(objectives[4])
					{
						parent.SceneCamera.SetActive(false);
						parent.PlayerCamera.SetActive(true);
						HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
						Show_Objective(2);
						// ShowMsgBanner(4) picks message 4 directly and does not change index,
						// unlike the parameterless call.
						parent.ShowMsgBanner(4);
					}
				}
				else if(!objectives[5])
				{

                    // Puzzle_Checker sits on Activities[5], which was activated at objective 3.
                    // The box label below appears only while this step is pending.
                    objectives[5] = Activities[5].GetComponent<Puzzle_Checker>().TaskCompleted;
					Boxtext.transform.parent.gameObject.SetActive(true);
					Boxtext.text = "Boxes Completed " + Puzzle_Checker.Boxes + " / 4";
					if(objectives[5])
					{
						HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
					}
				}
				else if(!lvlcomp)
				{
					// Setting lvlcomp first keeps later frames, which land in this branch again,
					// from starting a second coroutine.
					lvlcomp = true;
					StartCoroutine(LevelComplete(3f));
				}
			}
			//---------------------------------------------------------------------------------------------------------------//
			else
			{
				// The fail path rewrites levelfailed on every unpaused frame after time runs out.
				Level_Changer.levelfailed = 0;
			}
		}
	}

	//---------------------------------------------------------------------------------------------------------------//

	void Show_Objective(int index)
	{
		// Places the objective text for the current level row and column index at HUD slot
		// messageUsed. The Objectives table comes from Level_Manager.Awake.
		HUDController.instance.SetMessage (Level_Manager.Objectives[Level_Manager.levels, index], HUDController.instance.messageUsed);
	}

	//---------------------------------------------------------------------------------------------------------------//

	IEnumerator LevelComplete(float time)
	{
		yield return new WaitForSeconds(time);

		Level_Changer.LevelComplete = true;
	}

	//---------------------------------------------------------------------------------------------------------------//
}
