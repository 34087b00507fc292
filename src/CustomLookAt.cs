/*
 * Each frame while the flag is set, logs a message and rotates this object to face the target's
 * position.
 */
using UnityEngine;

public class CustomLookAt : MonoBehaviour
{
    public Transform lookAtTarget;
    public bool shouldLookAt;

    // Update is called once per frame
    void Update()
    {
        if (shouldLookAt)
        {
            Debug.Log("LookingAT");
            // lookAtTarget must be assigned whenever shouldLookAt is true.
            transform.LookAt(lookAtTarget.position);
        }
        
    }
}
