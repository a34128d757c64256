using System;
using System.Linq;

using UnityEngine;
using Xunit;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

namespace Game.Tests
{
	// Lobby hub, league and stage select, locker room and energy, driven through the host's commands.
	[Collection("EngineLoop")]
	public class LobbyTests : TestGame
	{
		[Fact]
		public void LobbyShowsTeamAndEachButtonOpensItsScreen()
		{
			BootToLobby(2);

			Menu_Lobby lobby = Menu<Menu_Lobby>(MenuType.Menu_Lobby);
			Assert.Equal("Kavini", lobby._label_first_player_name.text);
			Assert.Equal("Scimitar", lobby._label_second_player_name.text);
			Assert.Equal("0", lobby._label_energy_custom_count.text);
			Assert.False(lobby._transform_trainer_on_employ.gameObject.activeSelf);
			Assert.True(lobby._transform_doctor_on_empty.gameObject.activeSelf);
			Assert.All(lobby._transform_league_clear, t => Assert.False(t.gameObject.activeSelf));
			// The first day's login reward waits unread in the mailbox: the badge is on.
			Assert.Contains(User.message_list, m => !m.is_read);
			Assert.True(lobby._transform_mail_notification.gameObject.activeSelf);
			// Google Play signed in on the lobby's first activation: leaderboard and achievements show, login hides.
			Assert.True(lobby._transform_btn_leaderboard.gameObject.activeSelf);
			Assert.False(lobby._transform_btn_google_login.gameObject.activeSelf);

			var buttons = new[]
			{
				Tuple.Create("OnClick_BtnSelectLeague", MenuType.Menu_SelectLeague),
				Tuple.Create("OnClick_BtnTournament", MenuType.Menu_DailyMission),
				Tuple.Create("OnClick_BtnPlayerManagement", MenuType.Menu_PlayerManagement),
				Tuple.Create("OnClick_BtnTrainerManagement", MenuType.Menu_TrainerManagement),
				Tuple.Create("OnClick_BtnTeamDoctorManagement", MenuType.Menu_TeamDoctorManagement),
				Tuple.Create("OnClick_BtnShop", MenuType.Menu_Shop),
				Tuple.Create("OnClick_BtnMailBox", MenuType.Menu_MailBox),
				Tuple.Create("OnClick_BtnSetting", MenuType.Menu_Setting),
				Tuple.Create("OnClick_BtnInputCoupon", MenuType.Menu_CouponEvent),
				Tuple.Create("OnClick_InsertCoupon", MenuType.Menu_AskPanel),
			};
			foreach (var button in buttons)
			{
				Run("click Menu_Lobby " + button.Item1, "run 1");
				Assert.True(ActiveMenu(button.Item2) != null, button.Item1 + " did not open " + button.Item2);
				Run("back", "run 1");
				Assert.True(ActiveMenu(MenuType.Menu_Lobby) != null, "no lobby after closing " + button.Item2);
			}
		}

		// A hire older than three hours ends when the lobby shows it; a fresh one counts down.
		[Fact]
		public void ExpiredStaffLeavesTeamAndHiredStaffShowsTimer()
		{
			BootToLobby(2);
			// The trainer list is made on first use, as the trainer screen does.
			int trainer_id = (int)UISupportAgent.GetTrainerData()[0].char_table_id;
			int doctor_id = (int)User.team_doctor_list[0].char_table_id;
			User.UpdateTrainerState(trainer_id, true);
			User.trainer_list[0].employ_start_time = DateTime.Now.AddHours(-3).AddSeconds(-5);
			User.SetTrainerInTeam(trainer_id);
			User.UpdateTeamDoctorState(doctor_id, true);
			User.SetTeamDoctorInTeam(doctor_id);

			// Leaving the lobby and coming back activates it again.
			Run("click Menu_Lobby OnClick_BtnSelectLeague", "run 1", "click Menu_SelectLeague OnClick_BtnBack", "run 1");

			Menu_Lobby lobby = Menu<Menu_Lobby>(MenuType.Menu_Lobby);
			Assert.Equal((KeyEnum_TableTrainer)0, User.current_team.trainer_id);
			Assert.False(User.trainer_list[0].on_employ);
			Assert.False(lobby._transform_trainer_on_employ.gameObject.activeSelf);

			Assert.Equal((KeyEnum_TableDoctor)doctor_id, User.current_team.doctor_id);
			Assert.True(lobby._transform_doctor_on_employ.gameObject.activeSelf);
			Assert.False(string.IsNullOrEmpty(lobby._label_doctor_name.text));
			Assert.StartsWith("2:59:", lobby._label_doctor_timer.text);
		}

		[Fact]
		public void LeagueListLocksUnopenedLeaguesAndGoOpensLockerRoom()
		{
			BootToLobby(2);
			Run("click Menu_Lobby OnClick_BtnStartGame", "run 1");

			LeagueComponent[] leagues = EngineLoop.AllObjects.Where(go => go.activeInHierarchy && go.name == "league_comp")
				.Select(go => go.GetComponent<LeagueComponent>()).ToArray();
			Assert.Equal(5, leagues.Length);
			Assert.True(leagues[0]._transform_unlock_root.gameObject.activeSelf);
			Assert.Equal("0/3", leagues[0]._label_stage_challenge_state.text);
			Assert.False(leagues[1]._transform_unlock_root.gameObject.activeSelf);
			Assert.True(leagues[1]._transform_locked_root.gameObject.activeSelf);
			Assert.Equal("Clear the Segonda League to open.", leagues[1]._label_unlock_condition.text);

			Run("click league_comp#1 OnClick_EnterThisLeague", "run 1");
			Assert.NotNull(ActiveMenu(MenuType.Menu_SelectStage));
			Assert.Equal(1192, GlobalUIAgent.instance.selected_stage_id);

			// The second stage is locked: its tap is ignored.
			Run("click _list_stage_comp#2 OnClick_ThisStage");
			Assert.Equal(1192, GlobalUIAgent.instance.selected_stage_id);

			Run("click Menu_SelectStage OnClick_BtnGoToPlayReady", "run 1");
			Assert.Null(ActiveMenu(MenuType.Menu_SelectStage));
			Assert.Equal("Segonda 1-1", Menu<Menu_GameReady>(MenuType.Menu_GameReady)._label_stage_name.text);
		}

		// The map opens at the last stage the user has reached; "Go" with no stage does nothing.
		[Fact]
		public void StageMapOpensAtHighestReachedStageAndGoNeedsAStage()
		{
			BootToLobby(2);
			User.ChangeStageDataContext(new StageData() { stage_id = KeyEnum_TableStage.STAGE_01, play_count = 1, win_count = 1, clear_rank = 2 });
			User.ChangeStageDataContext(new StageData() { stage_id = (KeyEnum_TableStage)1193 });
			GlobalUIAgent.instance.SetPlayableMaxStageId(1193);

			Run("click Menu_Lobby OnClick_BtnStartGame", "run 1", "click league_comp#1 OnClick_EnterThisLeague", "run 1");
			Assert.Equal(1193, GlobalUIAgent.instance.selected_stage_id);
			Assert.Equal("Segonda 1-2", Menu<Menu_SelectStage>(MenuType.Menu_SelectStage)._label_stage_name.text);

			// Stage 1-1 is playable, so its tap selects it.
			Run("click _list_stage_comp#1 OnClick_ThisStage");
			Assert.Equal(1192, GlobalUIAgent.instance.selected_stage_id);

			GlobalUIAgent.instance.ResetSelectedStage();
			Run("click Menu_SelectStage OnClick_BtnGoToPlayReady", "run 1");
			Assert.NotNull(ActiveMenu(MenuType.Menu_SelectStage));
			Assert.Null(ActiveMenu(MenuType.Menu_GameReady));
		}

		// An item toggles on and off; "Start" charges the selected items that
		// are not in stock, uses the stocked one, takes one energy and starts the match.
		[Fact]
		public void StartChargesSelectedItemsUsesStockAndStartsMatch()
		{
			BootToLobby(2);
			User.AddConsumableItemToStorage((int)KeyEnum_TableItem.TIME_BONUS, 1);
			GoToLockerRoom();
			Assert.True(User.consumable_item_dic[KeyEnum_TableItem.TIME_BONUS]);

			// First slot: the health drink, 150 coins.
			Run("click _item_component#1 OnClick_ThisItem", "click _item_component#1 OnClick_ThisItem");
			Assert.False(User.consumable_item_dic[KeyEnum_TableItem.HEALTH_DRINK]);
			Run("click _item_component#1 OnClick_ThisItem");
			Assert.True(User.consumable_item_dic[KeyEnum_TableItem.HEALTH_DRINK]);
			Assert.Equal("150", Menu<Menu_GameReady>(MenuType.Menu_GameReady)._label_price.text);

			int coin = User.account_data.coin;
			Run("click Menu_GameReady OnClick_BtnGameStart");

			Assert.Equal(coin - 150, User.account_data.coin);
			Assert.Equal(7, User.account_data.energy);
			Assert.Equal(0, User.consumable_item_storage[KeyEnum_TableItem.TIME_BONUS]);
			Assert.Null(ActiveMenu(MenuType.Menu_GameReady));
			Run("run 1");
			Assert.Equal(GameFlowState.ModNormalStage, CurrentState());
		}

		// Too few coins for the selected items shows 2442/2443 and takes nothing.
		[Fact]
		public void StartWithTooFewCoinsShowsMessageAndTakesNothing()
		{
			BootToLobby(2);
			User.RemoveCoin(User.account_data.coin - 100);
			GoToLockerRoom();

			Run("click _item_component#1 OnClick_ThisItem", "click Menu_GameReady OnClick_BtnGameStart", "run 1");

			Assert.Equal("Not enough coins for the items. Remove items or get more coins.", MsgboxText());
			Assert.Equal(100, User.account_data.coin);
			Assert.Equal(8, User.account_data.energy);
			Assert.NotNull(ActiveMenu(MenuType.Menu_GameReady));
			Assert.Equal(GameFlowState.LobbyState, CurrentState());
		}

		// On the tutorial stage 1193 the two tutorial items are selected, free, and can't be deselected.
		[Fact]
		public void TutorialStageForcesItsItemsFree()
		{
			BootToLobby(2);
			User.ChangeStageDataContext(new StageData() { stage_id = (KeyEnum_TableStage)1193 });
			GlobalUIAgent.instance.SetPlayableMaxStageId(1193);
			GoToLockerRoom();
			Assert.True(User.consumable_item_dic[KeyEnum_TableItem.RUSH_STARTUP]);
			Assert.True(User.consumable_item_dic[KeyEnum_TableItem.HALF_GAUGE]);

			// Third slot: the rush start.
			Run("click _item_component#3 OnClick_ThisItem", "run 1");
			Assert.Equal("This item is needed for the tutorial.", MsgboxText());
			Assert.True(User.consumable_item_dic[KeyEnum_TableItem.RUSH_STARTUP]);

			int coin = User.account_data.coin;
			Run("back", "click Menu_GameReady OnClick_BtnGameStart");
			Assert.Equal(coin, User.account_data.coin);
			Assert.Equal(7, User.account_data.energy);
		}

		// Each full 600 s since the last change credits a point, up to 8, and the HUD counts down to the next.
		[Fact]
		public void EnergyRegeneratesOnePointPerTenMinutesUpToEight()
		{
			BootToLobby(2);
			User.ChangeEnergy(3);
			User.account_data.energy_modified_time = DateTime.Now.AddSeconds(-1250);
			Messenger.Broadcast("update_energy");
			Run("run 2");

			Menu_HudOutGame hud = Menu<Menu_HudOutGame>(MenuType.Menu_HudOutGame);
			Assert.Equal(5, User.account_data.energy);
			Assert.Matches("^9:[0-5][0-9]$", hud._label_energy.text);

			User.account_data.energy_modified_time = DateTime.Now.AddHours(-2);
			Run("run 2");
			Assert.Equal(8, User.account_data.energy);
			Assert.Equal("8", hud._label_energy.text);
		}

		// "Buy energy" refills for 100 coins a missing point after the confirm; when full it shows 2266.
		[Fact]
		public void BuyEnergyRefillsForCoinsAfterConfirmAndRefusesWhenFull()
		{
			BootToLobby(2);
			User.ChangeEnergy(5);
			int coin = User.account_data.coin;

			Run("click Menu_HudOutGame OnClick_BtnBuyEnergy", "run 1");
			Assert.Equal("Buy 3 energy for 300 coins?", Menu<Menu_AskPanel>(MenuType.Menu_AskPanel)._label_description.text);
			Assert.Equal(5, User.account_data.energy);

			Run("click Menu_AskPanel OnClick_BtnConfirm", "run 1");
			Assert.Equal(8, User.account_data.energy);
			Assert.Equal(coin - 300, User.account_data.coin);

			Run("click Menu_HudOutGame OnClick_BtnBuyEnergy", "run 1");
			Assert.Equal("Energy is already full.", MsgboxText());
			Assert.Equal(coin - 300, User.account_data.coin);
		}
	}
}
