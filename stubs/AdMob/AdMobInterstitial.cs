// Stand-in for the AdMob interstitial ad service: no ad network is reached and nothing is drawn.
// Loading always succeeds and showing reports the ad closed at once; each call prints one line.
using System;

public class AdMobInterstitial
{
	private readonly string _ad_unit_id;

	public AdMobInterstitial(string ad_unit_id)
	{
		_ad_unit_id = ad_unit_id;
	}

	/// <summary>Requests an ad; on_loaded(true) runs before this returns.</summary>
	public void Load(Action<bool> on_loaded)
	{
		Console.WriteLine("[AdMob] load interstitial " + _ad_unit_id);
		on_loaded(true);
	}

	/// <summary>Shows the ad; nothing is shown and on_closed runs before this returns.</summary>
	public void Show(Action on_closed)
	{
		Console.WriteLine("[AdMob] show interstitial " + _ad_unit_id + " (closed)");
		on_closed();
	}
}
