// Stand-in for the device's local notification service (notifications scheduled on the phone to
// show after a delay). Nothing is shown: each request prints one line and the scheduled
// notifications are kept in a list.
using System;
using System.Collections.Generic;

public static class LocalNotificationService
{
	public class ScheduledNotification
	{
		public int id;
		public int seconds;
	}

	private static List<ScheduledNotification> _scheduled = new List<ScheduledNotification>();

	/// <summary>The notifications scheduled and not cancelled, in the order they were scheduled.</summary>
	public static IReadOnlyList<ScheduledNotification> Scheduled
	{
		get { return _scheduled.ToArray(); }
	}

	/// <summary>
	/// Answers the id of the notification the app was opened from; the stand-in app is never opened
	/// from one, so the answer is 0.
	/// </summary>
	public static void LoadLaunchNotificationId(Action<int> on_loaded)
	{
		Console.WriteLine("[LocalNotification] launch notification id: 0");
		on_loaded(0);
	}

	/// <summary>Schedules a notification under an id, replacing one already scheduled under it.</summary>
	public static void Schedule(int id, string title, string message, int seconds, string icon, string sound)
	{
		Cancel(id);
		_scheduled.Add(new ScheduledNotification {
			id = id,
			seconds = seconds,
		});
		Console.WriteLine(string.Format("[LocalNotification] schedule #{0} in {1}s: {2} / {3}", id, seconds, title, message));
	}

	public static void Cancel(int id)
	{
		if (_scheduled.RemoveAll(n => n.id == id) > 0)
			Console.WriteLine("[LocalNotification] cancel #" + id);
	}

	/// <summary>Tests: forgets every scheduled notification.</summary>
	public static void Reset()
	{
		_scheduled.Clear();
	}
}
