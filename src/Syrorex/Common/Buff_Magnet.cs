namespace Syrorex.Common
{
	/// <summary>
	/// Pulls items to the player while it lasts (Item reads the MAGNET flag).
	/// </summary>
	public class Buff_Magnet : BuffBase
	{
		public Buff_Magnet()
		{
			BUFF_STATE = BUFF_STATE.MAGNET;
		}
	}
}
