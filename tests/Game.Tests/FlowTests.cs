using System;
using System.IO;
using System.Linq;
using System.Reflection;

using Host;
using UnityEngine;
using Xunit;

using ZaltaRix;

namespace Game.Tests
{
	/// <summary>
	/// Boot, update check, lobby entry, back key, lobby to match and back, language, local notifications and
	/// analytics (J01-J05, J22, J49, J51), through the host's start and commands.
	/// </summary>
	[Collection("EngineLoop")]
	public class FlowTests : IDisposable
	{
		private readonly string _data_path;
		private readonly TextWriter _console;
		private readonly StringWriter _printed = new StringWriter();

		public FlowTests()
		{
			_data_path = Path.Combine(Path.GetTempPath(), "flow-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_data_path);
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", _data_path);
			Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", null);

			EngineLoop.Reset();
			GameServer.Reset();
			GooglePlayStandIn.Reset();
			LocalNotificationService.Reset();
			// Players and leagues a won match in an earlier test opened would come up as unlock panels.
			typeof(UnlockManager).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);

			// The stand-ins of the analytics tracker and of the URL opener only print what they are given.
			_console = Console.Out;
			Console.SetOut(_printed);
		}

		public void Dispose()
		{
			Console.SetOut(_console);
			Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", null);
			EngineLoop.Reset();
			LocalNotificationService.Reset();
			Directory.Delete(_data_path, true);
		}

		private static GameFlowState CurrentState()
		{
			FieldInfo field = typeof(GameFlowAgent).GetField("_current_game_flow_state", BindingFlags.Instance | BindingFlags.NonPublic);
			return (GameFlowState)field.GetValue(GameFlowAgent.instance);
		}

		private static GameObject ActiveMenu(MenuType menu_type)
		{
			return EngineLoop.AllObjects.FirstOrDefault(go => go.activeInHierarchy
				&& go.GetComponent<Menu_RootComponent>() != null
				&& go.GetComponent<Menu_RootComponent>().menu_type == menu_type);
		}

		private static void StepUntil(Func<bool> condition, int max_frames)
		{
			for (int frame = 0; frame < max_frames && !condition(); frame++)
			{
				EngineLoop.Step();
			}
		}

		private static bool InState(GameFlowState state)
		{
			return GameFlowAgent.instance != null && CurrentState() == state;
		}

		private static void Type(string command)
		{
			Assert.Equal(string.Empty, HostProgram.Execute(command));
		}

		private static void BootToLobby()
		{
			HostProgram.Register();
			HostProgram.Boot();
			StepUntil(() => InState(GameFlowState.LobbyState), 30 * 20);
			Assert.Equal(GameFlowState.LobbyState, CurrentState());
		}

		// Lobby -> the first league -> its highest playable stage -> locker room -> start.
		private static void StartFirstStage()
		{
			Type("click Menu_Lobby OnClick_BtnStartGame");
			Type("run 1");
			Type("click league_comp OnClick_EnterThisLeague");
			Type("run 1");
			Type("click Menu_SelectStage OnClick_BtnGoToPlayReady");
			Type("run 1");
			Type("click Menu_GameReady OnClick_BtnGameStart");
			StepUntil(() => InState(GameFlowState.ModNormalStage) && InGameMain.Inst != null && InGameMain.Inst.IsReady, 30 * 20);
			Assert.Equal(GameFlowState.ModNormalStage, CurrentState());
			// The loading panel stays up for half a second of game time after the move.
			Type("run 1");
		}

		// The back key opens the pause panel, whose exit button leaves the match.
		private static void LeaveMatchFromPause()
		{
			Type("back");
			Type("run 0.5");
			Assert.NotNull(ActiveMenu(MenuType.Menu_PausePanel));
			Type("click Menu_PausePanel OnClick_BtnConfirm");
			StepUntil(() => InState(GameFlowState.LobbyState) && InGameMain.Inst == null, 30 * 20);
			Assert.Equal(GameFlowState.LobbyState, CurrentState());
		}

		private static string MsgboxText()
		{
			GameObject msgbox = ActiveMenu(MenuType.Menu_MsgBox);
			return msgbox == null ? null : msgbox.GetComponent<Menu_MsgBox>()._label_context.text;
		}

		// ------------------------------------------------------------------ J01

		[Fact]
		public void SecondStartLoadsTheSavedUser()
		{
			BootToLobby();
			Assert.Equal(1, UserDataManager.instance.account_data.game_start_count);
			DateTime login_reward_time = UserDataManager.instance.account_data.recent_login_bonus_received_time;

			// The app ends and starts again on the same device.
			EngineLoop.Reset();
			BootToLobby();

			Assert.Equal(2, UserDataManager.instance.account_data.game_start_count);
			Assert.Equal(login_reward_time, UserDataManager.instance.account_data.recent_login_bonus_received_time);
			Assert.NotNull(ActiveMenu(MenuType.Menu_Lobby));
		}

		// ------------------------------------------------------------------ J02

		[Fact]
		public void NewerServerVersionAsksToUpdateAndOkOpensTheStore()
		{
			GameServer.UpdatedVersion = "1.1.0";
			BootToLobby();

			Assert.Equal(LocalizeAgent.instance.GetTextForUIText(2444), MsgboxText());

			Type("click Menu_MsgBox OnClick_BtnConfirm");
			Assert.Contains("OpenURL: market://details?id=com.example.soccer", _printed.ToString());
			Assert.Null(ActiveMenu(MenuType.Menu_MsgBox));
		}

		[Theory]
		[InlineData("1.0.7", true)]		// only major.minor count
		[InlineData("2.0.0", false)]	// server unreachable: the game goes on
		public void NoUpdatePromptForSameMajorMinorOrWithoutServer(string server_version, bool reachable)
		{
			GameServer.UpdatedVersion = server_version;
			HostProgram.Register();
			HostProgram.Boot();
			if (!reachable)
				Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:1");

			StepUntil(() => InState(GameFlowState.LobbyState), 30 * 20);

			Assert.Equal(GameFlowState.LobbyState, CurrentState());
			Assert.NotNull(ActiveMenu(MenuType.Menu_Lobby));
			Assert.Null(ActiveMenu(MenuType.Menu_MsgBox));
			Assert.Equal(reachable, GameServer.Requests.Contains("checkupdate"));
		}

		// ------------------------------------------------------------------ J03

		[Fact]
		public void FirstLobbyEntryDoesTheOneTimeWorkAndAReturnFromAMatchDoesNot()
		{
			BootToLobby();
			Assert.False(GlobalUIAgent.instance.on_start_game);
			Assert.Equal(1, UserDataManager.instance.account_data.game_start_count);
			// The login reward of a new user's first day arrives as a mail.
			Assert.Single(UserDataManager.instance.message_list);

			StartFirstStage();
			LeaveMatchFromPause();

			Assert.Equal(1, UserDataManager.instance.account_data.game_start_count);
			Assert.Single(UserDataManager.instance.message_list);
		}

		// ------------------------------------------------------------------ J04

		[Fact]
		public void BackReturnsMenuByMenuClosesPopupsFirstAndAsksBeforeQuitting()
		{
			BootToLobby();
			Type("click Menu_Lobby OnClick_BtnStartGame");
			Type("run 1");
			Type("click league_comp OnClick_EnterThisLeague");
			Type("run 1");
			Assert.NotNull(ActiveMenu(MenuType.Menu_SelectStage));

			Type("back");
			Type("run 0.5");
			Assert.NotNull(ActiveMenu(MenuType.Menu_SelectLeague));
			Assert.Null(ActiveMenu(MenuType.Menu_SelectStage));
			Type("back");
			Type("run 0.5");
			Assert.NotNull(ActiveMenu(MenuType.Menu_Lobby));

			// At the lobby the key asks first; pressed again it closes that popup.
			Type("back");
			Type("run 0.5");
			Assert.Equal(LocalizeAgent.instance.GetTextForUIText(2300), MsgboxText());
			Type("back");
			Type("run 0.5");
			Assert.Null(ActiveMenu(MenuType.Menu_MsgBox));
			Assert.False(EngineLoop.QuitRequested);

			Type("back");
			Type("run 0.5");
			Type("click Menu_MsgBox OnClick_BtnConfirm");
			Assert.True(EngineLoop.QuitRequested);
		}

		[Fact]
		public void BackDuringBootIsIgnored()
		{
			HostProgram.Register();
			HostProgram.Boot();
			StepUntil(() => InState(GameFlowState.TitleState), 30 * 5);
			Assert.Equal(GameFlowState.TitleState, CurrentState());

			Type("back");
			StepUntil(() => InState(GameFlowState.LobbyState), 30 * 20);

			Assert.Equal(GameFlowState.LobbyState, CurrentState());
			Assert.Null(ActiveMenu(MenuType.Menu_MsgBox));
		}

		// ------------------------------------------------------------------ J05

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
			Type("run 1");

			Assert.DoesNotContain(EngineLoop.AllObjects, go => go.GetComponent<InGameMain>() != null || go.GetComponent<InGameUI>() != null || go.GetComponent<NpcManager>() != null);
			Assert.Null(InGameUI.Inst);
			// Leaving from the pause panel reopens the locker room of the stage just left.
			Assert.NotNull(ActiveMenu(MenuType.Menu_GameReady));
			Assert.NotNull(ActiveMenu(MenuType.Menu_HudOutGame));
		}

		// ------------------------------------------------------------------ J22

		[Fact]
		public void KoreanDeviceShowsTheKoreanColumn()
		{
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
			Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", device_language);
			HostProgram.Register();
			UnityEngine.Object.Instantiate(Resources.Load("02_system/01_prefabs/prefab_resource_factory"));
			LocalizeAgent agent = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("02_system/01_prefabs/prefab_localizing_comp"))).GetComponent<LocalizeAgent>();
			ResourceFactory.instance.LoadTables();

			agent.SetCurrentLanguage();

			Assert.Equal(device_language == "Spanish" ? SystemLanguage.Spanish : SystemLanguage.English, agent._current_language_type);
			Assert.Equal("Settings", agent.GetTextForUIText(903));
		}

		// ------------------------------------------------------------------ J49

		[Fact]
		public void PauseSchedulesRemindersMatchSchedulesEnergyFullAndLobbyCancels()
		{
			BootToLobby();

			Type("pause");
			Type("resume");
			Assert.Equal(new[] { 86400, 172800, 345600 }, LocalNotificationService.Scheduled.Select(n => n.seconds));

			StartFirstStage();
			Assert.Contains(LocalNotificationService.Scheduled, n => n.id == (int)LocalNotiType.AP_CHARGED);

			LeaveMatchFromPause();
			Assert.Empty(LocalNotificationService.Scheduled);
		}

		[Fact]
		public void AlarmSettingOffSchedulesNothing()
		{
			BootToLobby();
			Type("click Menu_Lobby OnClick_BtnSetting");
			Type("run 1");
			Type("click Menu_Setting OnTap_Alarm");
			Assert.False(UserDataManager.instance.user_game_setting._alarm_on);

			Type("pause");

			Assert.Empty(LocalNotificationService.Scheduled);
		}

		// ------------------------------------------------------------------ J51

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
			Assert.Contains("[Analytics] event PlayGame / Start / main-", printed);
		}

		[Fact]
		public void FirstViewSendsNoTimingAndLockerRoomClickIsLeftToItsOwnEvent()
		{
			GoogleAnalytics.Start();

			GoogleAnalytics.SetView(GameView.Lobby);
			GoogleAnalytics.SelectUIAction(GameUIAction.ClickEnterLockerRoom);
			Assert.DoesNotContain("timing", _printed.ToString());
			Assert.DoesNotContain("ClickEnterLockerRoom", _printed.ToString());

			GoogleAnalytics.SetView(GameView.SelectLeague);
			Assert.Matches(@"\[Analytics\] timing Stayingview \d+ ms Lobby", _printed.ToString());
		}
	}
}
