/*
 * Runs the third level as six polled objectives, moving on only when the flag for the current step
 * turns true. Start spawns and activates the player at child 0 and hides all keys except the
 * first. Update reads trigger exits, a door's closed flag, a tool pickup and the playerPassed flag
 * of ObjectDeactiveForTime, in that order. Each step clears the previous HUD message and shows the
 * next objective text. When all six are done, Level_Changer.LevelComplete is set three scaled
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class L3_script : MonoBehaviour
{

    public Level_Manager parent;
    //---------------------------------------------------------------------------------------------------------------//

    public bool[] objectives;                                           // Level booleans

    //---------------------------------------------------------------------------------------------------------------//

    public GameObject[] Activities;
    /// <summary>
    /// Keys needs at least one entry, because Start enables Keys[0] by index.
    /// </summary>
    public GameObject[] Keys;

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

        for (int i = 0; i < Keys.Length; i++)
        {
            Keys[i].SetActive(false);
        }

        // All keys are hidden first and then only Keys[0] is re-enabled. Nothing in this script
        // enables the other entries.
        Keys[0].SetActive(true);
    }


    //---------------------------------------------------------------------------------------------------------------//

    void Update()
    {
        if (Time.timeScale > 0)
        {
            if (Level_Changer.time > 0)
            {
                if (!objectives[0])
                {
                    // Objectives 0 and 1 both wait for a DetectTriggerMessage, which sets done on
                    // the first Player exit and deactivates its object.
                    objectives[0] = Activities[0].GetComponent<DetectTriggerMessage>().done;

                    if (objectives[0])
                    {
                        HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
                        Show_Objective(0);
                    }
                }
                else if (!objectives[1])
                {
                    objectives[1] = Activities[1].GetComponent<DetectTriggerMessage>().done;

                    if (objectives[1])
                    {
                        HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
                        Show_Objective(1);
                    }
                }
                else if (!objectives[2])
                {
                    // The door step latches once the UnlockDoor on Activities[2] reports closed as
                    // false.
                    objectives[2] = !Activities[2].GetComponent<UnlockDoor>().closed;

                    if (objectives[2])
                    {
                        HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
                        Show_Objective(2);
                        // This is the only banner call in this script. It shows Messages[levels,
                        // index] and increments index.
                        parent.ShowMsgBanner();
                    }
                }
                else if (!objectives[3])
                {
                    // Objective 3 completes when Rocks_Manager on Activities[3] reports
                    // toolPicked.
                    objectives[3] = Activities[3].GetComponent<Rocks_Manager>().toolPicked;

                    if (objectives[3])
                    {
                        HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
                        Show_Objective(3);
                    }
                }
                else if (!objectives[4])
                {
                    // DetectTrigger on Activities[4] sets done the first time a Player-tagged
                    // collider leaves it.
                    objectives[4] = Activities[4].GetComponent<DetectTrigger>().done;

                    if (objectives[4])
                    {
                        HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);

                        Show_Objective(4);

                    }
                }
                else if (!objectives[5])
                {
                    // The final objective reads playerPassed from ObjectDeactiveForTime on
                    // Activities[5] and shows no new text when it completes.
                    objectives[5] = Activities[5].GetComponent<ObjectDeactiveForTime>().playerPassed;

                    if (objectives[5])
                    {
                        HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
                    }
                }
                else if (!lvlcomp)
                {
                    // lvlcomp makes sure the completion coroutine starts only once, even though
                    // this branch is reached on every later frame.
                    lvlcomp = true;
                    StartCoroutine(LevelComplete(3f));
                }
            }
            //---------------------------------------------------------------------------------------------------------------//
            else
            {
                // Once Level_Changer.time is not positive, objectives stop advancing and
                // levelfailed is written on every unpaused frame.
                Level_Changer.levelfailed = 0;
            }
        }
    }

    //---------------------------------------------------------------------------------------------------------------//

    void Show_Objective(int index)
    {
        // The row is the static current level and the column is the objective index passed in,
        // which must be below 6.
        HUDController.instance.SetMessage(Level_Manager.Objectives[Level_Manager.levels, index], HUDController.instance.messageUsed);
    }

    //---------------------------------------------------------------------------------------------------------------//

    IEnumerator LevelComplete(float time)
    {
        // The 3 second wait counts scaled time, so it stalls while the game's timeScale is zero.
        yield return new WaitForSeconds(time);

        Level_Changer.LevelComplete = true;
    }

    //---------------------------------------------------------------------------------------------------------------//
}
