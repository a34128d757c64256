using System;
using System.IO;

using Host;
using Syrorex.Common;
using UnityEngine;
using Xunit;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

namespace Game.Tests
{
	// Settings, local save with version migration, cloud save and reset.
	[Collection("EngineLoop")]
	public class SaveTests : TestGame
	{
		// The snapshot name GoogleplaySavedGame_Impl saves under.
		private const string SnapshotName = "auto_save";

		public SaveTests()
		{
			UseDataPath("device");
		}

		private string UseDataPath(string name)
		{
			string path = Path.Combine(_data_path, name);
			Directory.CreateDirectory(path);
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", path);
			return path;
		}

		// The app is closed: the engine is torn down, saved files and the Google Play account stay; GooglePlayAgent
		// keeps its sign-in state in statics, and a new start of the app begins signed out.
		private static void CloseApp()
		{
			EngineLoop.Reset();
			foreach (string name in new[] { "_is_connected", "_is_user_canceled", "_is_synched_with_saved_game" })
				SetStatic(typeof(GooglePlayAgent), name, false);
		}

		private static void Do(string command)
		{
			string output = HostProgram.Execute(command);
			Assert.DoesNotContain("error:", output);
			Assert.DoesNotContain("no receiver", output);
		}

		//------------------------------------------------------------------ settings

		[Fact]
		public void SettingTogglesPersistAcrossRestart()
		{
			BootToLobby(1);
			Do("click Menu_Lobby OnClick_BtnSetting");
			Do("run 1");
			Do("click Menu_Setting OnTap_Bgm");
			Do("click Menu_Setting OnTap_EffectSound");
			Do("click Menu_Setting OnTap_Alarm");
			Do("click Menu_Setting OnTap_Vibration");
			Do("click Menu_Setting OnTap_GraphicQuality");

			CloseApp();
			BootToLobby(1);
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

		//------------------------------------------------------------------ local save

		[Fact]
		public void OlderSavedRecordsAreMigratedOnLobbyEntry()
		{
			// An install of bundle version 0 (the prefab's field left at 0) writes its defaults.
			RegisterUserData();
			StartUserData();
			Assert.Equal(0, UserDataManager.instance.account_data.version);
			int old_coin = UserDataManager.instance.account_data.coin;
			CloseApp();

			// The update opens the same files; the lobby entry syncs each record up to version 2.
			BootToLobby(1);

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
			BootToLobby(1);
			int coin = UserDataManager.instance.account_data.coin;

			UserDataManager.instance.SyncSavedUserData();

			Assert.Equal(coin, UserDataManager.instance.account_data.coin);
			Assert.Equal(2, UserDataManager.instance.account_data.version);
		}

		[Fact]
		public void MissingFileGivesDefaultsAndKeepsTheOtherRecords()
		{
			RegisterUserData();
			StartUserData();
			UserDataManager.instance.AddCoin(300);
			UserDataManager.instance.AddNewPlayer((int)KeyEnum_TablePlayer.ID_ST_10_A);
			UnityEngine.Object.Destroy(UserDataManager.instance.gameObject);
			EngineLoop.Step();

			File.Delete(GuUtil.GetPersistentFilePath("account_data.xml"));
			StartUserData();

			Assert.Equal(500, UserDataManager.instance.account_data.coin);
			Assert.Equal(8, UserDataManager.instance.account_data.energy);
			Assert.Contains(UserDataManager.instance.player_list, p => p.char_table_id == KeyEnum_TablePlayer.ID_ST_10_A);
			Assert.True(File.Exists(GuUtil.GetPersistentFilePath("account_data.xml")));
		}

		//------------------------------------------------------------------ cloud save

		[Fact]
		public void CloudSaveLoadsOnAnotherDeviceThroughSelectionAndConfirm()
		{
			// Device one: vibration off, a minute played, saved to Google from the settings.
			BootToLobby(1);
			Assert.True(GooglePlayAgent.IsConnectedToGooglePlay());
			UserDataManager.instance.AddAppPlayedTime(60 * 1000);
			Do("click Menu_Lobby OnClick_BtnSetting");
			Do("run 1");
			Do("click Menu_Setting OnTap_Vibration");
			// The save button is blocked from the tap until Google Play has answered.
			Menu_Setting setting = Menu<Menu_Setting>(MenuType.Menu_Setting);
			setting.gameObject.SendMessage("OnClick_BtnSaveToGoogle");
			Assert.True(setting._transform_btn_save_disabled.gameObject.activeSelf);
			StepUntil(() => MsgboxText() != null, 60);
			Assert.Equal(Text(2309), MsgboxText());
			Assert.False(setting._transform_btn_save_disabled.gameObject.activeSelf);
			Assert.True(GooglePlayAgent.IsSynchedWithGooglePlaySavedGame());

			// Another device saved too, so the next load has two versions to choose from.
			GooglePlayStandIn.PutConflictingSnapshotForTest(SnapshotName, "other device", 5 * 1000);

			// Device two: a fresh install signs in at the lobby and meets the conflict.
			CloseApp();
			UseDataPath("device-two");
			BootToLobby(1);
			Assert.True(UserDataManager.instance.user_game_setting._vibration_on);
			Assert.NotNull(ActiveMenu(MenuType.Menu_AutosaveSelection));

			Do("click Menu_AutosaveSelection OnClick_BtnSelectSave_1");
			Do("run 1");
			Assert.Null(ActiveMenu(MenuType.Menu_AutosaveSelection));

			// The chosen save has more play time than this device: the confirm panel asks to load it.
			GameObject ask = ActiveMenu(MenuType.Menu_LoadAutoSaveData);
			Assert.NotNull(ask);
			Assert.Equal("0:01:00", ask.GetComponent<Menu_LoadAutoSaveData>()._label_time.text);
			// with the cover picture taken at the save
			StepUntil(() => ask.GetComponent<Menu_LoadAutoSaveData>()._texture_screen_shot.mainTexture != null, 30);
			Assert.StartsWith("file://", ask.GetComponent<Menu_LoadAutoSaveData>()._texture_screen_shot.mainTexture.name);

			Do("click Menu_LoadAutoSaveData OnClick_BtnConfirm");
			StepUntil(() => CurrentState() == GameFlowState.LobbyState && MsgboxText() == Text(2304), 30 * 20);

			Assert.Equal(GameFlowState.LobbyState, CurrentState());
			Assert.NotNull(ActiveMenu(MenuType.Menu_Lobby));
			Assert.Null(ActiveMenu(MenuType.Menu_LoadAutoSaveData));
			Assert.Equal(Text(2304), MsgboxText());
			Assert.False(UserDataManager.instance.user_game_setting._vibration_on);
			Assert.Equal(60 * 1000, UserDataManager.instance.account_data.time_app_playing);
		}

		[Fact]
		public void CloudSaveAndLoadWithoutSignInShowMessages()
		{
			// The player cancelled the sign-in before, so the lobby does not sign in.
			CancelledSignInBefore();
			BootToLobby(1);
			Assert.False(GooglePlayAgent.IsConnectedToGooglePlay());
			Do("click Menu_Lobby OnClick_BtnSetting");
			Do("run 1");

			Do("click Menu_Setting OnClick_BtnSaveToGoogle");
			StepUntil(() => MsgboxText() != null, 30);
			Assert.Equal(Text(2455), MsgboxText());
			Do("click Menu_MsgBox OnClick_BtnConfirm");
			Do("run 1");

			Do("click Menu_Setting OnClick_BtnRecoverFromGoogle");
			StepUntil(() => MsgboxText() != null, 30);
			Assert.Equal(Text(2456), MsgboxText());
			Assert.Null(ActiveMenu(MenuType.Menu_LoadAutoSaveData));
		}

		[Fact]
		public void LoadPromptNeedsMoreThanTenSecondsAndStopsAfterCancel()
		{
			BootToLobby(1);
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

		//------------------------------------------------------------------ reset

		[Fact]
		public void ResetDeletesSavedDataOnlyWhenConfirmed()
		{
			BootToLobby(1);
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
