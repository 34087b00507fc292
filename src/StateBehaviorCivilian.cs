using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps through the states array in order, holding each state for its time in seconds. After the
/// last state it either restarts from the first or stops, depending on isLoop.
/// </summary>
[RequireComponent(typeof(Animator))]
public class StateBehaviorCivilian : MonoBehaviour {

	public StateData[] states;									// This is the array of states we are dealing with
	StateData currentState;										// This is used to hold the state information temporarily
	public int currentStateIndex;								// This holds the state index of the array

	Animator anim;												// This holds the animator for the prefab
    [Header("Looping of States")]
    [Tooltip("Check this if you want to loop through all of the states")]
    public bool isLoop;                                         // This determines if we have to loop to the first state if we have finished all states
    [Header("Combat Controller Variables")]
    [Tooltip("Check only if you are using Combat Controller of Invector")]
    public bool usingCombatController = false;                  // This needs to be checked if you want to use Combat Controller Animator instead of the original one
    [HideInInspector]
    public bool useDebug;										// This is used to activate the state debug

	// Use this for initialization
	void Start () {

		anim = GetComponent<Animator>();						// getting the animator component of the prefab

		if (useDebug) 
			Debug.Log (anim.runtimeAnimatorController.name);

        if(usingCombatController)
        {
            // The Combat Controller path drives float parameters instead of the Walk/Idle/Run
            // bools, so each animator controller only needs its own parameter set.
            anim.SetFloat("MoveSet_ID", 4f);                        // setting the moveset id of Combat Controller to Unarmed Civilian
            anim.SetFloat("Speed", 0);                              // setting the movement state to stop
            anim.SetFloat("IdleAlert_ID", 0);                       // setting the combat state to initial state
        }
        else
        {
            anim.SetBool("Walk", false);                                // Setting walk to false in an initial state
            anim.SetBool("Idle", false);                                // Setting idle to false in an initial state
            anim.SetBool("Run", false);                                // Setting run to false in an initial state
            anim.SetBool("Dead", false);
        }

		// One coroutine runs per state, and each one starts the next before it ends, so only one
		// is active at a time.
		StartCoroutine(nextState ());							// Starting to loop through animation states
	}

	IEnumerator nextState()										// coroutine to loop through animation states
	{
		Debug.Log ("CoRoutineStarted");
		// The index is reset to zero whether or not we loop, so a finished non-looping run leaves
		// it at zero.
		if (currentStateIndex >= states.Length) {				// check if we have reached the end of states array
			currentStateIndex = 0;								// resetting the current state index to initial one
            if (isLoop)
            {													// checking if we have to loop through entire animation states
                if (useDebug)
                    Debug.Log("Looping");
                // The new coroutine runs up to its first wait in this same frame, before this one
                // breaks.
                StartCoroutine(nextState());                        // iterating the animation states again
                yield break;
            }
            else
            {													// breaking out of the iteration coroutine
                if (useDebug)
                    Debug.Log("Breaking");
                yield break;
            }
		}

		currentState = states [currentStateIndex];				// get the current state information

		// Any other state value leaves the animator parameters as they were but still waits its
		// time.
		switch (currentState.stateName) {						// switch through the animation states

		case StateData.CustomState.Walk:						// executed when the state is walk
                if(usingCombatController)
                {
                    if (useDebug)
                        Debug.Log("Walking");
                    anim.SetFloat("Speed", 1);                      // Combat Controller feature to switch to walk state
                    anim.SetFloat("IdleAlert_ID", 0);               // setting the Combat Controller feature to original one
                }
                else
                {
				    // All three bools are written every time so exactly one movement bool stays
				    // true.
				    anim.SetBool ("Walk", true);                    // Setting walk to true
				    anim.SetBool ("Idle", false);                   // Setting idle to false
				    anim.SetBool ("Run", false);                    // Setting run to false
                }

			break;

		case StateData.CustomState.Run:
                
                if(usingCombatController)
                {
                    anim.SetFloat("Speed", 2);                      // Combat Controller feature to switch to run state
                    anim.SetFloat("IdleAlert_ID", 0);               // setting the Combat Controller feature to original one
                }
                else
                {
				    anim.SetBool ("Walk", false);                   // setting walk to false
				    anim.SetBool ("Idle", false);                   // setting idle to false
				    anim.SetBool ("Run", true);                     // setting run to true
                }

			break;

		case StateData.CustomState.Idle:

                if(usingCombatController)
                {
                    anim.SetFloat("Speed", 0);                      // Combat Controller feature to switch to idle state
                    anim.SetFloat("IdleAlert_ID", 0);               // setting the Combat Controller feature to original one
                }
                else
                {
				    anim.SetBool ("Walk", false);                   // Setting walk to false
				    anim.SetBool ("Idle", true);                    // Setting idle to true
				    anim.SetBool ("Run", false);                    // Setting run to false
                }

			break;
		}

		// Scaled game time, so a timeScale of zero holds the current state.
		yield return new WaitForSeconds (currentState.time);		// state execution time

		// The index only advances after the wait, so an inspector change to currentStateIndex
		// takes effect at the next step.
		currentStateIndex++;										// increasing the state index

		StartCoroutine (nextState ());								// iterating to next state
	}
}
