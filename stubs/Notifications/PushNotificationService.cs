// Stand-in for the push notification service: no network. The app registers one handler with
// Init; the host (or a test) hands over an incoming push with Deliver, which calls that handler.
using System;
using System.Collections.Generic;

public static class PushNotificationService
{
	private static Action<string, Dictionary<string, object>, bool> _on_received;

	/// <summary>Registers the app (by its push app id) and the handler incoming pushes go to.</summary>
	public static void Init(string app_id, Action<string, Dictionary<string, object>, bool> on_received)
	{
		_on_received = on_received;
		Console.WriteLine("[Push] registered app " + app_id);
	}

	/// <summary>
	/// Delivers an incoming push: the message text, its additional data (values are strings, as
	/// the service sends them) and whether the app is in the foreground. Returns false when no
	/// app has registered.
	/// </summary>
	public static bool Deliver(string message, Dictionary<string, object> additional_data, bool is_active = true)
	{
		Console.WriteLine("[Push] received: " + message);
		if (_on_received == null)
			return false;
		_on_received(message, additional_data, is_active);
		return true;
	}

	/// <summary>Tests: forgets the registered handler.</summary>
	public static void Reset()
	{
		_on_received = null;
	}
}
