/*
 * Waits until every assigned PuzzleBox reports done, then runs a camera sequence. It hides the HUD
 * and player camera and frames the statue at camPosition[0]. After 6 s it lights the statue's
 * first child, and after 3 more seconds it opens the wall through the "Open" animator bool and
 * moves to camPosition[1]. After 5 more seconds it restores the HUD and player camera and sets
 * TaskCompleted. StatueRotate, reached from PuzzleBox via SendMessageUpwards, gives a 2 s view of
 * the statue turning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Puzzle_Checker : MonoBehaviour
{

    public PuzzleBox[] puzzleBoxes;

    public bool done;

    public GameObject statue;
    public GameObject wall;
    private AnimatorStateInfo stateInfo;
    private Animator wallAnimator;

    bool objOn;

    public bool TaskCompleted;

    public GameObject sceneCam;
    public Transform[] camPosition;

    public static int Boxes = 0;

    void Start()
    {
        // The statue starts turned 180 degrees and its own script is given the same target angle,
        // so it does not rotate back at once.
        statue.transform.RotateAround(statue.transform.position, Vector3.up, 180f);
        statue.SendMessage("SetTargetAngle", 180f);
        wall.SetActive(true);
        wallAnimator = wall.transform.GetChild(0).gameObject.GetComponent<Animator>();
        // Static counter, so it is reset here on each scene start.
        Boxes = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale > 0)
        {

            if (done == false)
            {
                // Stays false for an empty array, so the check never passes without boxes. For
                // [done, not done] it becomes true, then false, and the loop breaks.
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

                // done is checked above before each pass, so this sequence starts only once.
                if (done)
                {
                    HUDController.instance.gameObject.SetActive(false);
                    sceneCam.transform.position = camPosition[0].position;
                    sceneCam.transform.eulerAngles = camPosition[0].eulerAngles;
                    sceneCam.SetActive(true);

                    Level_Manager.instance.PlayerCamera.SetActive(false);

                    Invoke("EnableStatueFlame", 6);
                }



            }
        }

    }
    void EnableStatueFlame()
    {
        statue.transform.GetChild(0).gameObject.SetActive(true);
        objOn = true;
        StartCoroutine(Delay(3));
    }

    IEnumerator Delay(float time)
    {
        yield return new WaitForSeconds(time);

        wallAnimator.SetBool("Open", done);

        sceneCam.transform.position = camPosition[1].position;
        sceneCam.transform.eulerAngles = camPosition[1].eulerAngles;
        sceneCam.SetActive(true);

        StartCoroutine(DisableCamera());
    }

    IEnumerator DisableCamera()
    {
        yield return new WaitForSeconds(5);

        sceneCam.SetActive(false);

        TaskCompleted = true;
        HUDController.instance.gameObject.SetActive(true);
        Level_Manager.instance.PlayerCamera.SetActive(true);
    }

    public void StatueRotate()
    {
        HUDController.instance.gameObject.SetActive(false);
        sceneCam.transform.position = camPosition[0].position;
        sceneCam.transform.eulerAngles = camPosition[0].eulerAngles;
        sceneCam.SetActive(true);
        // Turns the statue toward -45 degrees for each solved box.
        statue.SendMessage("SetTargetAngle", -45f);
        StartCoroutine(Rotate());
    }

    IEnumerator Rotate()
    {
        yield return new WaitForSeconds(2);
        // If the whole puzzle finished during these 2 s, the HUD and camera are left to the
        // completion sequence.
        if (!done)
        {
            HUDController.instance.gameObject.SetActive(true);
            sceneCam.SetActive(false);
        }

    }
}
