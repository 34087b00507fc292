/*
 * Reports whether timer seconds have passed since ResetTimer, measured in time since level load;
 * if ResetTimer is never called, the start stays at zero.
 */
using UnityEngine;

public class TimeOut : MonoBehaviour {


    private float startTime;
    private float currentTime;
	public float timer = 2.0f;
	
	
	public void ResetTimer() {
	    startTime = Time.timeSinceLevelLoad;
	
	}
	
	public bool isExpired() {
	    currentTime = Time.timeSinceLevelLoad;
	    
	    // The test is strict: with timer 2 and a reset at 5.0, this is false at 7.0 and true at
	    // 7.1.
	    if(Mathf.Abs(startTime - currentTime) > timer) {
	        return true;   
	    }else {
	  
	        return false;
	    }
	}

    /// <summary>
    /// Sets the timer's duration.
    /// </summary>
    public void setTimer(float time)
    {
        
        timer = time;
    }
}
