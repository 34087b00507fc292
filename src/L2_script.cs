/*
 * Runs the second level as seven ordered objectives, each polled from a flag on a component of an
 * Activities entry. Keys and Messages hold scene objects that are switched on or off as the steps
 * complete; Messages is separate from Level_Manager's Messages text table. Each step clears the
 * previous HUD message and then shows the objective with the same index. This script never calls
 * ShowMsgBanner, so it leaves Level_Manager.index untouched.
 */
using UnityEngine;
using System.Collections;

public class L2_script : MonoBehaviour 
{
	public Level_Manager parent;

	//---------------------------------------------------------------------------------------------------------------//
	
	public bool[] objectives;											// Level booleans

	//---------------------------------------------------------------------------------------------------------------//

	public GameObject[] Activities;
	/// <summary>
	/// Keys must hold at least two entries, because Update enables Keys[0] and Keys[1] by fixed
	/// index.
	/// </summary>
	public GameObject[] Keys;
	public GameObject[] Messages;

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
		
		Activities[0].SetActive(true);
		Activities[1].SetActive(true);

		// Every key starts hidden. Keys[0] appears at objective 2 and Keys[1] at objective 3.
		for(int i = 0; i < Keys.Length; i ++)
		{
			Keys[i].SetActive(false);
		}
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
					}
				}
				else if(!objectives[1])
				{
					// Objective 1 latches when Rocks_Manager on Activities[1] reports toolPicked.
					objectives[1] = Activities[1].GetComponent<Rocks_Manager>().toolPicked;
					
					if(objectives[1])
					{
						HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
						// Activities[2] is enabled only now, so the DetectTrigger polled at
						// objective 2 cannot complete before the tool is picked.
						Activities[2].SetActive(true);
						Show_Objective(1);
					}
				}
				else if(!objectives[2])
				{
					objectives[2] = Activities[2].GetComponent<DetectTrigger>().done;
					
					if(objectives[2])
					{
						HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
						Keys[0].SetActive(true);
						Show_Objective(2);
					}
				}
				else if(!objectives[3])
				{
					// LaserSwitchDeactivation sets closed to false only inside DisableLaser, once
					// enough keys have been picked up.
					objectives[3] = !Activities[3].GetComponent<LaserSwitchDeactivation>().closed;
					
					if(objectives[3])
					{
						HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
						Keys[1].SetActive(true);
						Show_Objective(3);
						// Messages[0] is a scene object hidden once the laser is off. Messages[1]
						// is hidden later, when the ObjectDisabler step completes.
						Messages[0].SetActive(false);
					}
				}
				else if(!objectives[4])
				{
					objectives[4] = !Activities[4].GetComponent<UnlockDoor>().closed;
					
					if(objectives[4])
					{
						HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
						// Activities[5] is only activated after the door opens, and the next step
						// reads its ObjectDisabler.
						Activities[5].SetActive(true);
						Show_Objective(4);
					}
				}
				else if(!objectives[5])
				{
					// Objective 5 completes when the ObjectDisabler's active flag turns false.
					objectives[5] = !Activities[5].GetComponent<ObjectDisabler>().active;
					
					if(objectives[5])
					{
						HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
						Messages[1].SetActive(false);
						Show_Objective(5);
					}
				}
				else if(!objectives[6])
				{
					// The last objective waits for the player to leave the DetectTrigger on
					// Activities[6]. This step shows no further objective text.
					objectives[6] = Activities[6].GetComponent<DetectTrigger>().done;

					if(objectives[6])
					{
						HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
					}
				}
				else if(!lvlcomp)
				{
					lvlcomp = true;
					// lvlcomp stops this branch from starting a new three-second coroutine on
					// every following frame.
					StartCoroutine(LevelComplete(3f));
				}
			}
			//---------------------------------------------------------------------------------------------------------------//
			else
			{
				// While time is not positive, levelfailed is set to 0 on every unpaused frame.
				Level_Changer.levelfailed = 0;
			}
		}
	}

	//---------------------------------------------------------------------------------------------------------------//

	void Show_Objective(int index)
	{
		// Columns 0 to 5 are all used in this level, so its Objectives row needs six entries.
		HUDController.instance.SetMessage (Level_Manager.Objectives[Level_Manager.levels, index], HUDController.instance.messageUsed);
	}

	//---------------------------------------------------------------------------------------------------------------//

	IEnumerator LevelComplete(float time)
	{
		// The delay counts scaled time, so it does not elapse while Time.timeScale is zero.
		yield return new WaitForSeconds(time);
		
		Level_Changer.LevelComplete = true;
	}

	//---------------------------------------------------------------------------------------------------------------//
}
