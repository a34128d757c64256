/*
 * A static facade that turns game events into Google Analytics views, timings and events sent
 * through AndroidGoogleAnalytics.instance. Start must run first, because it begins tracking and
 * creates the private instance. SetView and SelectUIAction read that instance's current view and
 * view start time, so calling them earlier dereferences a null instance. SetView also reports how
 * long the previous view was shown. The other methods build a category, action and label from
 * their arguments, some with a numeric value.
 */
using UnityEngine;

using ZaltaRix;

namespace ZaltaRix
{
	public class GoogleAnalytics
	{
		//============================================================
		// public, protected, private fields
		//============================================================

		protected GoogleAnalytics()
		{
			// Starting at Invalid makes the first SetView skip the timing report, because no real
			// view came before it.
			current_view = GameView.Invalid;
		}

		private static GoogleAnalytics singleton_instance { get; set; }

		private GameView current_view { get; set; }

		private float view_start_time { get; set; }
		
		//============================================================
		// public, protected, private methods
		//============================================================
		
		#region UTILITY METHODS
		public static string GetGameViewString( GameView game_view )
		{
			// Values not listed here, Invalid included, fall to the default branch and yield null.
			switch( game_view )
			{
			case GameView.Title:
				return "ViewTitle";
			case GameView.Lobby:
				return "ViewLobby";
			case GameView.ManagePlayer:
				return "ViewManagePlayer";
			case GameView.SelectTeamDoctor:
				return "ViewSelectTeamDoctor";
			case GameView.SelectLeague:
				return "ViewSelectLeague";
			case GameView.SelectStage:
				return "ViewSelectStage";
			case GameView.LockerRoom:
				return "ViewLockerRoom";
			case GameView.PlayGame:
				return "ViewPlayGame";
			case GameView.ManagePlayerInLockerRoom:
				return "ViewManagePlayerInLockerRoom";
			case GameView.SelectTeamDoctorInLockerRoom:
				return "ViewSelectTeamDoctorInLockerRoom";
			default:
				break;
			}
			
			return null;
		}
		#endregion
		
		#region PUBLIC API
		public static void Start()
		{ 
			// Tracking starts before the instance exists. Any existing instance is replaced, which
			// resets the current view to Invalid.
			AndroidGoogleAnalytics.instance.StartTracking();
		
			singleton_instance = new GoogleAnalytics();
		}

		// Views
		public static void SetView( ZaltaRix.GameView game_view )
		{
			// The view hit is sent on every call, even when the view has not changed; only the
			// timing below depends on a change.
			AndroidGoogleAnalytics.instance.SendView( GetGameViewString( game_view ) );
			
			GameView prevView = singleton_instance.current_view;
			if( prevView != game_view )
			{
				// Elapsed time is sent in milliseconds, labelled with the previous view's enum
				// name. Entering Lobby at 10.0 s and switching to Title at 12.5 s sends 2500
				// labelled "Lobby".
				if( prevView != GameView.Invalid )
					AndroidGoogleAnalytics.instance.SendTiming( "Stayingview", (long)((Time.time - singleton_instance.view_start_time) * 1000.0f), prevView.ToString() );
				
				singleton_instance.current_view = game_view;
				singleton_instance.view_start_time = Time.time;
			}
		}

		public static void SelectPlayer( string main_player_name, string sub_player_name )
		{
			AndroidGoogleAnalytics.instance.SendEvent( "Player", "Select", string.Format( "{0}-{1}", main_player_name, sub_player_name ) );
		}
		
		public static void BuyPlayer( string player_name )
		{
			AndroidGoogleAnalytics.instance.SendEvent( "Player", "Buy", player_name );
		}

		public static void SelectTeamDoctor( string doctor_name )
		{
			AndroidGoogleAnalytics.instance.SendEvent( "TeamDoctor", "Select", doctor_name );
		}
		
		public static void LeaseTeamDoctor( string doctor_name )
		{
			AndroidGoogleAnalytics.instance.SendEvent( "TeamDoctor", "Lease", doctor_name );
		}

		// Purchases
		public static void BuyItem( string item_name )
		{
			AndroidGoogleAnalytics.instance.SendEvent( "Item", "Buy", item_name );
		}
		
		// Actions
		public static void SelectUIAction( GameUIAction action_type )
		{
			// ClickEnterLockerRoom is dropped here; ActionEnterLockerRoom sends that action with a
			// stage code as its label. Other actions are labelled with the current view's enum
			// name.
			if( action_type == GameUIAction.ClickEnterLockerRoom )
				return;
			
			AndroidGoogleAnalytics.instance.SendEvent( "UI Action", action_type.ToString(), GoogleAnalytics.singleton_instance.current_view.ToString() );
		}
		
		public static void ActionEnterLockerRoom( GameUIAction action_type, int league_index, int stage_index )
		{
			// Packs league and stage into one number: league 2 and stage 5 give 205 and the label
			// "0205". stage_index must stay below 100 for each pair to get a distinct code.
			int stage = league_index * 100 + stage_index;
			AndroidGoogleAnalytics.instance.SendEvent( "UI Action", GameUIAction.ClickEnterLockerRoom.ToString(), stage.ToString( "0000" ) );
		}
		
		public static void ActionPlayGame( string main_player_name, string sub_player_name, int league_index, int stage_index, bool is_use_change_player, bool is_use_health_drink, bool is_use_shooting_powerup, bool is_use_rush_startup, bool is_use_time_bonus, bool is_use_one_more_attack, bool is_use_half_gauge )
		{
			// Builds the label from the players, league, two-digit stage and each item flag, in a
			// fixed order. Main "A", sub "B", league 1 and stage 3 with only the health drink give
			// "main-A-sub-B-league_1-stage_03-item_health_drink".
			string league = string.Format( "league_{0}", league_index );
			string stage = string.Format( "stage_{0}", stage_index.ToString( "00" ) );
			
			string playerData = "main-"+main_player_name+"-sub-"+sub_player_name;
			string postfix = playerData + "-" + league + "-" + stage;
			
			if( is_use_change_player )
				postfix += "-item_change_player";
			
			if( is_use_health_drink ) 
				postfix += "-item_health_drink";
			
			if( is_use_shooting_powerup ) 
				postfix += "-item_shooting_powerup";
			
			if( is_use_rush_startup ) 
				postfix += "-item_rush_startup";
			
			if( is_use_time_bonus ) 
				postfix += "-item_time_bonus";
			
			if( is_use_one_more_attack ) 
				postfix += "-item_one_more_attack";
			
			if( is_use_half_gauge ) 
				postfix += "-item_half_gauge";
			
			AndroidGoogleAnalytics.instance.SendEvent( "PlayGame", "Start", postfix );
		}
		
		public static void ActionGameResult( bool is_win, int total_point )
		{
			// The outcome goes in the label, and total_point becomes the event's numeric value.
			AndroidGoogleAnalytics.instance.SendEvent( "PlayGame", "Result", is_win? "win" : "lose", (long)total_point );
		}
		
		public static void ActionGameResultNormal( bool is_win, int league, int stage )
		{
			string postfix = string.Empty;
			
			// Labels look like "win-league_1-stage_3"; unlike in ActionPlayGame, the stage is not
			// zero-padded here.
			if( is_win )
				postfix = string.Format( "win-league_{0}-stage_{1}", league, stage );
			else
				postfix = string.Format( "lose-league_{0}-stage_{1}", league, stage );
			
			AndroidGoogleAnalytics.instance.SendEvent( "PlayGame", "Result_Normal", postfix );
		}
		
		public static void ActionGameResultMission( bool is_win, string mission_id )
		{
			string postfix = string.Empty;

			if( is_win )
				postfix = string.Format( "win-{0}", mission_id );
			else
				postfix = string.Format( "lose-{0}", mission_id );
			
			AndroidGoogleAnalytics.instance.SendEvent( "PlayGame", "Result_Mission", postfix );
		}
		
		public static void ActionGameExecuteApp()
		{
			AndroidGoogleAnalytics.instance.SendEvent( "PlayGame", "Execute_App", "Execute" );
		}
		
		public static void ActionStageOpen( int league, int stage )
		{
			string postfix = string.Format( "league_{0}-stage_{1}", league, stage );		
			AndroidGoogleAnalytics.instance.SendEvent( "PlayGame", "Stage_Open", postfix );
		}
		
		/*
		  In Game Actions
		 */
		public static void InGameAction_Move( bool is_left )
		{
			AndroidGoogleAnalytics.instance.SendEvent( "InGameAction", "Move", is_left? "left" : "right" );
		}
		
		public static void InGameAction_Attack( int hit_enemy_count )
		{
			// Numeric in-game events use a fixed label and carry the count or distance as the
			// event value.
			AndroidGoogleAnalytics.instance.SendEvent( "InGameAction", "Attack", "enemy", (long)hit_enemy_count );
		}
		
		public static void InGameAction_Shot( int centmeter_from_goalpost )
		{
			AndroidGoogleAnalytics.instance.SendEvent( "InGameAction", "Shot", "distance", (long)centmeter_from_goalpost );
		}
		
		public static void InGameAction_Hit( string enemy_name )
		{
			AndroidGoogleAnalytics.instance.SendEvent( "InGameAction", "Hit", enemy_name );
		}
		
		public static void InGameAction_GetItem( string item_name )
		{
			AndroidGoogleAnalytics.instance.SendEvent( "InGameAction", "GetItem", item_name );
		}
		
		public static void InGameAction_GetStarPoint( ZaltaRix.StarType star_type )
		{
			// Star pickups are reported under the GetItem action like other items. Any other
			// StarType throws, so callers must pass one of the three star points.
			switch( star_type )
			{
			case StarType.StarPoint_1:
				AndroidGoogleAnalytics.instance.SendEvent( "InGameAction", "GetItem", "star_1" );
				break;
			case StarType.StarPoint_2:
				AndroidGoogleAnalytics.instance.SendEvent( "InGameAction", "GetItem", "star_2" );
				break;
			case StarType.StarPoint_3:
				AndroidGoogleAnalytics.instance.SendEvent( "InGameAction", "GetItem", "star_3" );
				break;
			default:
				throw new System.Exception( "invalid star" );
			}
		}
		
		public static void InGameAction_GetGoldCoin( int gold_coin )
		{
			AndroidGoogleAnalytics.instance.SendEvent( "InGameAction", "GetItem", "coin", (long)gold_coin );
		}
		#endregion
	}
}
