using UnityEngine;

namespace ZaltaRix
{
	/// <summary>
	/// Logging shorthand used across the client.
	/// </summary>
	public static class DebugWide
	{
		public static void LogWarning(object msg)
		{
			Debug.LogWarning(msg);
		}
	} // class DebugWide
} // namespace ZaltaRix
