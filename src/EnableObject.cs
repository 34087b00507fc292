/*
 * Sets obj to true whenever the animator state it is attached to exits; nothing here resets it.
 */
using UnityEngine;

public class EnableObject : StateMachineBehaviour 
{
	public bool obj;

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		obj = true;
    }
}
