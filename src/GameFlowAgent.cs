/*
 * Drives the app through a fixed set of flow states, each mapped to an ordered stack of contexts
 * whose enter and exit coroutines do the real work. Transit queues requests, and the UpdateTransit
 * coroutine started by Create takes one per loop. For each one it exits the old contexts missing
 * from the new stack, innermost first. It then enters the new contexts that are not yet active,
 * outermost first, records the new state and calls the request's callback. Enter routines chain
 * further requests, so System setup queues Title and Title queues Lobby. The class also handles
 * the back key, app pause, local notification scheduling, and restoring user data from a loaded
 * saved game.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using ZaltaRix;

public class GameFlowAgent : MonoBehaviour
{
	/// <summary>
	/// Written only by UpdateTransit, after every enter coroutine of the new state has finished.
	/// While a transition runs it still holds the old state, which Transit, Update and
	/// OnApplicationPause all read.
	/// </summary>
	private GameFlowState _current_game_flow_state;

	/// <summary>
	/// One shared GameContextInfo per context type, filled in Awake. Its is_active flag persists
	/// across transitions, and that flag is how UpdateTransit knows which contexts are already
	/// entered. GetGameContext throws KeyNotFoundException for a type that was never registered.
	/// </summary>
	private Dictionary<GameContextType, GameContextInfo> _game_context_dic = new Dictionary<GameContextType, GameContextInfo>();
	/// <summary>
	/// FIFO queue of pending transitions. Transit and LoadGame append to the end, and UpdateTransit
	/// removes entries from index 0.
	/// </summary>
	private List<FlowStateTransitInfo> _flow_state_transit_list = new List<FlowStateTransitInfo>();
	/// <summary>
	/// Set in Awake and cleared in OnDestroy. A later instance's Awake overwrites it.
	/// </summary>
	public static GameFlowAgent Inst {
		get;
		protected set;
	}

	#region flow controller interface
	public static GameFlowAgent GetInstance ()
	{
		return Inst;
	}

	public static GameFlowAgent instance
	{
		get { return Inst; }
	}
	#endregion

	#region Unity updates
	void Awake ()
	{
		Inst = this;

		// Dictionary.Add throws on a duplicate key, so each context type can be registered only
		// once.
		AddGameContext(GameContextType.SystemContext, RunSystemContext_Impl);
		AddGameContext(GameContextType.GameSystemContext, RunGameSystemContext_Impl);
		AddGameContext(GameContextType.TitleContext, RunTitleContext_Impl);
		AddGameContext(GameContextType.MenuContext, RunMenuContext_Impl);
		AddGameContext(GameContextType.ModCommonContext, RunModCommonContext_Impl);
		AddGameContext(GameContextType.ModNormalStageContext, RunModNormalStageContext_Impl);

		// These must be removed in OnDestroy with the same method delegates, or the messenger
		// keeps calling a destroyed object.
		Messenger<bool, GP_Snapshot>.AddListener("android_google_play_saved_game_saved", OnAndroidGooglePlaySavedGameSaved);
		Messenger<bool, GP_Snapshot>.AddListener("android_google_play_saved_game_loaded", OnAndroidGooglePlaySavedGameLoaded);
		Messenger.AddListener("android_google_play_connected", OnAndroidGooglePlayConnected);
		Messenger.AddListener("android_google_play_disconnected", OnAndroidGooglePlayDisconnected);
	}

	void OnDestroy ()
	{
		// Ends the UpdateTransit loop and any context coroutine still in progress, so a
		// half-finished transition is abandoned.
		StopAllCoroutines();

		Messenger<bool, GP_Snapshot>.RemoveListener("android_google_play_saved_game_saved", OnAndroidGooglePlaySavedGameSaved);
		Messenger<bool, GP_Snapshot>.RemoveListener("android_google_play_saved_game_loaded", OnAndroidGooglePlaySavedGameLoaded);
		Messenger.RemoveListener("android_google_play_connected", OnAndroidGooglePlayConnected);
		Messenger.RemoveListener("android_google_play_disconnected", OnAndroidGooglePlayDisconnected);

		Inst = null;
	}

	void Update()
	{
		// The back key is ignored during System and Title. In the stage state the in-game handler
		// is used, and every other state uses the menu handler.
		if (Input.GetKeyDown(KeyCode.Escape)
			&& _current_game_flow_state != GameFlowState.SystemState
			&& _current_game_flow_state != GameFlowState.TitleState)
		{
			if( _current_game_flow_state == GameFlowState.ModNormalStage )
			{
				GlobalUIAgent.instance.BackButtonProcessAtIngame();
			}
			else
			{
				GlobalUIAgent.instance.BackButtonProcess();
			}
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Acts only when the app is being paused, not resumed. System and Title are skipped
		// because user settings and UI may not be ready in those states.
		if( pauseStatus
			&& _current_game_flow_state != GameFlowState.SystemState
			&& _current_game_flow_state != GameFlowState.TitleState )
		{
			// Each pause cancels and reschedules the comeback reminders, so their countdown
			// restarts from the moment the app was left.
			this.ReserveNotificationForEnergyForTryGameAgain();

			GlobalUIAgent.instance.UpdateAppPlayedTime();
		}
	}
	#endregion

	/// <summary>
	/// Must be called once after Awake. Until then Transit requests only pile up in the queue,
	/// because nothing dequeues them.
	/// </summary>
	public void Create()
	{
		this.StartCoroutine( this.UpdateTransit() );
	}

	#region game context
	void AddGameContext(GameContextType game_context_type, ContextTransition callback)
	{
		this._game_context_dic.Add(game_context_type, new GameContextInfo { is_active = false, context_type = game_context_type, callback = callback });
	}

	GameContextInfo GetGameContext(GameContextType game_context_type)
	{
		return this._game_context_dic[game_context_type];
	}

	/// <summary>
	/// Builds the context stack for a state, outermost first. For example, LobbyState gives
	/// [System, GameSystem, Menu] and ModNormalStage gives [System, GameSystem, ModCommon,
	/// ModNormalStage]. Invalid and any unlisted state give an empty list.
	/// </summary>
	List<GameContextInfo> GetContextStack(GameFlowState game_flow_state)
	{
		List<GameContextInfo> state_stack = new List<GameContextInfo>();
		switch( game_flow_state )
		{
		case GameFlowState.Invalid:
			break;
		case GameFlowState.SystemState:
			state_stack.Add(this.GetGameContext(GameContextType.SystemContext));
			state_stack.Add(this.GetGameContext(GameContextType.GameSystemContext));
			break;
		case GameFlowState.TitleState:
			state_stack.Add(this.GetGameContext(GameContextType.SystemContext));
			state_stack.Add(this.GetGameContext(GameContextType.GameSystemContext));
			state_stack.Add(this.GetGameContext(GameContextType.TitleContext));
			break;
		case GameFlowState.LobbyState:
			state_stack.Add(this.GetGameContext(GameContextType.SystemContext));
			state_stack.Add(this.GetGameContext(GameContextType.GameSystemContext));
			state_stack.Add(this.GetGameContext(GameContextType.MenuContext));
			break;
		case GameFlowState.ModNormalStage:
			state_stack.Add(this.GetGameContext(GameContextType.SystemContext));
			state_stack.Add(this.GetGameContext(GameContextType.GameSystemContext));
			state_stack.Add(this.GetGameContext(GameContextType.ModCommonContext));
			state_stack.Add(this.GetGameContext(GameContextType.ModNormalStageContext));
			break;
		default:
			break;
		}
		return state_stack;
	}

	/// <summary>
	/// One queued request: the target state plus a callback invoked with 0 once the transition
	/// completes.
	/// </summary>
	class FlowStateTransitInfo
	{
		GameFlowState _game_flow_state;
		Action<int> _finish_callback;
		
		public FlowStateTransitInfo()
		{
		}
		
		public GameFlowState game_flow_state
		{
			get{ return _game_flow_state; }
			set{ _game_flow_state = value; }
		}
		
		public Action<int> finish_callback
		{
			get{ return _finish_callback; }
			set{ _finish_callback = value; }
		}
	}
	#endregion
	
	#region Transit
	/// <summary>
	/// A request equal to the current state is dropped and its callback is never called. Only the
	/// current state is compared, so a state already waiting in the queue can be queued again.
	/// </summary>
	public void Transit(GameFlowState state, Action<int> callback)
	{
		if( state == this._current_game_flow_state )
		{
			return;
		}

		this._flow_state_transit_list.Add(new FlowStateTransitInfo { game_flow_state = state, finish_callback = callback });
	}

	/// <summary>
	/// Worked case, Title [System, GameSystem, Title] to Lobby [System, GameSystem, Menu]. The
	/// first loop marks Title inactive, since Menu's stack lacks it. The second loop runs only
	/// Title's exit. The third skips the still-active System and GameSystem and runs only Menu's
	/// enter.
	/// </summary>
	private IEnumerator UpdateTransit()
	{
		while( true )
		{
			// Checks the queue once per frame, at end of frame.
			yield return new WaitForEndOfFrame();

			if( this._flow_state_transit_list.Count == 0 )
			{
				continue;
			}

			GameFlowState game_flow_state = this._flow_state_transit_list[0].game_flow_state;
			Action<int> finish_callback = this._flow_state_transit_list[0].finish_callback;
			this._flow_state_transit_list.RemoveAt(0);

			// Computed from the old state, because _current_game_flow_state is not yet updated.
			List<GameContextInfo> prev_state_stack = this.GetContextStack(this._current_game_flow_state);
			List<GameContextInfo> next_state_stack = this.GetContextStack(game_flow_state);

			// Walks the old stack from innermost to outermost so that deeper contexts are marked
			// and exited before the ones they sit on.
			for( int i = 0 ; i < prev_state_stack.Count ; ++ i )
			{
				int offset = prev_state_stack.Count - 1 - i;
				GameContextType context_type = prev_state_stack[offset].context_type;

				IEnumerable<GameContextInfo> same_context = next_state_stack.Where(delegate(GameContextInfo info) {
					return info.context_type == context_type;
				});

				if( same_context.Count() == 0 )
				{
					prev_state_stack[offset].is_active = false;
				}
			}

			for( int i = 0 ; i < prev_state_stack.Count ; ++ i )
			{
				int offset = prev_state_stack.Count - 1 - i;
				if( prev_state_stack[offset].is_active )
				{
					continue;
				}
				
				// Waits for each exit coroutine to finish before starting the next.
				yield return StartCoroutine( prev_state_stack[offset].callback(false) );
			}

			for( int i = 0 ; i < next_state_stack.Count ; ++ i )
			{
				if( next_state_stack[i].is_active )
				{
					continue;
				}
				
				// The context is flagged active only after its enter coroutine completes.
				yield return StartCoroutine( next_state_stack[i].callback(true) );
				next_state_stack[i].is_active = true;
			}

			// Because this runs after all enters, a Transit call made during an enter is compared
			// with the previous state. That is why Title's enter can queue Lobby while the state
			// still reads System.
			this._current_game_flow_state = game_flow_state;

			if( finish_callback != null )
			{
				finish_callback(0);
			}
		}
	}
	#endregion
	
	#region state proc
	/// <summary>
	/// Waits until the queued Title transition has completed. It then replaces user data with the
	/// snapshot's string data and syncs it. Finally it requests Lobby and waits for that
	/// transition's callback before ending.
	/// </summary>
	IEnumerator LoadGame(GP_Snapshot snapshot)
	{
		bool is_over_transit_title = false;
		// Queued directly so the request is kept even while the current state is still Title.
		this._flow_state_transit_list.Add(new FlowStateTransitInfo { game_flow_state = GameFlowState.TitleState, finish_callback = (int ret) => { is_over_transit_title = true; } });
		while( false == is_over_transit_title )
		{
			yield return new WaitForEndOfFrame();
		}
		
		UserDataManager.instance.LoadFromGoogleSave(snapshot.stringData);
		UserDataManager.instance.SyncSavedUserData();
		bool is_over_transit_lobby = false;
		instance.Transit( GameFlowState.LobbyState, (int ret) => { is_over_transit_lobby = true; });
		while( false == is_over_transit_lobby )
		{
			yield return new WaitForEndOfFrame();
		}
	}
	#endregion

	#region local notification
	/// <summary>
	/// Cancelling first means at most one charge notification is pending. If alarms are off or
	/// energy is already full, the method returns with none scheduled. Otherwise the notification
	/// fires after the number of seconds until energy is full.
	/// </summary>
	public void ReserveNotificationForEnergyFullCharge()
	{
		// cancel first
		LocalNotificationAgent.CancelNotification( LocalNotiType.AP_CHARGED );

		// check setting and energy state
		if( false == UserDataManager.instance.user_game_setting._alarm_on )
		{
			return;
		}
		
		if( UISupportAgent.IsEnergyFull() )
		{
			return;
		}

		// regist energy full
		int sec_to_charged = UISupportAgent.GetTimeToEnergyFullCharged();
		string title = LocalizeAgent.instance.GetTextForUIText(2141);
		string message = string.Format("{0} {1}", LocalizeAgent.instance.GetTextForUIText(2142), LocalizeAgent.instance.GetTextForUIText(2229));
		LocalNotificationAgent.RegistNotification( LocalNotiType.AP_CHARGED, title, message, sec_to_charged, "icon_notification1", "sound_notification", UISupportAgent.IsAlarmOn() );
	}

	/// <summary>
	/// Schedules three reminders that share one title and message, with delays taken from the
	/// GameDefine constants. With alarms off, all three stay cancelled.
	/// </summary>
	private void ReserveNotificationForEnergyForTryGameAgain()
	{
		// cancel
		LocalNotificationAgent.CancelNotification( new LocalNotiType[]{ LocalNotiType.LETS_TRY_24, LocalNotiType.LETS_TRY_48, LocalNotiType.LETS_TRY_96 } );

		// check setting
		if( false == UserDataManager.instance.user_game_setting._alarm_on )
		{
			return;
		}

		// regist
		string title = LocalizeAgent.instance.GetTextForUIText(2143);
		string message = string.Format("{0} {1}", LocalizeAgent.instance.GetTextForUIText(2144), LocalizeAgent.instance.GetTextForUIText(2230));

		LocalNotificationAgent.RegistNotification( LocalNotiType.LETS_TRY_24, title, message, GameDefine.TIME_TO_NOTIFY_TRY_GAME_FIRST_TIME, "icon_notification1", "sound_notification", UISupportAgent.IsAlarmOn() );
		LocalNotificationAgent.RegistNotification( LocalNotiType.LETS_TRY_48, title, message, GameDefine.TIME_TO_NOTIFY_TRY_GAME_SECOND_TIME, "icon_notification1", "sound_notification", UISupportAgent.IsAlarmOn() );
		LocalNotificationAgent.RegistNotification( LocalNotiType.LETS_TRY_96, title, message, GameDefine.TIME_TO_NOTIFY_TRY_GAME_THIRD_TIME, "icon_notification1", "sound_notification", UISupportAgent.IsAlarmOn() );
	}

	/// <summary>
	/// Called when the Menu context is entered, so reminders scheduled while the app was away are
	/// cleared once the lobby opens.
	/// </summary>
	public void CancelAllReservedNotification()
	{
		LocalNotificationAgent.CancelNotification( LocalNotiType.AP_CHARGED );
		LocalNotificationAgent.CancelNotification( LocalNotiType.LETS_TRY_24 );
		LocalNotificationAgent.CancelNotification( LocalNotiType.LETS_TRY_48 );
		LocalNotificationAgent.CancelNotification( LocalNotiType.LETS_TRY_96 );
	}
	#endregion
	
	#region listener
	private void OnAndroidGooglePlaySavedGameSaved(bool is_success, GP_Snapshot snapshot)
	{
	}

	/// <summary>
	/// Only a successful load starts LoadGame. Failed loads are ignored.
	/// </summary>
	private void OnAndroidGooglePlaySavedGameLoaded(bool is_success, GP_Snapshot snapshot)
	{
		if( is_success )
		{
			this.StartCoroutine(this.LoadGame(snapshot));
		}
	}
	
	private void OnAndroidGooglePlayConnected()
	{
	}

	private void OnAndroidGooglePlayDisconnected()
	{
	}

	private void TryTransitLobby()
	{
	}

	private void OnLocalNotificationIdLoaded(int noti_id)
	{
	}

	/// <summary>
	/// Without additional data nothing happens. A message is stored only when parsing yields one,
	/// and a native popup is shown only while the in-game main exists but is not ready.
	/// </summary>
	private void OnPushNotificationLoaded(string message, Dictionary<string,object> additionalData, bool isActive)
	{
		if( null != additionalData )
		{
			MessageData message_data = UISupportAgent.GetMessageDataFromPush(message, additionalData);
			if( null != message_data )
			{
				UserDataManager.instance.AddNewMessageDatas(new MessageData[]{ message_data });
			}

			if( null != InGameMain.Inst && false == InGameMain.Inst.IsReady )
			{
				AndroidMessage.Create("Push noti received", message);
			}
		}
	}
	#endregion

	#region everyplay
	/// <summary>
	/// A false value leaves recording setup untouched.
	/// </summary>
	private void OnReadyForRecording(bool enabled)
	{
		if( enabled )
		{
			EverplayAgent.Setup(enabled);
		}
	}
	#endregion

	#region context proc
	/// <summary>
	/// Any exception during setup quits the application. The exit branch only looks up the context.
	/// </summary>
	private IEnumerator RunSystemContext_Impl(bool is_enter)
	{
		if( is_enter )
		{
			try
			{
				GameContextInfo game_context_info = this.GetGameContext(GameContextType.SystemContext);

				DevDebug.SetupLogFile();
				DevDebug.SetupUnhandledException();

				// Started without waiting, so this enter finishes before the connectivity check
				// does. The result reaches GooglePlayAgent later.
				StartCoroutine(CheckInternetAvailibility( delegate( bool is_enabled ){
					GooglePlayAgent.SetInternetConnection( is_enabled );
				}));

				GoogleAnalytics.ActionGameExecuteApp();
			}
			catch( Exception e )
			{
				Application.Quit();
			}
		}
		else
		{
			GameContextInfo game_context_info = this.GetGameContext(GameContextType.SystemContext);
		}
		
		yield return new WaitForEndOfFrame();
	}

	private IEnumerator CheckInternetAvailibility(Action<bool> callback)
	{
		WWW www = new WWW("http://google.com");
		yield return www;

		// A non-null error counts as no connection. Any completed request without an error counts
		// as connected.
		if( null != www.error )
		{
			callback(false);
		}
		else
		{
			callback(true);
		}
	}

	/// <summary>
	/// Loads tables and sets up notification, recording and analytics hooks. It then queues Title,
	/// which can only run after this transition and its callback have finished.
	/// </summary>
	private IEnumerator RunGameSystemContext_Impl(bool is_enter)
	{
		if( is_enter )
		{
			try
			{
				GameContextInfo game_context_info = this.GetGameContext(GameContextType.GameSystemContext);

				ResourceFactory.instance.LoadTables();
				
				LocalNotificationAgent.Setup(OnLocalNotificationIdLoaded);
				PushNotificationAgent.Setup( OnPushNotificationLoaded );

				Everyplay.ReadyForRecording += OnReadyForRecording;

				GoogleAnalytics.Start();
					
				this.Transit( GameFlowState.TitleState, (int ret) => { });
			}
			catch( Exception e )
			{
				Application.Quit();
			}
		}
		else
		{
			GameContextInfo game_context_info = this.GetGameContext(GameContextType.GameSystemContext);
		}

		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// Entering Title immediately queues Lobby, so Title is passed through on its way to the lobby.
	/// </summary>
	private IEnumerator RunTitleContext_Impl(bool is_enter)
	{
		if( is_enter )
		{
			try
			{
				GameContextInfo game_context_info = this.GetGameContext(GameContextType.TitleContext);
					
				this.Transit( GameFlowState.LobbyState, (int ret) => { });
			}
			catch( Exception e )
			{
				Application.Quit();
			}
		}
		else
		{
			GameContextInfo game_context_info = this.GetGameContext(GameContextType.TitleContext);
		}
		
		yield return new WaitForEndOfFrame();
	}

	private IEnumerator RunMenuContext_Impl(bool is_enter)
	{
		if( is_enter )
		{
			GameContextInfo game_context_info = this.GetGameContext(GameContextType.MenuContext);

			UISupportAgent.PlayBGM("lobby_bgm");

			// The start-of-session work in this block runs only while on_start_game is set. It
			// counts the start, syncs data, prepares ads, grants a login reward if one is due and
			// reserves popups.
			if( GlobalUIAgent.instance.on_start_game )
			{
				// increase count
				UserDataManager.instance.AddStartCount();
				
				// sync
				UISupportAgent.CheckInitializationForUserData();
				UserDataManager.instance.SyncSavedUserData();
				
				// dirty flag
				GlobalUIAgent.instance.GameStarted();
				
				// start prepare ads
				UISupportAgent.PrepareAdsAll();
				
				// check log in reward
				System.DateTime current_time = System.DateTime.Now;
				if( UISupportAgent.IsAbleToGetLogInReward(current_time) )
				{
					UISupportAgent.OnReceiveLogInReward(current_time);
					GlobalUIAgent.instance.HaveLogInReward();
				}
				
				// reserve popups in here
				UISupportAgent.ReservePopupWhenGameStart();
			}

			// Max playable league and stage are computed once, then marked updated so later Menu
			// entries skip this.
			if( false == GlobalUIAgent.instance.max_league_and_stage_update )
			{
				GlobalUIAgent.instance.SetMaxPlayableLeagueAndStageAtGameStart();

				GlobalUIAgent.instance.MaxLeagueAndStageUpdated();
			}

			// UI 변경
			GlobalUIAgent.instance.WakeUpOutGameUI();
			OutGameEffectObj.instance.ToggleEffectGetItem(true);

			// After loading auto-save data, all menus are closed and the lobby is chosen, so the
			// switch below opens the lobby. The flags are reset further down, once the menus are
			// open.
			if( GlobalUIAgent.instance.just_loaded_auto_save_data_from_setting || GlobalUIAgent.instance.just_loaded_auto_save_data_from_popup )
			{
				GlobalUIAgent.instance.CloseAllMenus();
				GlobalUIAgent.instance.SetMenuToLobby();
			}

			// A MenuType not handled in the switch opens no menu.
			MenuType next_menu = GlobalUIAgent.instance.GetMenuToStartGameContextMenu();

			switch( next_menu )
			{
			case MenuType.Menu_Lobby:
				GoToLobby();
				break;
			case MenuType.Menu_SelectLeague:
				GoToSelectLeague();
				break;
			case MenuType.Menu_SelectStage:
				GoToSelectStage();
				break;
			case MenuType.Menu_GameReady:
				GoToGameReady();
				break;
			case MenuType.Menu_SelectCustomMission:
				GoToSelectCustomMission();
				break;
			case MenuType.Menu_DailyMission:
				GoToDailyMission();
				break;
			}

			if( GlobalUIAgent.instance.just_loaded_auto_save_data_from_setting || GlobalUIAgent.instance.just_loaded_auto_save_data_from_popup )
			{
				UserDataManager.instance.RefreshTeamDataToUserInfo();
				GlobalUIAgent.instance.ShowMsgPopUpForEndAutoSave();
				GlobalUIAgent.instance.ToggleLoadingAutoSaveDataStateFromMenuSetting(false);
				GlobalUIAgent.instance.ToggleLoadingAutoSaveDataStateFromPopup(false);
			}

			if( GlobalUIAgent.instance.newly_completed_daily_mission )
			{
				GlobalUIAgent.instance.OpenMenu( MenuType.Menu_MissionReward, MenuStyle.Exclusive );
			}

			if( GlobalUIAgent.instance.just_finished_lease_player )
			{
				GlobalUIAgent.instance.OpenMenu( MenuType.Menu_EndLeasePlayerFree, MenuStyle.Floating );
				GlobalUIAgent.instance.ShownEndLesePlayerFreePanel();
			}

			this.CancelAllReservedNotification();

			LocalAchieveManager.Inst.Init();
			
			// Holds the transition for three seconds. The Lobby state, its finish callback and any
			// queued transitions all wait until this delay is over.
			yield return new WaitForSeconds(3f);
		}

		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// Each GoTo helper opens the out-game HUD and then its target menu, both as Exclusive.
	/// </summary>
	private void GoToLobby()
	{
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_HudOutGame, MenuStyle.Exclusive );
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_Lobby, MenuStyle.Exclusive );
	}

	private void GoToSelectLeague()
	{
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_HudOutGame, MenuStyle.Exclusive );
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_SelectLeague, MenuStyle.Exclusive );
	}

	private void GoToSelectStage()
	{
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_HudOutGame, MenuStyle.Exclusive );
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_SelectStage, MenuStyle.Exclusive );
	}

	private void GoToGameReady()
	{
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_HudOutGame, MenuStyle.Exclusive );
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_GameReady, MenuStyle.Exclusive );
	}

	private void GoToSelectCustomMission()
	{
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_HudOutGame, MenuStyle.Exclusive );
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_SelectCustomMission, MenuStyle.Exclusive );
	}

	private void GoToDailyMission()
	{
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_HudOutGame, MenuStyle.Exclusive );
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_DailyMission, MenuStyle.Exclusive );
	}

	/// <summary>
	/// Registers ad placements with empty result handlers. The next-stage placement is registered
	/// only for users with no cash purchase.
	/// </summary>
	private IEnumerator RunModCommonContext_Impl(bool is_enter)
	{
		if( is_enter )
		{
			try
			{
				GameContextInfo game_context_info = this.GetGameContext(GameContextType.ModCommonContext);

				AdsAgent.instance.RegisterPlacement(AdsPlace.OnFreeCoin, delegate(AdsReturn ret_code){
				});

				AdsAgent.instance.RegisterPlacement(AdsPlace.OnLeaseTeamDoctor, delegate(AdsReturn ret_code){
				});

				if( false == UISupportAgent.HavePaidInCash() )
				{
					AdsAgent.instance.RegisterPlacement(AdsPlace.OnNextStage, delegate(AdsReturn ret_code){
					});
				}
			}
			catch( Exception e )
			{
				Application.Quit();
			}
		}
		else
		{
			GameContextInfo game_context_info = this.GetGameContext(GameContextType.ModCommonContext);
		}

		yield return new WaitForEndOfFrame();
	}

	private IEnumerator RunModNormalStageContext_Impl(bool is_enter)
	{
		if( is_enter )
		{
			GameContextInfo game_context_info = this.GetGameContext(GameContextType.ModNormalStageContext);

			// Adds the league scene on top of the loaded scenes. The polling loop below checks
			// every 0.2 s until loading is done.
			AsyncOperation async_league = Application.LoadLevelAdditiveAsync("league");

			// 로딩씬 넘어가도록 시간 줌
			while( !async_league.isDone )
			yield return new WaitForSeconds( 0.2f );

			yield return async_league;

			// The charge notification is scheduled only after the league scene has finished
			// loading.
			this.ReserveNotificationForEnergyFullCharge();
		}
		else
		{
			GameContextInfo game_context_info = this.GetGameContext(GameContextType.ModNormalStageContext);
		}

		yield return new WaitForEndOfFrame();
	}
	#endregion
}
