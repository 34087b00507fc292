/*
 * Same completion check as Puzzle_Checker, but it reveals the ladder by activating its GameObject.
 * It shows camPosition[0] for 5 s, then restores the HUD and sets TaskCompleted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Puzzle_Checker3 : MonoBehaviour
{

    public PuzzleBox[] puzzleBoxes;

    public bool done;

    public GameObject ladder;

    private AnimatorStateInfo stateInfo;
    private Animator ladderAnimator;

    bool objOn;

    public bool TaskCompleted;

    public GameObject sceneCam;
    public Transform[] camPosition;

    public static int Boxes = 0;

    // Use this for initialization
    void Start()
    {
        // Resets the shared counter on Puzzle_Checker that PuzzleBox increments.
        Puzzle_Checker.Boxes = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale > 0)
        {
            if (done == false)
            {
                bool allDone = false;
                for (int i = 0; i < puzzleBoxes.Length; i++)
                {
                    if (puzzleBoxes[i].done)
                    {
                        allDone = true;
                    }
                    else
                    {
                        allDone = false;
                        break;
                    }

                }
                // Once done is true, the outer check stops this loop, so the reveal runs only
                // once.
                done = allDone;

                if (done)
                {
                    HUDController.instance.gameObject.SetActive(false);

                    ladder.SetActive(true);

                    sceneCam.transform.position = camPosition[0].position;
                    sceneCam.transform.eulerAngles = camPosition[0].eulerAngles;
                    sceneCam.SetActive(true);

                    StartCoroutine(DisableCamera());
                }
            }
        }

    }
    IEnumerator DisableCamera()
    {
        yield return new WaitForSeconds(5);

        sceneCam.SetActive(false);

        TaskCompleted = true;
        HUDController.instance.gameObject.SetActive(true);
    }
}
