/*
 * Eases this object's local z rotation toward a target angle. The target starts at the initial z,
 * and each SetTargetAngle call adds to it and plays this object's audio source.
 */
using UnityEngine;

public class RotateAtTargetAngle : MonoBehaviour
{


	private float TargetAngle;
	// Use this for initialization
	void Start ()
	{
		TargetAngle = transform.localEulerAngles.z;
	}

	void LateUpdate ()
	{
		print (transform.localEulerAngles.z + "   " + TargetAngle);
		// LerpAngle goes the short way around and closes a Time.deltaTime share of the remaining
		// gap, so at 60 fps about 1/60 of it each frame.
		float angle = Mathf.LerpAngle (transform.localEulerAngles.z, TargetAngle, Time.deltaTime);
		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, angle);
	}

	public void SetTargetAngle (float angle)
	{
		// Offsets add up: starting at 0, two calls with 90 give a target of 180.
		TargetAngle = TargetAngle + angle;
		GetComponent<AudioSource> ().Play ();
	}
}
