/*
 * An IShowAds implementation whose readiness and failure properties are fixed at false, so ShowAds
 * can only report why an ad cannot be shown. The two connection handlers set the flags that
 * ShowAds checks.
 */
using UnityEngine;

using ZaltaRix;

public class ShowTapjoyAd : IShowAds
{
	[SerializeField] public string placement_id;
	
	bool _is_ads_failed = false;
	bool _is_ads_used = false;

	//============================================================
	// public, protected, private API
	//============================================================

	#region PUBLIC API
	public ShowTapjoyAd()
	{
	}

	//============================================================
	// MonoBehavior methods
	//============================================================
	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
	}

	public override bool is_ready
	{
		get
		{
			return false;
		}
	}

	public override bool is_failed
	{
		get
		{
			return false;
		}
	}

	public override void ShowAds(System.Action<AdsReturn> ret_callback)
	{
		// The checks run in priority order: Failed first, then AlreadyUsed, then NotReadyYet.
		// Because is_ready returns false, any call that passes the first two checks ends with
		// NotReadyYet.
		if ( _is_ads_failed == true )
		{
			ret_callback(AdsReturn.Failed);
			return;
		}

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
	}
	#endregion

	//============================================================
	// private methods
	//============================================================
	#region PRIVATE METHODS
	#endregion

	//============================================================
	// Connection handlers
	//============================================================
	#region HANDLER FOR SINGLETON
	public void HandleConnectSuccess()
	{
		// A successful connection clears both flags, so an earlier failure or use no longer blocks
		// ShowAds.
		_is_ads_failed = false;
		_is_ads_used = false;
	}

	public void HandleConnectFailure()
	{
		_is_ads_failed = true;
	}
	#endregion
}
