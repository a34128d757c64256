namespace ZaltaRix
{
	/// <summary>
	/// What the unlock panel shows: a league or a player, by table id.
	/// </summary>
	public class UnlockMemberInfo
	{
		public UnlockMemberType unlock_member_type;
		public int unlock_member_id;
	} // class UnlockMemberInfo
} // namespace ZaltaRix
