using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreenScript : MonoBehaviour {
	public string SceneName = "MainMenu";
	public float SplashStayTime = 2f;

	// Use this for initialization
	void Start () {
		StartCoroutine (SplashRoutine (SplashStayTime));
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// WaitForSeconds uses scaled time. SceneName must be in the build settings or the load fails.
	/// </summary>
	IEnumerator SplashRoutine(float time){
		yield return new WaitForSeconds (time);
		SceneManager.LoadScene (SceneName);
	}

}
