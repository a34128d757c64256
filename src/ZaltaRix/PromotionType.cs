namespace ZaltaRix
{
	/// <summary>
	/// A promotion page that can be running.
	/// </summary>
	public enum PromotionType
	{
		MediaWeb_1,
	} // enum PromotionType
} // namespace ZaltaRix
