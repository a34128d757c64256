using System;

namespace ZaltaRix
{
	/// <summary>
	/// Schedules the game's reminders on the device. Each LocalNotiType owns one notification id
	/// (its value), so scheduling a type again replaces its reminder and cancelling a type removes it.
	/// </summary>
	public static class LocalNotificationAgent
	{
		public static void Setup(Action<int> on_id_loaded)
		{
			LocalNotificationService.LoadLaunchNotificationId(on_id_loaded);
		}

		/// <summary>
		/// Nothing is scheduled when enabled is false (notifications switched off in the settings).
		/// </summary>
		public static void RegistNotification(LocalNotiType type, string title, string message, int seconds, string icon, string sound, bool enabled)
		{
			if (enabled == false)
			{
				return;
			}

			LocalNotificationService.Schedule((int)type, title, message, seconds, icon, sound);
		}

		public static void CancelNotification(LocalNotiType type)
		{
			LocalNotificationService.Cancel((int)type);
		}

		public static void CancelNotification(LocalNotiType[] types)
		{
			for (int i = 0; i < types.Length; ++i)
			{
				CancelNotification(types[i]);
			}
		}
	} // class LocalNotificationAgent
} // namespace ZaltaRix
