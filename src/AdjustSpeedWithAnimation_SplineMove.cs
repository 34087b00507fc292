/*
 * Holds the spline mover back for 2.2 seconds after Start, then enables and starts it. Every frame
 * it sets the mover's speed to the Animator's velocity magnitude.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdjustSpeedWithAnimation_SplineMove : MonoBehaviour
{
	private SWS.splineMove spline_move;
	private Animator anim;
	
    void Awake ()
    {
        spline_move = GetComponent<SWS.splineMove>();
        anim = GetComponent<Animator>();

    }

    IEnumerator Wait()
    {
        // Until this delay ends, the mover keeps whatever enabled state the scene gave it.
        yield return new WaitForSeconds(2.2f);
        spline_move.enabled = true;
        spline_move.onStart = true;
        spline_move.StartMove();
    }
    // Use this for initialization
    void Start () 
    {
        StartCoroutine(Wait());
    }
	
	// Update is called once per frame
	void Update ()
    {
        spline_move.ChangeSpeed(anim.velocity.magnitude);
    }

}
