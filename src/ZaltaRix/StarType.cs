namespace ZaltaRix
{
	/// <summary>
	/// The star picked up in a game.
	/// </summary>
	public enum StarType
	{
		StarPoint_1,
		StarPoint_2,
		StarPoint_3,
	} // enum StarType
} // namespace ZaltaRix
