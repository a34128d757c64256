/*
 * Two popup menus, an event promotion and a first sale, each work the same way. In Awake each
 * listens for a message carrying an Action and keeps it, and when its menu closes it runs that
 * Action once and then asks PopupManager to show the reserved popup. On activation each reports
 * its display to GlobalUIAgent and replays its position and rotation tweens. Button handlers close
 * the menu through GlobalUIAgent.CloseMenu.
 */
using System;
using UnityEngine;
using ZaltaRix;

public class Menu_EventPromotionPopup : MonoBehaviour
{
	public UITexture _texture_event;
	public TweenRotation _tween_rot;
	public TweenPosition _tween_pos;
	public System.Action _function;
	void  Awake ()
	{
		// Registered in Awake and removed with the same handler in OnDestroy, so broadcasts while
		// this object exists can set the delayed action.
		Messenger<System.Action> . AddListener ( "update_event_promotion_popup_delayed_func" , new Callback < System.Action > ( UpdateEventPromotionPopupDelayedFunction ) ) ;
	}
	void  OnDestroy ()
	{
		Messenger<System.Action> . RemoveListener ( "update_event_promotion_popup_delayed_func" , new Callback < System.Action > ( UpdateEventPromotionPopupDelayedFunction ) ) ;
	}
	void  UpdateEventPromotionPopupDelayedFunction ( System.Action  delayed_func )
	{
		// A later broadcast overwrites the earlier one, so only the last action received runs on
		// close.
		_function = delayed_func ;
	}
	public void  OnActivateMenu ( )
	{
		SaveDisplayedEventPromotionPopup ( ) ;
		StartTweenPanel ( ) ;
	}
	void  SaveDisplayedEventPromotionPopup ( )
	{
		GlobalUIAgent.instance . OnShowEventPopup ( ) ;
	}
	void  StartTweenPanel ( )
	{
		// Resetting before PlayForward restarts both tweens from their start on every activation,
		// even after an earlier play finished.
		_tween_pos.ResetToBeginning();
		_tween_rot.ResetToBeginning();
		_tween_pos.PlayForward();
		_tween_rot.PlayForward();
	}
	public void  OnCloseMenu ( )
	{
		// The action runs at most once per broadcast; clearing it stops a later close from
		// repeating it.
		if ( _function != null) {
			_function ( ) ;
			_function = null;
		}

		// Runs on every close, after any delayed action, whether or not one was stored.
		PopupManager.instance.ShowPopUpReserved();
	}
	void  Start ( )
	{}
	// Update is called once per frame
	void  Update ( )
	{}
	public void  OnClick_MoveToEventWebPage ( )
	{
		string url = "http://m.eventpage.example/Go/adbrix2?ref=pn%3D3%26gn%3D1635" ;
		Application . OpenURL ( url ) ;
		ClosePanel ( ) ;
	}
	public void  OnClick_ClosePanel ( )
	{
		ClosePanel ( ) ;
	}
	void  ClosePanel ( )
	{
		GlobalUIAgent.instance.CloseMenu ( this.gameObject ) ;
	}
}

public class Menu_FirstSalePopup : MonoBehaviour
{
	public TweenRotation _tween_rot;
	public TweenPosition _tween_pos;
	public System.Action _function;
	void  Awake ()
	{
		Messenger<System.Action> . AddListener ( "update_first_sale_popup_delayed_func" , new Callback < System.Action > ( UpdateFirstSalePopupDelayedFunction ) ) ;
	}
	void  OnDestroy ()
	{
		Messenger<System.Action> . RemoveListener ( "update_first_sale_popup_delayed_func" , new Callback < System.Action > ( UpdateFirstSalePopupDelayedFunction ) ) ;
	}
	void  UpdateFirstSalePopupDelayedFunction ( System.Action  delayed_func )
	{
		_function = delayed_func ;
	}
	public void  OnActivateMenu ( )
	{
		SaveDisplayedFirstSalePopup ( ) ;
		StartTweenPanel ( ) ;
	}
	void  SaveDisplayedFirstSalePopup ( )
	{
		GlobalUIAgent.instance . OnShowSalePopup ( ) ;
	}
	void  StartTweenPanel ( )
	{
		_tween_pos.ResetToBeginning();
		_tween_rot.ResetToBeginning();
		_tween_pos.PlayForward();
		_tween_rot.PlayForward();
	}
	public void  OnCloseMenu ( )
	{
		if ( _function != null) {
			_function ( ) ;
			_function = null;
		}

		PopupManager.instance.ShowPopUpReserved();
	}
	void  Start ( )
	{}
	// Update is called once per frame
	void  Update ( )
	{}
	public void  OnClick_MoveToBuyPlayer ( )
	{
		// Reports the move, closes this menu, and only then broadcasts the move message.
		GlobalUIAgent . instance . OnMovedToPlayerManagingPanel ( ) ;
		ClosePanel ( ) ;
        Messenger.Broadcast("momve_to_player_manager");
	}
	public void  OnClick_ClosePanel ( )
	{
		ClosePanel ( ) ;
	}
	void  ClosePanel ( )
	{
		GlobalUIAgent.instance.CloseMenu ( this.gameObject ) ;
	}
}
