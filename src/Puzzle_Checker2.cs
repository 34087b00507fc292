/*
 * Same completion check as Puzzle_Checker, but it opens the ladder through its "Open" animator
 * bool right away. It shows camPosition[0] for 2 s, then restores the HUD and sets TaskCompleted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Puzzle_Checker2 : MonoBehaviour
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

    void Start()
    {
        ladder.SetActive(true);
        ladderAnimator = ladder.GetComponent<Animator>();
        // Resets the shared counter on Puzzle_Checker that PuzzleBox increments, not this class's
        // own Boxes field.
        Puzzle_Checker.Boxes = 0;
    }
    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale > 0)
        {
            if (done == false)
            {
                // Only true when the array is non-empty and every box is done.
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
                done = allDone;

                if (done)
                {
                    HUDController.instance.gameObject.SetActive(false);
                    sceneCam.transform.position = camPosition[0].position;
                    sceneCam.transform.eulerAngles = camPosition[0].eulerAngles;
                    sceneCam.SetActive(true);

                    // The animator reference comes from the ladder object in Start, so the ladder
                    // needs an Animator.
                    ladderAnimator.SetBool("Open", true);

                    StartCoroutine(DisableCamera());
                }
            }
        }
    }
    IEnumerator DisableCamera()
    {
        yield return new WaitForSeconds(2);

        sceneCam.SetActive(false);

        TaskCompleted = true;
        HUDController.instance.gameObject.SetActive(true);
    }

}
