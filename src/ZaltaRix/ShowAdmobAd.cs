using System;
using UnityEngine;

namespace ZaltaRix
{
	/// <summary>
	/// Interstitial ad from AdMob. The ad is requested when the component starts; it is ready once
	/// loaded, and closing it counts as a finished ad. An ad is shown once.
	/// </summary>
	public class ShowAdmobAd : IShowAds
	{
		[SerializeField] public string ad_unit_id;

		AdMobInterstitial _interstitial;
		bool _is_ads_ready = false;
		bool _is_ads_failed = false;
		bool _is_ads_used = false;

		void Start()
		{
			_is_ads_ready = false;
			_is_ads_failed = false;
			_is_ads_used = false;

			_interstitial = new AdMobInterstitial(ad_unit_id);
			_interstitial.Load(OnLoaded);
		}

		void OnLoaded(bool is_loaded)
		{
			_is_ads_ready = is_loaded;
			_is_ads_failed = !is_loaded;
		}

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

		/// <summary>
		/// Checks run in the same order as the other providers: Failed, AlreadyUsed, NotReadyYet.
		/// </summary>
		public override void ShowAds(Action<AdsReturn> ret_callback)
		{
			if (_is_ads_failed)
			{
				ret_callback(AdsReturn.Failed);
				return;
			}

			if (_is_ads_used)
			{
				ret_callback(AdsReturn.AlreadyUsed);
				return;
			}

			if (this.is_ready == false)
			{
				ret_callback(AdsReturn.NotReadyYet);
				return;
			}

			_interstitial.Show(() => { _is_ads_used = true; ret_callback(AdsReturn.Finish); });
		}
	} // class ShowAdmobAd
} // namespace ZaltaRix
