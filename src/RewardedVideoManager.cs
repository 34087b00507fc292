/*
 * Runs the rewarded-video flow. Start hides the show button, registers a display listener and
 * requests a video. The listener reacts to ad state strings: "available" calls onLoaded, which
 * shows the button while fewer than ten levels are unlocked, and "incentivized_result_complete"
 * calls onComplete, which unlocks one more level, up to ten. ShowVideo plays the loaded video, and
 * the other states are only logged.
 */
using UnityEngine;
using Heyzap;

public class RewardedVideoManager : MonoBehaviour
{
	public GameObject ShowVideoButton;

	// Use this for initialization
	void Start ()
	{
		Debug.Log ("Rewarded video test start called");
		// The button stays hidden until the listener reports an available ad, so it can't be
		// pressed before a video has loaded.
		ShowVideoButton.SetActive (false);
		InitalizeVideo ();
		LoadVideo ();
	}

	public void InitalizeVideo ()
	{
		// Setup, requests and showing go through MoPubAds with the same reward id, while load and
		// completion events arrive through the HZIncentivizedAd listener.
		MoPubAds.initializeRewardVideo (MoPubAds._HeyZappVideoRewardId);
		HeyzapAds.ShowDebugLogs ();
		HZIncentivizedAd.SetDisplayListener (delegate(string adState, string adTag) {
			if (adState.Equals ("show")) {
				Debug.Log ("*** Unity ***  Heyzap Showed *** "); 
			}
			if (adState.Equals ("hide")) {
				Debug.Log ("*** Unity ***  Heyzap Hide *** "); 
			}
			if (adState.Equals ("failed")) {
				Debug.Log ("*** Unity ***  Heyzap Fail to Show *** "); 
			}
			if (adState.Equals ("available")) {
				Debug.Log ("*** Unity ***  Heyzap Ad Available *** "); 
				onLoaded ();
			}
			if (adState.Equals ("fetch_failed")) {
				Debug.Log ("*** Unity ***  Heyzap Ad Fetching Failed *** "); 
			}
			if (adState.Equals ("audio_starting")) {
				Debug.Log ("*** Unity ***  Heyzap Audio Starting *** "); 
			}
			if (adState.Equals ("audio_finished")) {
				Debug.Log ("*** Unity ***  Heyzap Audio Finished *** "); 
			}
			if (adState.Equals ("incentivized_result_complete")) {
				Debug.Log ("*** Unity ***  Heyzap Incentivised Result Complete  *** "); 
				onComplete ();
			}
			if (adState.Equals ("incentivized_result_incomplete")) {
				Debug.Log ("*** Unity ***  Heyzap Incentivised Result In-Complete  *** "); 
			}
		});
	}

	public void LoadVideo ()
	{
		Debug.Log ("Load Rewarded video called");
		MoPubAds.requestRewardVideo (MoPubAds._HeyZappVideoRewardId);
	}

	public void ShowVideo ()
	{
		Debug.Log ("Show Video called");
		MoPubAds.showRewardVideo (MoPubAds._HeyZappVideoRewardId);
	}

	public void Fail ()
	{
	}

	public void Failtoshow ()
	{

	}

	public void onComplete ()
	{
		print ("On Complete Rewarded Video " + PlayerPrefs.GetInt (UI_Handler.UnlockedLevels, 0));
		// The check caps the stored count at ten. From 9, a finished video stores 10; at 10,
		// nothing changes. A missing key reads as 0 and becomes 1.
		if (PlayerPrefs.GetInt (UI_Handler.UnlockedLevels, 0) < 10) {
			PlayerPrefs.SetInt (UI_Handler.UnlockedLevels, PlayerPrefs.GetInt (UI_Handler.UnlockedLevels, 0) + 1);
			print ("After Complete Rewarded Video " + PlayerPrefs.GetInt (UI_Handler.UnlockedLevels, 0));
		}
	}

	private void onLoaded ()
	{
		Debug.Log ("Rewarded video loaded");
		// Here GetInt has no default, so a missing key reads as 0 and the button is still shown.
		if (PlayerPrefs.GetInt (UI_Handler.UnlockedLevels) < 10) {
			ShowVideoButton.SetActive (true);
		} else {
			ShowVideoButton.SetActive (false);
		}
	}

}
