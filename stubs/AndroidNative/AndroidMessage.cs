// Stand-in for the Android native plug-in's message popup (AndroidMessage): prints the message instead of
// showing it.
using System;

public class AndroidMessage
{
	public static void Create(string title, string message)
	{
		Console.WriteLine("[Popup] {0}: {1}", title, message);
	}
}
