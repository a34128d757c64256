using System;
using System.IO;
using System.Linq;

using Host;
using UnityEngine;
using Xunit;

using ZaltaRix;

namespace Game.Tests
{
	[Collection("EngineLoop")]
	public class ProgressTests : TestGame
	{
		// What GameStateShoot does when a shot goes in (Delayed_1_StartUI).
		private static void ScoreGoals(int count)
		{
			for (int i = 0; i < count; i++)
			{
				InGameCalc.ShootCount++;
				InGameCalc.AddWinningPointByGoal(new Vector3(0f, 0f, 100f));
				InGameCalc.GoalCount++;
			}
		}

		// The match's end: the call GameStateShoot, TimerUI (time up) and GameStateDead make. The result menu opens
		// and starts saving the play.
		private static T OpenResult<T>(MenuType result_menu) where T : MonoBehaviour
		{
			Run("click InGameRoot ChangeState RESULT");
			StepUntil(() => ActiveMenu(result_menu) != null, 30 * 5);
			GameObject menu = ActiveMenu(result_menu);
			Assert.NotNull(menu);
			return menu.GetComponent<T>();
		}

		// The match's end, once the result menu has saved the play.
		private static T EndMatch<T>(MenuType result_menu) where T : MonoBehaviour
		{
			T result = OpenResult<T>(result_menu);
			Run("run 5");
			return result;
		}

		private static StageData Stage(int stage_id)
		{
			return UserDataManager.instance.stage_data_list.FirstOrDefault(s => (int)s.stage_id == stage_id);
		}

		// The stage map is open on the highest playable stage: locker room, kick-off.
		private static void PlayFromStageMap()
		{
			Run("click Menu_SelectStage OnClick_BtnGoToPlayReady", "run 2",
				"click Menu_GameReady OnClick_BtnGameStart");
			StepUntil(() => CurrentState() == GameFlowState.ModNormalStage && InGameMain.Inst != null && InGameMain.Inst.IsReady, 30 * 30);
			Assert.True(InGameMain.Inst != null && InGameMain.Inst.IsReady);
		}

		private static Menu_GameResult WinStage()
		{
			ScoreGoals(InGameCalc.ClearGoalScore + 1);
			return EndMatch<Menu_GameResult>(MenuType.Menu_GameResult);
		}

		[Fact]
		public void WinningTheStagesOfALeagueOpensTheNextStagesAndTheNextLeague()
		{
			BootToLobby(1);
			GoToStageMap();
			PlayFromStageMap();

			int coin_before = UserDataManager.instance.account_data.coin;
			int ticket_before = UserDataManager.instance.account_data.energy_custom_mission;
			InGameCalc.CoinCount = 10;
			InGameCalc.Star_2_Count = 3;
			Menu_GameResult result = WinStage();

			Assert.True(result._transform_win_panel.gameObject.activeSelf);
			Assert.Equal("+5,440 (1)", result._label_goal.text);
			Assert.Equal("+600 (3)", result._label_get_star.text);
			// Reward 1590: 5 coins a pickup, 100 for the win, one ticket.
			Assert.Equal("+50(10)", result._label_coin_from_play.text);
			Assert.Equal("+100", result._label_coin_from_win_reward.text);
			Assert.Equal(coin_before + 150, UserDataManager.instance.account_data.coin);
			Assert.Equal(ticket_before + 1, UserDataManager.instance.account_data.energy_custom_mission);
			Assert.True(result._transform_btn_set.gameObject.activeSelf);

			// No damage and no missed shot: three stars; the next stage is open.
			Assert.Equal(3, result._transform_rank_star.Count(star => star.gameObject.activeSelf));
			StageData played = Stage(1192);
			Assert.Equal(3, played.clear_rank);
			Assert.Equal(1, played.win_count);
			Assert.NotNull(Stage(1193));
			Assert.Equal(1193, GlobalUIAgent.instance.playable_max_stage_id);

			// Continue: the stage map of the next stage.
			LeaveMatch("click Menu_GameResult OnClick_BtnContinue", MenuType.Menu_SelectStage);
			Assert.Equal(1193, GlobalUIAgent.instance.selected_stage_id);
			PlayFromStageMap();
			WinStage();
			LeaveMatch("click Menu_GameResult OnClick_BtnContinue", MenuType.Menu_SelectStage);
			Assert.Equal(1194, GlobalUIAgent.instance.selected_stage_id);
			PlayFromStageMap();
			coin_before = UserDataManager.instance.account_data.coin;
			result = WinStage();

			// The league's last stage opens the first stage of the next league, and its reward
			// takes no lower-league cut.
			Assert.Equal("100", result._label_reward_value.text);
			Assert.Equal(coin_before + 100, UserDataManager.instance.account_data.coin);
			Assert.Equal(1290, GlobalUIAgent.instance.playable_max_league_id);
			Assert.Equal(1195, GlobalUIAgent.instance.playable_max_stage_id);
			Assert.Contains(UserDataManager.instance.league_data_list, l => (int)l.league_id == 1290);
			Assert.True(UserDataManager.instance.league_data_list.First(l => (int)l.league_id == 1289).is_cleared);

			// Continue after a new league: the league list.
			LeaveMatch("click Menu_GameResult OnClick_BtnContinue", MenuType.Menu_SelectLeague);
		}

		[Fact]
		public void LostLeagueMatchSavesThePlayButOpensNothingAndRetryGoesToTheLockerRoom()
		{
			BootToLobby(1);
			GoToStageMap();
			PlayFromStageMap();

			int coin_before = UserDataManager.instance.account_data.coin;
			int ticket_before = UserDataManager.instance.account_data.energy_custom_mission;
			InGameCalc.CoinCount = 4;
			Menu_GameResult result = OpenResult<Menu_GameResult>(MenuType.Menu_GameResult);
			StepUntil(() => result._transform_lose_panel.gameObject.activeSelf, 30);
			// No button leaves the screen before the play is saved.
			Assert.False(result._transform_btn_set_in_lose.gameObject.activeSelf);
			Run("run 5");
			Assert.True(result._transform_btn_set_in_lose.gameObject.activeSelf);

			Assert.True(result._transform_lose_panel.gameObject.activeSelf);
			Assert.False(result._transform_win_panel.gameObject.activeSelf);
			Assert.Equal("+20(4)", result._label_coin_from_play_in_lose.text);
			Assert.Equal(coin_before + 20, UserDataManager.instance.account_data.coin);
			Assert.Equal(ticket_before, UserDataManager.instance.account_data.energy_custom_mission);

			StageData played = Stage(1192);
			Assert.Equal(0, played.win_count);
			Assert.Equal(0, played.clear_rank);
			Assert.Null(Stage(1193));
			Assert.Equal(1192, GlobalUIAgent.instance.playable_max_stage_id);

			LeaveMatch("click Menu_GameResult OnClick_BtnRetry", MenuType.Menu_GameReady);
			Assert.Equal(1192, GlobalUIAgent.instance.selected_stage_id);
		}

		[Fact]
		public void LocalAchievementIsStoredShownAndRewardedOnce()
		{
			BootToLobby(1);
			GoToStageMap();
			PlayFromStageMap();
			int mail_before = UserDataManager.instance.message_list.Count;

			// Five goals in the Segonda league complete local achievement 202 (a ticket).
			ScoreGoals(5);
			EndMatch<Menu_GameResult>(MenuType.Menu_GameResult);
			Assert.True(LocalAchieveManager.Inst.IsCompleted());

			LeaveMatch("click Menu_GameResult OnClick_BtnReturnToMain", MenuType.Menu_TeamDoctor_Bottom);
			Run("run 0.5");
			Menu_TeamDoctorButtom banner = ActiveMenu(MenuType.Menu_TeamDoctor_Bottom).GetComponent<Menu_TeamDoctorButtom>();
			Assert.Equal("Five goals in the Segonda League! A ticket is in your mailbox.", banner.l_msg.text);
			Assert.Equal(mail_before + 1, UserDataManager.instance.message_list.Count);
			Assert.Equal(1, UserDataManager.instance.message_list.Last().energy_custom_item);
			Assert.False(LocalAchieveManager.Inst.IsCompleted());

			// Five more goals: the stored achievement is not completed or paid again.
			Run("run 5");
			GoToStageMap();
			PlayFromStageMap();
			ScoreGoals(5);
			EndMatch<Menu_GameResult>(MenuType.Menu_GameResult);
			Assert.False(LocalAchieveManager.Inst.IsCompleted());
			LeaveMatch("click Menu_GameResult OnClick_BtnReturnToMain", MenuType.Menu_Lobby);
			Assert.Null(ActiveMenu(MenuType.Menu_TeamDoctor_Bottom));
			Assert.Equal(mail_before + 1, UserDataManager.instance.message_list.Count);
		}

		// What the program prints while a command runs.
		private static string Printed(string command)
		{
			TextWriter console = Console.Out;
			StringWriter printed = new StringWriter();
			Console.SetOut(printed);
			try
			{
				Run(command);
			}
			finally
			{
				Console.SetOut(console);
			}
			return printed.ToString();
		}

		private static int StoredItems()
		{
			return UserDataManager.instance.consumable_item_storage.Values.Sum();
		}

		// Star pickups during a winning-point mission: the mission ends the match when it is reached.
		private static Menu_GameResultDailyMission WinWinningPointMission()
		{
			StepUntil(() => CurrentState() == GameFlowState.ModNormalStage && InGameMain.Inst != null && InGameMain.Inst.IsReady, 30 * 30);
			Assert.True(InGameMain.Inst.CustomMission.IsCustomMissionMode);
			while (!InGameMain.Inst.CustomMission.IsComplete)
			{
				InGameCalc.AddWinningPointByStar(ITEM_TYPE.STAR3);
			}
			StepUntil(() => ActiveMenu(MenuType.Menu_GameResultDailyMission) != null, 30 * 5);
			GameObject menu = ActiveMenu(MenuType.Menu_GameResultDailyMission);
			Assert.NotNull(menu);
			Run("run 3");
			return menu.GetComponent<Menu_GameResultDailyMission>();
		}

		[Fact]
		public void DailyMissionUsesATicketRecordsItsClearAndPaysTheTierOnce()
		{
			BootToLobby(1);
			Run("click Menu_Lobby OnClick_BtnTournament", "run 2");
			Menu_DailyMission mission = ActiveMenu(MenuType.Menu_DailyMission).GetComponent<Menu_DailyMission>();
			Assert.Equal(5, EngineLoop.AllObjects.Count(go => go.activeInHierarchy && go.GetComponent<MissionComponent>() != null));
			Assert.Equal(1207, GlobalUIAgent.instance.selected_stage_id);
			Assert.Equal("Mission 1 Easy", mission._label_mission_title.text);

			// Tapping the selected tab again does nothing; the other tab shows the set's next stage.
			Assert.DoesNotContain("[Audio]", Printed("click Menu_DailyMission OnTap_BtnDifficultyEasy"));
			Run("click Menu_DailyMission OnTap_BtnDifficultyNormal");
			Assert.Equal(1208, GlobalUIAgent.instance.selected_stage_id);
			Assert.Equal("Mission 1 Normal", mission._label_mission_title.text);
			Run("click Menu_DailyMission OnTap_BtnDifficultyEasy");

			// No ticket: 2274/2275 and no match.
			Run("click Menu_DailyMission OnClick_BtnStartGame", "run 2", "click Menu_GameReady OnClick_BtnGameStart", "run 1");
			Assert.Equal("No mission ticket. Win league stages to get tickets.", ActiveMenu(MenuType.Menu_MsgBox).GetComponent<Menu_MsgBox>()._label_context.text);
			Assert.Equal(GameFlowState.LobbyState, CurrentState());
			Run("click Menu_MsgBox OnClick_BtnConfirm", "run 1");

			// The other four easy missions are cleared today; one ticket.
			foreach (int stage_id in new[] { 1210, 1213, 1216, 1219 })
			{
				UserDataManager.instance.AddMissionClearCount(stage_id);
			}
			UserDataManager.instance.AddEnergyCustomMission(1);
			int coin_before = UserDataManager.instance.account_data.coin;
			int energy_before = UserDataManager.instance.account_data.energy;
			int items_before = StoredItems();

			Run("click Menu_GameReady OnClick_BtnGameStart");
			Menu_GameResultDailyMission result = WinWinningPointMission();
			Assert.Equal(0, UserDataManager.instance.account_data.energy_custom_mission);
			Assert.Equal("2", result._label_reward_item_count.text);
			Assert.True(UISupportAgent.IsThisMissionCleared(1207));
			// Easy item x2, stage reward 1591 (50 coins), easy tier reward 2619 (300 coins, 1 energy).
			Assert.Equal(items_before + 2, StoredItems());
			Assert.Equal(coin_before + 50 + 300, UserDataManager.instance.account_data.coin);
			Assert.Equal(energy_before + 1, UserDataManager.instance.account_data.energy);
			Assert.True(UserDataManager.instance.account_data.cleared_all_in_mission_easy);

			// Back in the lobby the tier reward pops up.
			LeaveMatch("click Menu_GameResultDailyMission OnClick_BtnReturnToMain", MenuType.Menu_MissionReward);
			Assert.Equal("300", ActiveMenu(MenuType.Menu_MissionReward).GetComponent<Menu_MissionReward>()._label_coin_count.text);

			// The same mission again: its item and stage reward, no second tier reward.
			Run("click Menu_MissionReward OnClick_BtnConfirm", "run 1", "click Menu_Lobby OnClick_BtnTournament", "run 2",
				"click Menu_DailyMission OnTap_BtnDifficultyEasy", "click Menu_DailyMission OnClick_BtnStartGame", "run 2");
			UserDataManager.instance.AddEnergyCustomMission(1);
			coin_before = UserDataManager.instance.account_data.coin;
			Run("click Menu_GameReady OnClick_BtnGameStart");
			WinWinningPointMission();
			Assert.Equal(coin_before + 50, UserDataManager.instance.account_data.coin);
			LeaveMatch("click Menu_GameResultDailyMission OnClick_BtnReturnToMain", MenuType.Menu_Lobby);
			Assert.Null(ActiveMenu(MenuType.Menu_MissionReward));
		}

		[Fact]
		public void MailboxShowsMessagesGrantsEachAttachmentOnceAndClearsExpiredOnes()
		{
			BootToLobby(1);
			UserDataManager.instance.RemoveMessageFromMessageDataList(UserDataManager.instance.message_list[0]); // the login reward
			Run("push Gift coin=100", "push Balls ap=3", "push Tickets ticket=2", "push Drinks health_boost=2");
			UserDataManager.instance.EnrollNewMessageDataList(new System.Collections.Generic.List<MessageData> {
				UISupportAgent.GetMessageDataFromPromotionEvent("PLAYER_TURE", 1),
				UISupportAgent.GetMessageDataFromPromotionEvent("@FREETEAMDOC", 1),
			});
			MessageData expired = UISupportAgent.GetMessageData("Old", "coin", 999);
			expired.expired_time = DateTime.Now.AddMinutes(-1);
			UserDataManager.instance.EnrollNewMessageDataList(new System.Collections.Generic.List<MessageData> { expired });

			AccountData account = UserDataManager.instance.account_data;
			int coin = account.coin, energy = account.energy, ticket = account.energy_custom_mission;
			int drinks = UserDataManager.instance.consumable_item_storage.TryGetValue((ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem)1436, out int d) ? d : 0;
			Assert.NotEmpty(UserDataManager.instance.team_doctor_list);
			Assert.Equal(7, UserDataManager.instance.message_list.Count);

			// Opening the mailbox drops the expired message.
			Run("click Menu_Lobby OnClick_BtnMailBox", "run 1");
			Menu_MailBox mailbox = ActiveMenu(MenuType.Menu_MailBox).GetComponent<Menu_MailBox>();
			Assert.Equal(6, EngineLoop.AllObjects.Count(go => go.activeInHierarchy && go.GetComponent<MailComponent>() != null));
			Assert.Equal(6, UserDataManager.instance.message_list.Count);

			// The first message: its attachment in the reward popup, granted on OK and removed.
			Run("click mail_comp OnClick_ThisMessage", "run 1");
			Assert.True(mailbox._panel_reward.gameObject.activeSelf);
			Assert.Equal("X 100", mailbox._label_coin_reward_count.text);
			Run("click Menu_MailBox OnClick_ConfirmMessagePopUp", "run 1");
			Assert.Equal(coin + 100, account.coin);
			Assert.Equal(5, UserDataManager.instance.message_list.Count);
			// A second OK outside the reward popup grants nothing.
			Run("click Menu_MailBox OnClick_ConfirmMessagePopUp");
			Assert.Equal(coin + 100, account.coin);

			for (int i = 0; i < 5; i++)
			{
				Run("click mail_comp OnClick_ThisMessage", "run 1", "click Menu_MailBox OnClick_ConfirmMessagePopUp", "run 1");
			}
			Assert.Empty(UserDataManager.instance.message_list);
			Assert.Equal(energy + 3, account.energy);
			Assert.Equal(ticket + 2, account.energy_custom_mission);
			Assert.Equal(drinks + 2, UserDataManager.instance.consumable_item_storage[(ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem)1436]);
			Assert.Contains(UserDataManager.instance.player_list, p => (int)p.char_table_id == 1262);
			Assert.All(UserDataManager.instance.team_doctor_list, doctor => Assert.True(doctor.free_use));
			Assert.True(mailbox._transform_no_message_sign.gameObject.activeSelf);
		}

		// Mail the server holds for the account comes in at a lobby entry as a GM message, once, and it is still in
		// the mailbox after the next entry.
		[Fact]
		public void ServerMailReachesTheMailboxAndStays()
		{
			BootToLobby(1);
			GameServer.SendMail("Welcome", "A gift from the team");
			Run("click Menu_Lobby OnClick_BtnStartGame", "run 1", "back", "run 2");
			Assert.Single(User.message_list, m => m.subject == "Welcome" && m.context == "A gift from the team" && m.sender_name == "GM");

			Run("click Menu_Lobby OnClick_BtnStartGame", "run 1", "back", "run 2");
			Assert.Single(User.message_list, m => m.subject == "Welcome");
		}

		[Fact]
		public void LoginRewardIsGrantedOnTheFirstEntryOfADayOnly()
		{
			// The notice slides in over the lobby and closes by itself.
			HostProgram.Register();
			HostProgram.Boot();
			StepUntil(() => ActiveMenu(MenuType.Menu_LogInReward) != null, 30 * 30);
			Assert.NotNull(ActiveMenu(MenuType.Menu_LogInReward));
			StepUntil(() => ActiveMenu(MenuType.Menu_LogInReward) == null, 30 * 5);
			Assert.Null(ActiveMenu(MenuType.Menu_LogInReward));
			WaitForLobby(1);
			MessageData reward = Assert.Single(UserDataManager.instance.message_list);
			Assert.Equal("Daily login reward", reward.subject);
			// Monday 2585 ... Sunday 2591.
			int row = 2585 + ((int)DateTime.Now.DayOfWeek + 6) % 7;
			var table = UISupportAgent.GetTableLogInReward(row);
			Assert.Equal(table.coin_reward, reward.coin_reward);
			Assert.Equal(table.ticket_reward, reward.energy_custom_item);
			Assert.Equal(table.ball_reward, reward.energy);
			Assert.Equal(table.item_reward_num, reward.attachment_item_count);
			Assert.Equal(DateTime.Now.Date, UserDataManager.instance.account_data.recent_login_bonus_received_time.Date);

			// A second start the same day: nothing more.
			EngineLoop.Reset();
			BootToLobby(1);
			Assert.Single(UserDataManager.instance.message_list);
			Assert.Null(ActiveMenu(MenuType.Menu_LogInReward));

			// The same day of another year counts as a new day.
			Assert.False(UISupportAgent.IsAbleToGetLogInReward(DateTime.Now));
			Assert.True(UISupportAgent.IsAbleToGetLogInReward(DateTime.Now.Date.AddYears(1)));
		}
	}
}
