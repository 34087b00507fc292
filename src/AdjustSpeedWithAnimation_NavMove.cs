/*
 * Matches the NavMeshAgent's speed to the Animator's motion, but only when something calls
 * SetAnimatorSpeed.
 */
using UnityEngine;

public class AdjustSpeedWithAnimation_NavMove : MonoBehaviour {

	private Animator anim; 
	private NavMeshAgent agent;
	// Use this for initialization
	void Awake ()
    {
        anim = transform.GetComponent<Animator>();
        agent = transform.GetComponent<NavMeshAgent>();
	}
	
	void Start ()
    {
       
	}

    void Update()
    {
    }

    public void SetAnimatorSpeed()
    {
        // Direction is dropped: an animator velocity of (3,0,4) gives an agent speed of 5.
        agent.speed = anim.velocity.magnitude;
    }
}
