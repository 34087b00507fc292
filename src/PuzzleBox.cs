/*
 * Tracks how many of its triggers currently hold a box, through BoxIn and BoxOut calls, and tells
 * its children the box name in Start. Once four or more are held, done becomes true and stays
 * true, because Update stops evaluating after that. On that single frame it broadcasts Complete,
 * messages StatueRotate to its parents and adds one to the shared Puzzle_Checker.Boxes counter.
 */
using UnityEngine;

public class PuzzleBox : MonoBehaviour
{
    public GameObject box;

    private int triggerNo;

    public bool done;
    bool count = false;

    GameObject statue;

    // Use this for initialization
    void Start()
    {
        gameObject.BroadcastMessage("SetString", box.name);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale > 0 && !done)
        {

            // Four simultaneous box contacts count as solved.
            if (triggerNo >= 4)
            {
                done = true;
            }
            else
            {
                done = false;
            }

            if (done)
            {
                gameObject.BroadcastMessage("Complete");

                // DontRequireReceiver keeps this from logging an error when no parent handles
                // StatueRotate.
                gameObject.SendMessageUpwards("StatueRotate", SendMessageOptions.DontRequireReceiver);
            }

            if (count == false && done == true)
            {
                Puzzle_Checker.Boxes++;
                count = true;
            }
                
            else if(count==true && done==false)
            {
                Puzzle_Checker.Boxes--;
                count = false;
            }
        }

    }

    public void BoxIn()
    {
        triggerNo++;
    }

    public void BoxOut()
    {
        // Clamped at zero so an extra BoxOut cannot push the count negative.
        triggerNo = triggerNo > 0 ? triggerNo - 1 : 0;
    }
}
