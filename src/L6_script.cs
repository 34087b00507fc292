/*
 * Runs a five-step level with the same frame-by-frame objective chain as the other level scripts,
 * showing each new objective both in the HUD and through parent.ShowObjBanner. Start spawns the
 * player at child 0, shows objective 0 and hides the bookshelf objects. The first trigger brings
 * the shelves back, enables the next trigger and switches on bookAnim. The third trigger reveals
 * the first key, and opening the first door reveals the second key plus every Fire object. The
 * second door finishes the chain and starts the delayed completion flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class L6_script : MonoBehaviour
{
	public Level_Manager parent;
	public bool[] objectives;
	public GameObject[] Activities;
	public GameObject[] Keys;
	public GameObject[] Fire;
	public GameObject[] bookShelf;
	public Animator bookAnim;

	bool lvlcomp;

	void Start ()
	{
		parent.Player.transform.position = this.transform.GetChild(0).position;
		parent.Player.transform.rotation = this.transform.GetChild(0).rotation;
        parent.Player.SetActive(true);
        parent.PlayerCamera.SetActive(true);
        parent.PlayerUI.SetActive(true);
		Show_Objective (0);

		// The shelves stay hidden until objective 0 completes, when the same loop turns them back
		// on.
		for (int i = 0; i < bookShelf.Length; i++) {
			bookShelf[i].SetActive(false);	
		}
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

            // By this point the timer is known to be above zero, because of the early return just
            // before.
            if (Level_Changer.time > 0)
            {

                if (objectives[0] == false)
                {



                    objectives[0] = Activities[0].GetComponent<DetectTrigger>().done;

                    if (objectives[0] == true)
                    {
						HUDController.instance.ClearMessage (HUDController.instance.messageUsed - 1);
						Show_Objective (1);
                        parent.ShowObjBanner(1);
						Activities [1].SetActive (true);
						// bookAnim is switched on here and nowhere else in this script.
						bookAnim.enabled = true;
						for (int i = 0; i < bookShelf.Length; i++) {
							bookShelf[i].SetActive(true);	
						}
                    }
                }
                else if (objectives[1] == false)
                {

                    objectives[1] = Activities[1].GetComponent<DetectTrigger>().done;

                    if (objectives[1] == true)
                    {
                        HUDController.instance.ClearMessage(HUDController.instance.messageUsed - 1);
                        Show_Objective(2);
                        parent.ShowObjBanner(2);
                        Activities[2].SetActive(true);
                    }


                }

                else if (objectives[2] == false)
                {

                    objectives[2] = Activities[2].GetComponent<DetectTrigger>().done;

                    if (objectives[2] == true)
                    {
						HUDController.instance.ClearMessage (HUDController.instance.messageUsed - 1);
						Keys[0].SetActive(true);
						Show_Objective (3);
						parent.ShowObjBanner (3);
                    }
                }
                else if (objectives[3] == false)
                {

					// Door steps are read inverted: a step is done once UnlockDoor.closed turns
					// false.
					objectives [3] = !Activities [3].GetComponent<UnlockDoor> ().closed;

					if (objectives [3] == true) {
						HUDController.instance.ClearMessage (HUDController.instance.messageUsed - 1);
						Show_Objective (4);
						parent.ShowObjBanner(4);
						Keys [1].SetActive (true);
						// Every Fire object is enabled together with the second key.
						for (int i = 0; i < Fire.Length; i++) {
							Fire [i].SetActive (true);	
						}
					}
                }
               
                else if (objectives[4] == false)
                {
				objectives [4] = !Activities [4].GetComponent<UnlockDoor> ().closed;

                    if (objectives[4] == true)
                    {
						HUDController.instance.ClearMessage (HUDController.instance.messageUsed - 1);
                    }
                }
				else if (!lvlcomp)
				{
					lvlcomp = true;
					StartCoroutine (LevelComplete (3f));
				}
            }
        }
	}

	void Show_Objective(int index){
		HUDController.instance.SetMessage (Level_Manager.Objectives[Level_Manager.levels, index], HUDController.instance.messageUsed);
	}
	/// <summary>
	/// Waits the given number of seconds, 3 at the only call, before raising
	/// Level_Changer.LevelComplete.
	/// </summary>
	private IEnumerator LevelComplete(float time){
		yield return new WaitForSeconds (time);
		Level_Changer.LevelComplete = true;
	}
}
