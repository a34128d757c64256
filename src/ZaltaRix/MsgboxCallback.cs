namespace ZaltaRix
{
	/// <summary>
	/// Run when the confirm button of a message box is pressed.
	/// </summary>
	public delegate void MsgboxCallback();
} // namespace ZaltaRix
