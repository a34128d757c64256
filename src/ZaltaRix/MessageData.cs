using System;

namespace ZaltaRix
{
	/// <summary>
	/// One mailbox message and what it carries.
	/// </summary>
	public class MessageData
	{
		public int version;
		public long message_id;
		public string sender_name;
		public string subject;
		public string context;
		public DateTime received_time;
		public DateTime expired_time;
		public bool is_read;

		public int coin_reward;
		public int energy;
		public int energy_custom_item;
		public int attachment_char_id;
		public int attachment_item_id;
		public int attachment_item_count;
		public int team_doctor_free_use_ticket;
	} // class MessageData
} // namespace ZaltaRix
