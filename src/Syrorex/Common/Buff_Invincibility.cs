namespace Syrorex.Common
{
	/// <summary>
	/// Keeps the player from being hit while it lasts (the INVINCIBILITY flag).
	/// </summary>
	public class Buff_Invincibility : BuffBase
	{
		public Buff_Invincibility()
		{
			BUFF_STATE = BUFF_STATE.INVINCIBILITY;
		}
	}
}
