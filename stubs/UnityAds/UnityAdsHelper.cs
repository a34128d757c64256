// Stand-in for UnityAdsHelper, the helper script of the Unity Ads package: the ad service is always
// initialized and ready, and showing an ad shows nothing and reports the ad finished.
using System;

public static class UnityAdsHelper
{
	public static bool isInitialized
	{
		get { return true; }
	}

	public static bool IsReady(string zone_id)
	{
		return true;
	}

	public static void ShowAd(string zone_id, Action on_finish, Action on_skip, Action on_failed, Action on_continue)
	{
		Console.WriteLine("[Ads] ad for zone '{0}' shown and finished", zone_id);
		if (on_finish != null)
			on_finish();
	}
}
