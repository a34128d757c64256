/*
 * Polls UnityAdsHelper from a Start coroutine until Unity Ads is initialized and the configured
 * zone has an ad, then marks the component ready. ShowAds uses that flag and its own used flag to
 * answer at once, or it passes the show request to UnityAdsHelper and turns each outcome into an
 * AdsReturn value for the callback.
 */
using UnityEngine;
using System.Collections;

using ZaltaRix;

public class ShowUnityAd : IShowAds
{
	[SerializeField] public string zoneID;

	[SerializeField] public bool useTimeout = true;
	[SerializeField] public float timeoutDuration = 15f; // Set a timeout if you want to give up after some time.
	[SerializeField] public float yieldTime = 0.5f; // Only run our wait loops once each 0.5s to save on cycles.

	bool _is_ads_ready		= false;
	bool _is_ads_failed		= false;
	bool _is_ads_used		= false;
	float _startTime;

	// Waits until Unity Ads is initialized and an ad is ready, then marks the ad as ready.
	IEnumerator Start() {
		_is_ads_ready 	= false;
		_is_ads_failed 	= false;
		_is_ads_used 	= false;
		
		string zoneName = string.IsNullOrEmpty(zoneID) ? "the default ad placement zone" : zoneID;

		// Each waiting phase resets the start time, so initialization and ad availability each get
		// their own timeoutDuration. With the defaults of 15 and 0.5 seconds, a phase polls about
		// 30 times before giving up and leaving the ad not ready. With useTimeout false, the loops
		// wait with no limit.
		_startTime = Time.timeSinceLevelLoad;
		while (!UnityAdsHelper.isInitialized) {
			if (useTimeout && Time.timeSinceLevelLoad - _startTime > timeoutDuration) {
				Debug.LogWarning(string.Format("Unity Ads failed to initialize in a timely manner. An ad for {0} will not be shown on load.", zoneName));
				yield break;
			}
			
			yield return new WaitForSeconds(yieldTime);
		}
		
		Debug.Log("Unity Ads has finished initializing. Waiting for ads to be ready...");
		
		_startTime = Time.timeSinceLevelLoad;
		while (!UnityAdsHelper.IsReady(this.zoneID)) {
			if (useTimeout && Time.timeSinceLevelLoad - _startTime > timeoutDuration) {
				Debug.LogWarning(string.Format("Unity Ads failed to be ready in a timely manner. An ad for {0} will not be shown on load.", zoneName));
				yield break;
			}
			
			yield return new WaitForSeconds(yieldTime);
		}
		
		Debug.Log(string.Format("Ads for {0} are available and ready. Showing ad now...", zoneName));	
		
		_is_ads_ready = true;
	}

	//============================================================
	// public, protected, private API
	//============================================================

	#region PUBLIC API
	public override bool is_ready
	{
		get
		{
			return _is_ads_ready;
		}
	}

	public override bool is_failed
	{
		get
		{
			return _is_ads_failed;
		}
	}

	public override void ShowAds(System.Action<AdsReturn> ret_callback)
	{
		if ( _is_ads_used )
		{
			ret_callback(AdsReturn.AlreadyUsed);
			return;
		}
		
		if ( this.is_ready == false )
		{
			ret_callback(AdsReturn.NotReadyYet);
			return;
		}
		
		// Finishing or skipping consumes the ad, so later calls get AlreadyUsed. A failure only
		// sets the flag exposed by is_failed, which ShowAds itself does not check. onShow reports
		// Continued without changing any state.
		System.Action onFinish		= () => { _is_ads_used = true; ret_callback(AdsReturn.Finish); };
		System.Action onSkip		= () => { _is_ads_used = true; ret_callback(AdsReturn.Skipped); };
		System.Action onFailed		= () => { _is_ads_failed = true; ret_callback(AdsReturn.Failed); };
		System.Action onShow		= () => { ret_callback(AdsReturn.Continued); };
		
		UnityAdsHelper.ShowAd( zoneID, onFinish, onSkip, onFailed, onShow);
	}
	#endregion
}
