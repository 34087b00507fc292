/*
 * Runs a single-objective level: the player spawns at child 0, objective 0 is shown and only the
 * first key is left active. Once the door in Activities[0] stops reporting closed, the HUD message
 * is cleared. On a later frame the completion coroutine starts and sets
 * Level_Changer.LevelComplete after three seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class L9_script : MonoBehaviour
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

        // Every key is hidden before Keys[0] is turned back on, so Keys must hold at least one
        // entry.
        for (int i = 0; i < Keys.Length; i++)
        {
            Keys[i].SetActive(false);
        }

		Show_Objective (0);
		Keys [0].SetActive (true);
	}

	void Update () {
        if (Time.timeScale > 0)
        {
            if (!(Level_Changer.time > 0))
            {
                Level_Changer.levelfailed = 0;
                return;
            }

            if (objectives[0] == false)
            {

                objectives[0] = !Activities[0].GetComponent<UnlockDoor>().closed;

				if (objectives [0] == true) {
					HUDController.instance.ClearMessage (HUDController.instance.messageUsed - 1);
				}
            }
            else if (!lvlcomp)
            {
                // lvlcomp stops the coroutine from being started again every frame.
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
