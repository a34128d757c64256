/*
 * Drives whole game flows through the host: booting to the lobby, the server's update check, the
 * one-time work of the first lobby entry, the back key, going from the lobby into a match and
 * back, the device language, local notifications and analytics. Console output is captured for
 * each test and searched for the URL opener's and the analytics lines. StartFirstStage and
 * LeaveMatchFromPause are the shared way into and out of a match, ending in the match state and
 * the lobby state.
 */
using System;
using System.IO;
using System.Linq;

using Host;
using UnityEngine;
using Xunit;

using ZaltaRix;

namespace Game.Tests
{
	/// <summary>
	/// Boot, update check, lobby entry, back key, lobby to match and back, language, local notifications and
	/// analytics through the host's start and commands.
	/// </summary>
	[Collection("EngineLoop")]
	public class FlowTests : TestGame
	{
		/// <summary>
		/// The writer in place before the test, put back by Dispose.
		/// </summary>
		private readonly TextWriter _console;
		private readonly StringWriter _printed = new StringWriter();

		/// <summary>
		/// xUnit makes a new instance for each test, so every test starts with an empty capture.
		/// </summary>
		public FlowTests()
		{
			// The stand-ins of the analytics tracker and of the URL opener only print what they are given.
			_console = Console.Out;
			Console.SetOut(_printed);
		}

		/// <summary>
		/// Restores the console before the base class cleans up, so printing after this test does
		/// not go into its writer.
		/// </summary>
		public override void Dispose()
		{
			Console.SetOut(_console);
			base.Dispose();
		}

		// Lobby -> the first league -> its highest playable stage -> locker room -> start.
		private static void StartFirstStage()
		{
			// Each click is followed by run 1 so the next menu has opened before the next click
			// names an object in it.
			Run("click Menu_Lobby OnClick_BtnStartGame");
			Run("run 1");
			Run("click league_comp OnClick_EnterThisLeague");
			Run("run 1");
			Run("click Menu_SelectStage OnClick_BtnGoToPlayReady");
			Run("run 1");
			Run("click Menu_GameReady OnClick_BtnGameStart");
			// Waits, within 30 * 20 steps, for both the match state and a ready InGameMain; the
			// assert after it shows which state was reached on a timeout.
			StepUntil(() => InState(GameFlowState.ModNormalStage) && InGameMain.Inst != null && InGameMain.Inst.IsReady, 30 * 20);
			Assert.Equal(GameFlowState.ModNormalStage, CurrentState());
			// The loading panel stays up for half a second of game time after the move.
			Run("run 1");
		}

		// The back key opens the pause panel, whose exit button leaves the match.
		private static void LeaveMatchFromPause()
		{
			Run("back");
			Run("run 0.5");
			Assert.NotNull(ActiveMenu(MenuType.Menu_PausePanel));
			Run("click Menu_PausePanel OnClick_BtnConfirm");
			// The match counts as left only once InGameMain is gone as well as the state being the
			// lobby.
			StepUntil(() => InState(GameFlowState.LobbyState) && InGameMain.Inst == null, 30 * 20);
			Assert.Equal(GameFlowState.LobbyState, CurrentState());
		}

		// ------------------------------------------------------------------ first start

		[Fact]
		public void SecondStartLoadsTheSavedUser()
		{
			BootToLobby();
			Assert.Equal(1, UserDataManager.instance.account_data.game_start_count);
			DateTime login_reward_time = UserDataManager.instance.account_data.recent_login_bonus_received_time;

			// The app ends and starts again on the same device.
			EngineLoop.Reset();
			// The second boot reads the saved user: the start count rises to 2 but the login bonus
			// time is unchanged, so no second login reward is given.
			BootToLobby();

			Assert.Equal(2, UserDataManager.instance.account_data.game_start_count);
			Assert.Equal(login_reward_time, UserDataManager.instance.account_data.recent_login_bonus_received_time);
			Assert.NotNull(ActiveMenu(MenuType.Menu_Lobby));
		}

		// ------------------------------------------------------------------ update check

		[Fact]
		public void NewerServerVersionAsksToUpdateAndOkOpensTheStore()
		{
			// Newer in the minor part; the theory below shows that a newer patch part alone gives
			// no prompt.
			GameServer.UpdatedVersion = "1.1.0";
			BootToLobby();

			Assert.Equal(LocalizeAgent.instance.GetTextForUIText(2444), MsgboxText());

			Run("click Menu_MsgBox OnClick_BtnConfirm");
			// The confirm opens the store page, seen only through the printed OpenURL line.
			Assert.Contains("OpenURL: market://details?id=com.example.soccer", _printed.ToString());
			Assert.Null(ActiveMenu(MenuType.Menu_MsgBox));
		}

		[Theory]
		[InlineData("1.0.7", true)]		// only major.minor count
		[InlineData("2.0.0", false)]	// server unreachable: the game goes on
		public void NoUpdatePromptForSameMajorMinorOrWithoutServer(string server_version, bool reachable)
		{
			GameServer.UpdatedVersion = server_version;
			// The host is booted directly rather than through BootToLobby, so the server variable
			// can be changed before the first step sends the check.
			HostProgram.Register();
			HostProgram.Boot();
			// Set after Boot but before any step, so the update check fails; the boot must still
			// reach the lobby without a message box.
			if (!reachable)
				Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:1");

			StepUntil(() => InState(GameFlowState.LobbyState), 30 * 20);

			Assert.Equal(GameFlowState.LobbyState, CurrentState());
			Assert.NotNull(ActiveMenu(MenuType.Menu_Lobby));
			Assert.Null(ActiveMenu(MenuType.Menu_MsgBox));
			// checkupdate is recorded only when the request reached GameServer.
			Assert.Equal(reachable, GameServer.Requests.Contains("checkupdate"));
		}

		// ------------------------------------------------------------------ lobby entry

		[Fact]
		public void FirstLobbyEntryDoesTheOneTimeWorkAndAReturnFromAMatchDoesNot()
		{
			BootToLobby();
			// on_start_game is cleared by the first lobby entry.
			Assert.False(GlobalUIAgent.instance.on_start_game);
			Assert.Equal(1, UserDataManager.instance.account_data.game_start_count);
			// The login reward of a new user's first day arrives as a mail.
			Assert.Single(UserDataManager.instance.message_list);

			StartFirstStage();
			LeaveMatchFromPause();

			// Returning from the match leaves the start count and the single login-reward mail as
			// they were, so the one-time work did not run again.
			Assert.Equal(1, UserDataManager.instance.account_data.game_start_count);
			Assert.Single(UserDataManager.instance.message_list);
		}

		// ------------------------------------------------------------------ navigation and back key

		[Fact]
		public void BackReturnsMenuByMenuClosesPopupsFirstAndAsksBeforeQuitting()
		{
			BootToLobby();
			Run("click Menu_Lobby OnClick_BtnStartGame");
			Run("run 1");
			Run("click league_comp OnClick_EnterThisLeague");
			Run("run 1");
			Assert.NotNull(ActiveMenu(MenuType.Menu_SelectStage));

			// Each back press, followed by a 0.5 run, closes one screen.
			Run("back");
			Run("run 0.5");
			Assert.NotNull(ActiveMenu(MenuType.Menu_SelectLeague));
			Assert.Null(ActiveMenu(MenuType.Menu_SelectStage));
			Run("back");
			Run("run 0.5");
			Assert.NotNull(ActiveMenu(MenuType.Menu_Lobby));

			// At the lobby the key asks first; pressed again it closes that popup.
			Run("back");
			Run("run 0.5");
			Assert.Equal(LocalizeAgent.instance.GetTextForUIText(2300), MsgboxText());
			Run("back");
			Run("run 0.5");
			Assert.Null(ActiveMenu(MenuType.Menu_MsgBox));
			// Closing the popup with back does not quit.
			Assert.False(EngineLoop.QuitRequested);

			// A third press asks again, and only the confirm button sets QuitRequested.
			Run("back");
			Run("run 0.5");
			Run("click Menu_MsgBox OnClick_BtnConfirm");
			Assert.True(EngineLoop.QuitRequested);
		}

		[Fact]
		public void BackDuringBootIsIgnored()
		{
			HostProgram.Register();
			HostProgram.Boot();
			StepUntil(() => InState(GameFlowState.TitleState), 30 * 5);
			Assert.Equal(GameFlowState.TitleState, CurrentState());

			// A back press during the title state neither stops the boot nor leaves a quit prompt.
			Run("back");
			StepUntil(() => InState(GameFlowState.LobbyState), 30 * 20);

			Assert.Equal(GameFlowState.LobbyState, CurrentState());
			Assert.Null(ActiveMenu(MenuType.Menu_MsgBox));
		}

		// ------------------------------------------------------------------ lobby and match

		[Fact]
		public void StartingAStageLoadsTheLeagueSceneAndLeavingRemovesIt()
		{
			BootToLobby();
			StartFirstStage();

			Assert.NotNull(InGameMain.Inst);
			Assert.NotNull(InGameUI.Inst);
			Assert.Null(ActiveMenu(MenuType.Menu_Lobby));
			Assert.Null(ActiveMenu(MenuType.Menu_HudOutGame));

			LeaveMatchFromPause();
			// An extra second lets the destroyed match objects leave AllObjects before the scan.
			Run("run 1");

			Assert.DoesNotContain(EngineLoop.AllObjects, go => go.GetComponent<InGameMain>() != null || go.GetComponent<InGameUI>() != null || go.GetComponent<NpcManager>() != null);
			Assert.Null(InGameUI.Inst);
			// Leaving from the pause panel reopens the locker room of the stage just left.
			Assert.NotNull(ActiveMenu(MenuType.Menu_GameReady));
			Assert.NotNull(ActiveMenu(MenuType.Menu_HudOutGame));
		}

		// ------------------------------------------------------------------ localization

		[Fact]
		public void KoreanDeviceShowsTheKoreanColumn()
		{
			// The device language is taken from this variable.
			Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "Korean");
			BootToLobby();

			Assert.Equal(SystemLanguage.Korean, LocalizeAgent.instance._current_language_type);
			Text_menu_lobby texts = ActiveMenu(MenuType.Menu_Lobby).GetComponent<Text_menu_lobby>();
			Assert.Equal("설정", texts._label_setting.text);
		}

		[Theory]
		[InlineData("14")]		// French: not one of the five kept languages
		[InlineData("Spanish")]	// kept, but has no column of its own
		public void OtherLanguagesReadTheEnglishColumn(string device_language)
		{
			// Only the resource factory and the localizing prefab are created, and the tables are
			// loaded before SetCurrentLanguage, whose texts come from them.
			Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", device_language);
			HostProgram.Register();
			UnityEngine.Object.Instantiate(Resources.Load("02_system/01_prefabs/prefab_resource_factory"));
			LocalizeAgent agent = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("02_system/01_prefabs/prefab_localizing_comp"))).GetComponent<LocalizeAgent>();
			ResourceFactory.instance.LoadTables();

			agent.SetCurrentLanguage();

			Assert.Equal(device_language == "Spanish" ? SystemLanguage.Spanish : SystemLanguage.English, agent._current_language_type);
			// UI text 903 reads the same in both cases, so Spanish falls back to the English
			// column.
			Assert.Equal("Settings", agent.GetTextForUIText(903));
		}

		// ------------------------------------------------------------------ notifications

		[Fact]
		public void PauseSchedulesRemindersMatchSchedulesEnergyFullAndLobbyCancels()
		{
			BootToLobby();

			Run("pause");
			Run("resume");
			// Reminders at one, two and four days (86400, 172800 and 345600 seconds) are still
			// scheduled after resume.
			Assert.Equal(new[] { 86400, 172800, 345600 }, LocalNotificationService.Scheduled.Select(n => n.seconds));

			StartFirstStage();
			// During a match the energy-full notice is scheduled.
			Assert.Contains(LocalNotificationService.Scheduled, n => n.id == (int)LocalNotiType.AP_CHARGED);

			LeaveMatchFromPause();
			// Back in the lobby every scheduled notification is cancelled.
			Assert.Empty(LocalNotificationService.Scheduled);
		}

		[Fact]
		public void AlarmSettingOffSchedulesNothing()
		{
			BootToLobby();
			Run("click Menu_Lobby OnClick_BtnSetting");
			Run("run 1");
			// Tapping the alarm once turns it off.
			Run("click Menu_Setting OnTap_Alarm");
			Assert.False(UserDataManager.instance.user_game_setting._alarm_on);

			Run("pause");

			// With the alarm off a pause schedules none of the reminders.
			Assert.Empty(LocalNotificationService.Scheduled);
		}

		// ------------------------------------------------------------------ analytics

		[Fact]
		public void MenusAndTheMatchSendViewsAndEvents()
		{
			BootToLobby();
			StartFirstStage();

			string printed = _printed.ToString();
			Assert.Contains("[Analytics] start tracking", printed);
			Assert.Contains("[Analytics] event UI Action / ClickEnterLeagueGame / Lobby", printed);
			Assert.Contains("[Analytics] timing Stayingview", printed);
			// The locker-room entry goes out with its stage code (league 1, stage 1).
			Assert.Contains("[Analytics] event UI Action / ClickEnterLockerRoom / 0101", printed);
			Assert.Contains("[Analytics] view ViewPlayGame", printed);
			// The play-start event is checked only up to its prefix main-.
			Assert.Contains("[Analytics] event PlayGame / Start / main-", printed);
		}

		[Fact]
		public void FirstViewSendsNoTimingAndLockerRoomClickIsLeftToItsOwnEvent()
		{
			// Analytics is started on its own, without a boot, so only these calls print.
			GoogleAnalytics.Start();

			GoogleAnalytics.SetView(GameView.Lobby);
			GoogleAnalytics.SelectUIAction(GameUIAction.ClickEnterLockerRoom);
			// The first view has no earlier view to time.
			Assert.DoesNotContain("timing", _printed.ToString());
			Assert.DoesNotContain("ClickEnterLockerRoom", _printed.ToString());

			GoogleAnalytics.SetView(GameView.SelectLeague);
			// Changing view prints the time spent in the view left, here Lobby, in milliseconds.
			Assert.Matches(@"\[Analytics\] timing Stayingview \d+ ms Lobby", _printed.ToString());
		}
	}
}
