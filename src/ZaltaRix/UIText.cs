namespace ZaltaRix
{
	/// <summary>
	/// Row ids of the UI text table (TableStringUitext) named in code; LocalizeAgent.GetTextForUIText
	/// takes them as they are.
	/// </summary>
	public static class UIText
	{
		public const int UI_TXT_SAVED_DATA_UPDATE_COMPLETED = 2457;
	} // class UIText
} // namespace ZaltaRix
