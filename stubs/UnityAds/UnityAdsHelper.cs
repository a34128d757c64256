// Stand-in for UnityAdsHelper, the helper script of the Unity Ads package: the ad service is always
// initialized and ready, and showing an ad shows nothing and reports the ad finished (or, when a test
// asks, skipped or failed).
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

	// For tests only: how an ad shown from now on ends: "finish" (the default), "skip" or "fail".
	public static string ResultForTest = "finish";

	public static void ShowAd(string zone_id, Action on_finish, Action on_skip, Action on_failed, Action on_continue)
	{
		if (ResultForTest == "skip" || ResultForTest == "fail")
		{
			Console.WriteLine("[Ads] ad for zone '{0}' {1}", zone_id, ResultForTest == "skip" ? "skipped" : "failed");
			Action on_end = ResultForTest == "skip" ? on_skip : on_failed;
			if (on_end != null)
				on_end();
			return;
		}
		Console.WriteLine("[Ads] ad for zone '{0}' shown and finished", zone_id);
		if (on_finish != null)
			on_finish();
	}
}
