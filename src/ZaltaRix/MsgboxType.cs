namespace ZaltaRix
{
	/// <summary>
	/// The buttons of a message box.
	/// </summary>
	public enum MsgboxType
	{
		OneBtn,
		TwoBtn,
	} // enum MsgboxType
} // namespace ZaltaRix
