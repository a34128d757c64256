using System;
using System.IO;
using System.Linq;
using System.Reflection;

using Host;
using Syrorex.Common;
using UnityEngine;
using Xunit;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

namespace Game.Tests
{
	// Settings (J21), local save with version migration (J34), cloud save (J35) and reset (J36).
	[Collection("EngineLoop")]
	public class SaveTests : IDisposable
	{
		private const string UserDataPrefab = "02_system/01_prefabs/prefab_user_data";
		// The snapshot name GoogleplaySavedGame_Impl saves under.
		private const string SnapshotName = "auto_save";

		private readonly string _root;

		public SaveTests()
		{
			_root = Path.Combine(Path.GetTempPath(), "save-tests-" + Guid.NewGuid().ToString("N"));
			UseDataPath("device");

			EngineLoop.Reset();
			GameServer.Reset();
			GooglePlayStandIn.Reset();
			ResetGooglePlayAgent();
		}

		public void Dispose()
		{
			EngineLoop.Reset();
			Directory.Delete(_root, true);
		}

		private string UseDataPath(string name)
		{
			string path = Path.Combine(_root, name);
			Directory.CreateDirectory(path);
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", path);
			return path;
		}

		// GooglePlayAgent keeps its sign-in state in statics: a new start of the app begins signed out.
		private static void ResetGooglePlayAgent()
		{
			foreach (string name in new[] { "_is_connected", "_is_user_canceled", "_is_synched_with_saved_game" })
				SetAgentFlag(name, false);
		}

		private static void SetAgentFlag(string name, bool value)
		{
			typeof(GooglePlayAgent).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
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

		private static void RunUntil(Func<bool> done, int max_frames = 30 * 20)
		{
			for (int frame = 0; frame < max_frames && !done(); frame++)
				EngineLoop.Step();
		}

		private static void StartToLobby()
		{
			HostProgram.Register();
			HostProgram.Boot();
			RunUntil(() => GameFlowAgent.instance != null && CurrentState() == GameFlowState.LobbyState && ActiveMenu(MenuType.Menu_Lobby) != null);
			Assert.NotNull(ActiveMenu(MenuType.Menu_Lobby));
			HostProgram.Execute("run 1");
		}

		// The app is closed: the engine is torn down, saved files and the Google Play account stay.
		private static void CloseApp()
		{
			EngineLoop.Reset();
			ResetGooglePlayAgent();
		}

		private static void Do(string command)
		{
			string output = HostProgram.Execute(command);
			Assert.DoesNotContain("error:", output);
			Assert.DoesNotContain("no receiver", output);
		}

		private static string MsgBoxText()
		{
			GameObject box = ActiveMenu(MenuType.Menu_MsgBox);
			return box == null ? null : box.GetComponent<Menu_MsgBox>()._label_context.text;
		}

		private static string Text(int id)
		{
			return LocalizeAgent.instance.GetTextForUIText(id);
		}

		//------------------------------------------------------------------ J21

		[Fact]
		public void SettingTogglesPersistAcrossRestart()
		{
			StartToLobby();
			Do("click Menu_Lobby OnClick_BtnSetting");
			Do("run 1");
			Do("click Menu_Setting OnTap_Bgm");
			Do("click Menu_Setting OnTap_EffectSound");
			Do("click Menu_Setting OnTap_Alarm");
			Do("click Menu_Setting OnTap_Vibration");
			Do("click Menu_Setting OnTap_GraphicQuality");

			CloseApp();
			StartToLobby();
			Do("click Menu_Lobby OnClick_BtnSetting");
			Do("run 1");

			Menu_Setting setting = ActiveMenu(MenuType.Menu_Setting).GetComponent<Menu_Setting>();
			Assert.Equal("OFF", setting._label_bgm_state.text);
			Assert.Equal("OFF", setting._label_effect_sound_state.text);
			Assert.Equal("OFF", setting._label_alarm_state.text);
			Assert.Equal("OFF", setting._label_vibration_state.text);
			Assert.Equal("LOW", setting._label_graphic_state.text);
			Assert.False(setting._transform_bgm_overlay.gameObject.activeSelf);
		}

		//------------------------------------------------------------------ J34

		[Fact]
		public void OlderSavedRecordsAreMigratedOnLobbyEntry()
		{
			// An install of bundle version 0 (the prefab's field left at 0) writes its defaults.
			Resources.RegisterPrefab(UserDataPrefab, typeof(UserDataManager), typeof(UserInfoObj));
			GameObject global_ui = new GameObject("global_ui_agent");
			global_ui.AddComponent<GlobalUIAgent>().enabled = false;
			UnityEngine.Object.Instantiate(Resources.Load(UserDataPrefab));
			EngineLoop.Step();
			Assert.Equal(0, UserDataManager.instance.account_data.version);
			int old_coin = UserDataManager.instance.account_data.coin;
			CloseApp();

			// The update opens the same files; the lobby entry syncs each record up to version 2.
			StartToLobby();

			UserDataManager manager = UserDataManager.instance;
			Assert.Equal(2, manager.bundle_version);
			Assert.Equal(2, manager.account_data.version);
			Assert.All(manager.player_list, p => Assert.Equal(2, p.version));
			Assert.Equal(2, manager.current_team.version);

			// Version 1 refunds the coin price of player 1259, which the default team owns.
			int refund = UISupportAgent.GetTablePlayer((int)KeyTableEnum.PLAYER_SCIMITAR).price_coin;
			Assert.True(refund > 0);
			Assert.Equal(old_coin + refund, manager.account_data.coin);

			// The migrated record is written back, so the next start does not refund again.
			AccountData saved = GuUtil.DecryptObject<AccountData>(GuUtil.GetPersistentFilePath("account_data.xml"));
			Assert.Equal(2, saved.version);
			Assert.Equal(old_coin + refund, saved.coin);
		}

		[Fact]
		public void RecordOfCurrentVersionIsNotMigrated()
		{
			StartToLobby();
			int coin = UserDataManager.instance.account_data.coin;

			UserDataManager.instance.SyncSavedUserData();

			Assert.Equal(coin, UserDataManager.instance.account_data.coin);
			Assert.Equal(2, UserDataManager.instance.account_data.version);
		}

		[Fact]
		public void MissingFileGivesDefaultsAndKeepsTheOtherRecords()
		{
			Resources.RegisterPrefab(UserDataPrefab, typeof(UserDataManager), typeof(UserInfoObj));
			GameObject global_ui = new GameObject("global_ui_agent");
			global_ui.AddComponent<GlobalUIAgent>().enabled = false;
			UnityEngine.Object.Instantiate(Resources.Load(UserDataPrefab));
			EngineLoop.Step();
			UserDataManager.instance.AddCoin(300);
			UserDataManager.instance.AddNewPlayer((int)KeyEnum_TablePlayer.ID_ST_10_A);
			UnityEngine.Object.Destroy(UserDataManager.instance.gameObject);
			EngineLoop.Step();

			File.Delete(GuUtil.GetPersistentFilePath("account_data.xml"));
			UnityEngine.Object.Instantiate(Resources.Load(UserDataPrefab));
			EngineLoop.Step();

			Assert.Equal(500, UserDataManager.instance.account_data.coin);
			Assert.Equal(8, UserDataManager.instance.account_data.energy);
			Assert.Contains(UserDataManager.instance.player_list, p => p.char_table_id == KeyEnum_TablePlayer.ID_ST_10_A);
			Assert.True(File.Exists(GuUtil.GetPersistentFilePath("account_data.xml")));
		}

		//------------------------------------------------------------------ J35

		[Fact]
		public void CloudSaveLoadsOnAnotherDeviceThroughSelectionAndConfirm()
		{
			// Device one: vibration off, a minute played, saved to Google from the settings.
			StartToLobby();
			Assert.True(GooglePlayAgent.IsConnectedToGooglePlay());
			UserDataManager.instance.AddAppPlayedTime(60 * 1000);
			Do("click Menu_Lobby OnClick_BtnSetting");
			Do("run 1");
			Do("click Menu_Setting OnTap_Vibration");
			Do("click Menu_Setting OnClick_BtnSaveToGoogle");
			RunUntil(() => MsgBoxText() != null, 60);
			Assert.Equal(Text(2309), MsgBoxText());
			Assert.True(GooglePlayAgent.IsSynchedWithGooglePlaySavedGame());

			// Another device saved too, so the next load has two versions to choose from.
			GooglePlayStandIn.PutConflictingSnapshotForTest(SnapshotName, "other device", 5 * 1000);

			// Device two: a fresh install signs in at the lobby and meets the conflict.
			CloseApp();
			UseDataPath("device-two");
			StartToLobby();
			Assert.True(UserDataManager.instance.user_game_setting._vibration_on);
			Assert.NotNull(ActiveMenu(MenuType.Menu_AutosaveSelection));

			Do("click Menu_AutosaveSelection OnClick_BtnSelectSave_1");
			Do("run 1");
			Assert.Null(ActiveMenu(MenuType.Menu_AutosaveSelection));

			// The chosen save has more play time than this device: the confirm panel asks to load it.
			GameObject ask = ActiveMenu(MenuType.Menu_LoadAutoSaveData);
			Assert.NotNull(ask);
			Assert.Equal("0:01:00", ask.GetComponent<Menu_LoadAutoSaveData>()._label_time.text);

			Do("click Menu_LoadAutoSaveData OnClick_BtnConfirm");
			RunUntil(() => CurrentState() == GameFlowState.LobbyState && MsgBoxText() == Text(2304));

			Assert.Equal(GameFlowState.LobbyState, CurrentState());
			Assert.NotNull(ActiveMenu(MenuType.Menu_Lobby));
			Assert.Null(ActiveMenu(MenuType.Menu_LoadAutoSaveData));
			Assert.Equal(Text(2304), MsgBoxText());
			Assert.False(UserDataManager.instance.user_game_setting._vibration_on);
			Assert.Equal(60 * 1000, UserDataManager.instance.account_data.time_app_playing);
		}

		[Fact]
		public void CloudSaveAndLoadWithoutSignInShowMessages()
		{
			// The player cancelled the sign-in before, so the lobby does not sign in.
			SetAgentFlag("_is_user_canceled", true);
			StartToLobby();
			Assert.False(GooglePlayAgent.IsConnectedToGooglePlay());
			Do("click Menu_Lobby OnClick_BtnSetting");
			Do("run 1");

			Do("click Menu_Setting OnClick_BtnSaveToGoogle");
			RunUntil(() => MsgBoxText() != null, 30);
			Assert.Equal(Text(2455), MsgBoxText());
			Do("click Menu_MsgBox OnClick_BtnConfirm");
			Do("run 1");

			Do("click Menu_Setting OnClick_BtnRecoverFromGoogle");
			RunUntil(() => MsgBoxText() != null, 30);
			Assert.Equal(Text(2456), MsgBoxText());
			Assert.Null(ActiveMenu(MenuType.Menu_LoadAutoSaveData));
		}

		[Fact]
		public void LoadPromptNeedsMoreThanTenSecondsAndStopsAfterCancel()
		{
			StartToLobby();
			long local = UserDataManager.instance.account_data.time_app_playing;

			UISupportAgent.CheckSaveDataTimeIntervalAndAskUpdateSaveData(new GP_SnapshotMeta { TotalPlayedTime = local + 10 * 1000 });
			Do("run 1");
			Assert.Null(ActiveMenu(MenuType.Menu_LoadAutoSaveData));

			GP_SnapshotMeta meta = new GP_SnapshotMeta { TotalPlayedTime = local + 10 * 1000 + 1, CoverImageUrl = string.Empty };
			UISupportAgent.CheckSaveDataTimeIntervalAndAskUpdateSaveData(meta);
			Do("run 1");
			Assert.NotNull(ActiveMenu(MenuType.Menu_LoadAutoSaveData));

			Do("click Menu_LoadAutoSaveData OnClick_BtnCancel");
			Do("run 1");
			Assert.Null(ActiveMenu(MenuType.Menu_LoadAutoSaveData));
			Assert.True(UserDataManager.instance.account_data.have_rejected_load_autosave_backup);

			UISupportAgent.CheckSaveDataTimeIntervalAndAskUpdateSaveData(meta);
			Do("run 1");
			Assert.Null(ActiveMenu(MenuType.Menu_LoadAutoSaveData));
		}

		//------------------------------------------------------------------ J36

		[Fact]
		public void ResetDeletesSavedDataOnlyWhenConfirmed()
		{
			StartToLobby();
			string[] files = { "account_data.xml", "player_list.xml", "user_game_setting.xml", "mission_data_list.xml" };

			Do("click Menu_Lobby OnClick_InsertCoupon");
			Do("run 1");
			Do("click Menu_AskPanel OnClick_BtnCanceal");
			Do("run 1");
			Assert.All(files, f => Assert.True(File.Exists(GuUtil.GetPersistentFilePath(f))));
			Assert.False(EngineLoop.QuitRequested);

			Do("click Menu_Lobby OnClick_InsertCoupon");
			Do("run 1");
			Do("click Menu_AskPanel OnClick_BtnConfirm");

			Assert.All(files, f => Assert.False(File.Exists(GuUtil.GetPersistentFilePath(f))));
			Assert.True(EngineLoop.QuitRequested);
		}
	}
}
