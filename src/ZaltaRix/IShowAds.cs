using System;
using UnityEngine;

namespace ZaltaRix
{
	/// <summary>
	/// Base of the components that show one ad from one provider. AdsAgent finds it with
	/// GetComponent on the ad prefab it loads, so it is a MonoBehaviour despite the I prefix.
	/// </summary>
	public abstract class IShowAds : MonoBehaviour
	{
		/// <summary>True once an ad is loaded and can be shown.</summary>
		public abstract bool is_ready { get; }

		/// <summary>True once the provider has reported a failure.</summary>
		public abstract bool is_failed { get; }

		/// <summary>Shows the ad and reports the outcome through ret_callback.</summary>
		public abstract void ShowAds(Action<AdsReturn> ret_callback);
	} // class IShowAds
} // namespace ZaltaRix
