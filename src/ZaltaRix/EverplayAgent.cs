namespace ZaltaRix
{
	/// <summary>
	/// Keeps whether gameplay recording is available, as Everyplay reported it.
	/// </summary>
	public static class EverplayAgent
	{
		private static bool _is_recording_enabled;

		public static void Setup(bool enabled)
		{
			_is_recording_enabled = enabled;
		}
	} // class EverplayAgent
} // namespace ZaltaRix
