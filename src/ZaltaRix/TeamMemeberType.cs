namespace ZaltaRix
{
	/// <summary>
	/// The kind of team member being bought.
	/// </summary>
	public enum TeamMemeberType
	{
		Player,
		Trainer,
		Doctor,
	} // enum TeamMemeberType
} // namespace ZaltaRix
