/*
 * Runs one level as a fixed chain of objectives. Start places the player at this object's first
 * child and activates the player, camera and UI held by Level_Manager, then prepares the activity
 * objects. While Time.timeScale is positive and Level_Changer.time remains, Update polls a flag on
 * another component for the first unfinished objective only. When that flag turns true it is
 * latched in objectives, the older HUD message is cleared and the next text is shown. After the
 * last step a coroutine sets Level_Changer.LevelComplete three seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class L10_script : MonoBehaviour
{
    public Level_Manager parent;

    //---------------------------------------------------------------------------------------------------------------//

    public bool[] objectives;                                                           // Level booleans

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
        // Child 0 of this object is the spawn marker, and both its position and its rotation are
        // copied before the player is activated.
        parent.Player.transform.position = transform.GetChild(0).position;
        parent.Player.transform.rotation = transform.GetChild(0).rotation;

        parent.Player.SetActive(true);
        parent.PlayerCamera.SetActive(true);
        parent.PlayerUI.SetActive(true);

        Activities[0].SetActive(true);
        Activities[1].SetActive(true);

        Transform keys = Activities[1].transform;
        // The last child of Activities[1] is kept as Keys1. It stays hidden until objective 1
        // completes, when Update enables it.
        Keys1 = keys.GetChild(keys.childCount - 1).gameObject;

        Keys1.SetActive(false);
    }

    //---------------------------------------------------------------------------------------------------------------//

    void Update()
    {
        // With Time.timeScale at zero nothing below runs, so objectives neither advance nor fail
        // while it is zero.
        if (Time.timeScale > 0)
        {
            if (Level_Changer.time > 0)
            {
                // Because this is an else-if chain, objective n is only examined after every
                // earlier entry is true, and at most one objective can change per frame.
                if (!objectives[0])
                {
                    // Unlike the later steps, this one shows the first objective without clearing
                    // any HUD message first.
                    objectives[0] = Activities[0].GetComponent<DetectTriggerMessage>().done;

                    if (objectives[0])
                    {
                        Show_Objective(0);
                    }
                }
                else if (!objectives[1])
                {
                    // This step completes as soon as the UnlockDoor on Activities[3] reports
                    // readyToUnlock. The door actually opening is the next objective.
                    objectives[1] = Activities[3].GetComponent<UnlockDoor>().readyToUnlock;

                    if (objectives[1])
                    {
                        // Clears the HUD message at messageUsed - 1 before Show_Objective places
                        // the new text at messageUsed.
                        HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);

                        Keys1.SetActive(true);

                        Show_Objective(1);
                        parent.ShowMsgBanner();
                    }
                }
                else if (!objectives[2])
                {
                    // Objective 2 latches once the door's closed flag turns false.
                    objectives[2] = !Activities[3].GetComponent<UnlockDoor>().closed;

                    if (objectives[2])
                    {
                        HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);

                        Activities[3].SetActive(true);

                        Show_Objective(2);
                        parent.ShowMsgBanner();
                    }
                }
                else if (!objectives[3])
                {
                    // DetectTrigger deactivates its own object when done is set. GetComponent
                    // still finds components on inactive objects, so polling it here keeps
                    // working.
                    objectives[3] = Activities[4].GetComponent<DetectTrigger>().done;

                    if (objectives[3])
                    {
                        HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);

                        Activities[3].SetActive(true);

                        Show_Objective(3);
                        parent.ShowMsgBanner();
                    }
                }
                else if (!objectives[4])
                {
                    // Completion is read from Puzzle_Checker3 on Activities[5], while the counter
                    // below shows the static Puzzle_Checker.Boxes.
                    objectives[4] = Activities[5].GetComponent<Puzzle_Checker3>().TaskCompleted;
                    Boxtext.transform.parent.gameObject.SetActive(true);
                    // The label is rewritten every frame while this objective is pending. For
                    // example, with Boxes at 2 it reads "Boxes Completed 2 / 4".
                    Boxtext.text = "Boxes Completed " + Puzzle_Checker.Boxes + " / 4";

                    if (objectives[4])
                    {
                        HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
                    }
                }
                else if (!lvlcomp)
                {
                    // lvlcomp is set before the coroutine starts because every later frame lands
                    // in this branch again; without it a new coroutine would start each frame.
                    lvlcomp = true;
                    StartCoroutine(LevelComplete(3f));
                }
            }
            //---------------------------------------------------------------------------------------------------------------//
            else
            {
                // This runs on every unpaused frame once Level_Changer.time is no longer positive,
                // writing 0 again each time, and no objective advances while it does.
                Level_Changer.levelfailed = 0;
            }
        }
    }

    //---------------------------------------------------------------------------------------------------------------//

    void Show_Objective(int index)
    {
        // The text comes from the row for the static current level and the column given by index.
        // Level_Manager.Objectives is only filled in its Awake, and index must be below 6.
        HUDController.instance.SetMessage(Level_Manager.Objectives[Level_Manager.levels, index], HUDController.instance.messageUsed);
    }

    //---------------------------------------------------------------------------------------------------------------//

    IEnumerator LevelComplete(float time)
    {
        // WaitForSeconds counts scaled time, so setting timeScale to zero during these 3 seconds
        // delays the completion flag.
        yield return new WaitForSeconds(time);

        Level_Changer.LevelComplete = true;
    }

    //---------------------------------------------------------------------------------------------------------------//
}
