/*
 * Shows one mail row (read or unread icon, subject, sender, received date) and passes a tap on it,
 * with its message data, to a root object.
 */
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague;
using Common = ZaltaRix.SoccerKingLeague.Common;

public class MailComponent : MonoBehaviour {
	GameObject _root_obj;
	ZaltaRix.MessageData _message_data;
	public UISprite _sprite_icon;
	public UILabel _label_title;
	public UILabel _label_sender;
	public UILabel _label_date;

	/// <summary>
	/// Create the specified root_obj and message_data.
	/// </summary>
	/// <param name="root_obj">Root object.</param>
	/// <param name="message_data">Message data.</param>
	public void Create( GameObject root_obj, MessageData message_data ) {
		_root_obj = root_obj;
		_message_data = message_data;
		UpdateContext( message_data );
	}

	public void UpdateContext( MessageData msg_data ) {
		_sprite_icon.spriteName = msg_data.is_read == true ? "open_mail" : "close_mail";
		_label_title.text = msg_data.subject;
		_label_sender.text = msg_data.sender_name;
		// Month and day are zero-padded to two digits, so month 3 shows as 03; the year is printed
		// as is.
		_label_date.text = string.Format( "{0}-{1:d2}-{2:d2}", msg_data.received_time.Year, msg_data.received_time.Month, msg_data.received_time.Day );
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick_ThisMessage() {
		// A message without a reward is marked read in the icon at once, while one with a reward
		// keeps its current icon here.
		if( UISupportAgent.IsRewardInMessageData( _message_data ) == false ) {
			_sprite_icon.spriteName = "open_mail";
		}
		_root_obj.SendMessage( "OnSelectMessage", _message_data );
	}
}
