namespace ZaltaRix
{
	/// <summary>
	/// The saved option toggles.
	/// </summary>
	public class GameSetting
	{
		public int version;
		public bool _graphic_high;
		public bool _bgm_on;
		public bool _effect_sound_on;
		public bool _vibration_on;
		public bool _alarm_on;
		public bool _is_first_game;
	} // class GameSetting
} // namespace ZaltaRix
