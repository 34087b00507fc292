/*
 * Each frame, shows the lock for each level index at or above the saved unlocked-level count and
 * hides the rest.
 */
using UnityEngine;

public class LockHandler : MonoBehaviour
{
	public GameObject[] Locks;
	public GameObject[] Car_Locks;

	// Update is called once per frame
	void Update ()
	{
		for (int i = 0; i < Locks.Length; i++) {
			// Example: with a saved count of 3, Locks[0] to Locks[2] are hidden and Locks[3]
			// onward are shown.
			if (i >= PlayerPrefs.GetInt (UI_Handler.UnlockedLevels)) {
				Locks [i].SetActive (true);
			} else {
				Locks [i].SetActive (false);
			}
		} 

	}

}
