using System;
using System.Collections.Generic;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

namespace ZaltaRix
{
	/// <summary>
	/// Remembers the players, leagues and custom missions opened by a game result until the menu
	/// that shows them is activated (players: the out-game HUD, leagues: league select, custom
	/// missions: custom mission select). That menu asks for them with DoProcessForUnlocked*, which
	/// turns each into an unlock panel; the panels come one at a time, the next one when the
	/// previous is closed.
	/// </summary>
	public class UnlockManager
	{
		private static UnlockManager _instance;

		private List<int> _new_player_ids = new List<int>();
		private List<int> _new_league_ids = new List<int>();
		private List<int> _new_custom_mission_stage_ids = new List<int>();
		private Queue<Action> _pending_panels = new Queue<Action>();

		public static UnlockManager instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new UnlockManager();
				}
				return _instance;
			}
		}

		public bool unlocked_new_player
		{
			get { return _new_player_ids.Count > 0; }
		}

		public bool unlocked_new_league
		{
			get { return _new_league_ids.Count > 0; }
		}

		public bool unlocked_new_custom_mission
		{
			get { return _new_custom_mission_stage_ids.Count > 0; }
		}

		//------------------------------------------------------------------ opened by a game result
		public void OnOpenedNewPlayer(List<int> player_ids)
		{
			for (int i = 0; i < player_ids.Count; ++i)
			{
				if (_new_player_ids.Contains(player_ids[i]) == false)
				{
					_new_player_ids.Add(player_ids[i]);
				}
			}
		}

		public void OnOpenedNewLeague(int league_id)
		{
			if (_new_league_ids.Contains(league_id) == false)
			{
				_new_league_ids.Add(league_id);
			}
		}

		public void OnOpenedNewCustomMission(int stage_id)
		{
			if (_new_custom_mission_stage_ids.Contains(stage_id) == false)
			{
				_new_custom_mission_stage_ids.Add(stage_id);
			}
		}

		//------------------------------------------------------------------ shown by the menus
		public void DoProcessForUnlockedNewPlayer()
		{
			for (int i = 0; i < _new_player_ids.Count; ++i)
			{
				UnlockMemberInfo info = new UnlockMemberInfo() { unlock_member_type = UnlockMemberType.Player, unlock_member_id = _new_player_ids[i] };
				_pending_panels.Enqueue(() => GlobalUIAgent.instance.OpenUnlockPanel(info));
			}
			_new_player_ids.Clear();

			ShowNextPanel();
		}

		public void DoProcessForUnlockedNewLeague()
		{
			for (int i = 0; i < _new_league_ids.Count; ++i)
			{
				UnlockMemberInfo info = new UnlockMemberInfo() { unlock_member_type = UnlockMemberType.League, unlock_member_id = _new_league_ids[i] };
				_pending_panels.Enqueue(() => GlobalUIAgent.instance.OpenUnlockPanel(info));
			}
			_new_league_ids.Clear();

			ShowNextPanel();
		}

		/// <summary>
		/// A custom mission has no picture on the unlock panel, so it gets the text panel: UI text
		/// 2290 with the mission stage's name in its first placeholder.
		/// </summary>
		public void DoProcessForUnlockedNewCustomMission()
		{
			for (int i = 0; i < _new_custom_mission_stage_ids.Count; ++i)
			{
				TableStage table_stage = UISupportAgent.GetTableStage(_new_custom_mission_stage_ids[i]);
				string text = string.Format(LocalizeAgent.instance.GetTextForUIText(2290), LocalizeAgent.instance.GetTextForStage(table_stage.name_id));
				_pending_panels.Enqueue(() => GlobalUIAgent.instance.OpenUnlockPanel(text));
			}
			_new_custom_mission_stage_ids.Clear();

			ShowNextPanel();
		}

		public void OnClosedUnlockPanel()
		{
			ShowNextPanel();
		}

		/// <summary>
		/// Opens the oldest panel still waiting. Panels left waiting because a panel was closed
		/// without its confirm button come with the next batch.
		/// </summary>
		private void ShowNextPanel()
		{
			if (_pending_panels.Count == 0)
			{
				return;
			}

			_pending_panels.Dequeue()();
		}
	} // class UnlockManager
} // namespace ZaltaRix
