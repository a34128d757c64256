/*
 * Pops up an unlock notice. The notice is either a plain text message, or a league emblem or
 * player icon with a localized line naming what was unlocked. Each Create overload fills the
 * content first and then starts the pop-in scale tween. Confirming plays a button sound, closes
 * the menu through GlobalUIAgent and then notifies UnlockManager.
 */
using UnityEngine;
using Syrorex;
using System.Collections;
using System.Collections.Generic;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class Menu_UnlockInfo 
: MonoBehaviour 
{
	#region Attributes
	public TweenScale _tween_msgbox;
	public UITexture _texture_league_emblem;
	public UITexture _texture_player_image;
	public UILabel _label_context;
	
	private string _msg_context;
	#endregion
	
	#region Controls
	/// <summary>
	/// The text-only overload sets only the label and leaves both images in their current state.
	/// </summary>
	public void Create(string msgbox_text)
	{
		this._msg_context = msgbox_text;
		
		UpdateContext();
		StartCoroutine(PopUpPanel());
	}
	
	public void Create(UnlockMemberInfo unlock_member_info)
	{
		UpdateContext(unlock_member_info);
		StartCoroutine(PopUpPanel());
	}
	
	/// <summary>
	/// The tween is restarted from its beginning each time. After 0.2 seconds the scale is forced
	/// to one, so the panel ends at full size even if the tween is still running.
	/// </summary>
	private IEnumerator PopUpPanel()
	{
		_tween_msgbox.ResetToBeginning();
		_tween_msgbox.PlayForward();
		
		yield return new WaitForSeconds(0.2f);
		
		_tween_msgbox.transform.localScale = Vector3.one;		
	}
	
	private void UpdateContext()
	{
		_label_context.text = _msg_context;
	}
		
	private void UpdateContext(UnlockMemberInfo unlock_member_info)
	{
		ToggleImageTexture(unlock_member_info.unlock_member_type);
		
		// For any type other than League or Player, both images are turned off and the label keeps
		// its previous text.
		if(unlock_member_info.unlock_member_type == UnlockMemberType.League)
		{
			ShowLeagueUnlock(unlock_member_info);
		}
		else if(unlock_member_info.unlock_member_type == UnlockMemberType.Player)
		{
			ShowPlayerUnlock(unlock_member_info);
		}
	}
	
	private void ToggleImageTexture(UnlockMemberType unlock_member_type)
	{
		_texture_league_emblem.transform.gameObject.SetActive(unlock_member_type == UnlockMemberType.League);
		_texture_player_image.transform.gameObject.SetActive(unlock_member_type == UnlockMemberType.Player);
	}
	
	private void ShowLeagueUnlock(UnlockMemberInfo unlock_member_info)
	{
		TableLeague table_league = UISupportAgent.GetTableLeague(unlock_member_info.unlock_member_id);
		
		_texture_league_emblem.mainTexture = UISupportAgent.LoadLeagueTexture(table_league);
		// UI text 2289 is used as the format string, and the league's localized name fills its
		// placeholder.
		_label_context.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2289), LocalizeAgent.instance.GetTextForLeague(table_league.name_id));
	}
	
	private void ShowPlayerUnlock(UnlockMemberInfo unlock_member_info)
	{
		TablePlayer table_player = UISupportAgent.GetTablePlayer(unlock_member_info.unlock_member_id);
		
		_texture_player_image.mainTexture = UISupportAgent.LoadCharacterGameIcon(table_player);
		// Same pattern as the league case, using UI text 2291 and the player's localized name.
		_label_context.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2291), LocalizeAgent.instance.GetTextForPlayer(table_player.name_id));
	}
	#endregion
	#region MonoBehaviour_Override
	public void OnActivateMenu()
	{
		
	}
	
	public void OnCloseMenu()
	{
		
	}
	#endregion //MonoBehaviour_Override
	#region Events
	public void OnClick_BtnConfirm()
	{
		ClosePanel();
	}
	
	private void ClosePanel()
	{
		UISupportAgent.PlayNormalButtonSound();
		
		GlobalUIAgent.instance.CloseMenu(this.gameObject);
		
		// UnlockManager is notified only after this menu has been closed.
		UnlockManager.instance.OnClosedUnlockPanel();
	}
	#endregion
}
