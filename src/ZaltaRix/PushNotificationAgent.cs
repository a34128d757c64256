using System;
using System.Collections.Generic;

namespace ZaltaRix
{
	/// <summary>
	/// Registers the game with the push service. Each incoming push reaches the callback given to
	/// Setup as (message, additional data, app in foreground).
	/// </summary>
	public static class PushNotificationAgent
	{
		private const string PushAppId = "YOUR_PUSH_APP_ID";

		public static void Setup(Action<string, Dictionary<string, object>, bool> on_loaded)
		{
			PushNotificationService.Init(PushAppId, on_loaded);
		}
	} // class PushNotificationAgent
} // namespace ZaltaRix
