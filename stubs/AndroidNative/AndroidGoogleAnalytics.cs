// Stand-in for the Android native plug-in's Google Analytics tracker (AndroidGoogleAnalytics): prints what
// it is sent.
using System;

public class AndroidGoogleAnalytics
{
	static AndroidGoogleAnalytics _instance;

	public static AndroidGoogleAnalytics instance
	{
		get
		{
			if (_instance == null)
				_instance = new AndroidGoogleAnalytics();
			return _instance;
		}
	}

	public void StartTracking()
	{
		Console.WriteLine("[Analytics] start tracking");
	}

	public void SendView(string view)
	{
		Console.WriteLine("[Analytics] view {0}", view);
	}

	public void SendTiming(string category, long milliseconds, string name)
	{
		Console.WriteLine("[Analytics] timing {0} {1} ms {2}", category, milliseconds, name);
	}

	public void SendEvent(string category, string action, string label)
	{
		Console.WriteLine("[Analytics] event {0} / {1} / {2}", category, action, label);
	}

	public void SendEvent(string category, string action, string label, long value)
	{
		Console.WriteLine("[Analytics] event {0} / {1} / {2} = {3}", category, action, label, value);
	}
}
