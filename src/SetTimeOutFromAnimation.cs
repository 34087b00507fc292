using UnityEngine;
using System.Collections;

/// <summary>
/// Forwards animator state enter and exit to the character as SendMessage calls, which fail if no
/// receiver has that method.
/// </summary>
public class SetTimeOutFromAnimation : StateMachineBehaviour {

    MonoBehaviour mono;

	
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	    
        animator.gameObject.SendMessage("OnStateEnter", stateInfo);
	}

    
	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	   animator.gameObject.SendMessage("OnStateExit", stateInfo);
	}
	
	/// <summary>
	/// Would resend OnStateEnter after a delay, but a StateMachineBehaviour cannot start coroutines
	/// itself.
	/// </summary>
	private IEnumerator EnterState(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, float time) {
	    yield return new WaitForSeconds(time);
	    animator.gameObject.SendMessage("OnStateEnter", stateInfo);
	}
	
	public void Enter() {
	    
	}
}
