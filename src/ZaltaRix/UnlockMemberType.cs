namespace ZaltaRix
{
	/// <summary>
	/// What the unlock panel announces.
	/// </summary>
	public enum UnlockMemberType
	{
		Player,
		League,
	} // enum UnlockMemberType
} // namespace ZaltaRix
