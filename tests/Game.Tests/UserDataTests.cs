using System;
using System.IO;
using System.Linq;

using UnityEngine;
using Xunit;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

namespace Game.Tests
{
	[Collection("EngineLoop")]
	public class UserDataTests : IDisposable
	{
		private const string PrefabPath = "02_system/01_prefabs/prefab_user_data";

		private readonly string _data_path;

		public UserDataTests()
		{
			_data_path = Path.Combine(Path.GetTempPath(), "user-data-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_data_path);
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", _data_path);

			EngineLoop.Reset();
			Resources.RegisterPrefab(PrefabPath, typeof(UserDataManager), typeof(UserInfoObj));

			// Loading a saved settings file hands the first-game flag to GlobalUIAgent.instance. Its
			// Start needs the whole UI, so the agent stays disabled: Awake alone sets the instance.
			GameObject global_ui = new GameObject("global_ui_agent");
			global_ui.AddComponent<GlobalUIAgent>().enabled = false;
		}

		public void Dispose()
		{
			EngineLoop.Reset();
			Directory.Delete(_data_path, true);
		}

		private static UserDataManager StartManager()
		{
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(PrefabPath));
			// Start sets the file paths and loads (or creates) every saved record.
			EngineLoop.Step();
			return go.GetComponent<UserDataManager>();
		}

		private static void StopManager(UserDataManager manager)
		{
			UnityEngine.Object.Destroy(manager.gameObject);
			EngineLoop.Step();
		}

		[Fact]
		public void SavedDataLoadsBackAfterRestart()
		{
			UserDataManager manager = StartManager();
			int coin = manager.account_data.coin;

			manager.AddCoin(250);
			manager.AddNewPlayer((int)KeyEnum_TablePlayer.ID_ST_10_A);
			manager.ChangeStageDataContext(new StageData() { stage_id = KeyEnum_TableStage.STAGE_01, play_count = 3, win_count = 2, max_point = 12345, clear_rank = 3 });
			manager.SetConsumableItemStage((int)KeyEnum_TableItem.HEALTH_DRINK, true);
			manager.AddNewMessageDatas(new MessageData() { message_id = 7, subject = "hello", expired_time = new DateTime(2100, 1, 1) });
			manager.OnChangeSettingBgmOn(false);

			StopManager(manager);
			UserDataManager restarted = StartManager();

			Assert.NotSame(manager, restarted);
			Assert.Equal(coin + 250, restarted.account_data.coin);
			Assert.Contains(restarted.player_list, p => p.char_table_id == KeyEnum_TablePlayer.ID_ST_10_A);
			StageData stage = restarted.stage_data_list.Single(s => s.stage_id == KeyEnum_TableStage.STAGE_01);
			Assert.Equal(12345, stage.max_point);
			Assert.Equal(3, stage.clear_rank);
			Assert.True(restarted.consumable_item_dic[KeyEnum_TableItem.HEALTH_DRINK]);
			Assert.Equal("hello", restarted.message_list.Single(m => m.message_id == 7).subject);
			Assert.False(restarted.user_game_setting._bgm_on);
		}

		[Fact]
		public void CloudSaveStringReadsBack()
		{
			UserDataManager manager = StartManager();
			manager.AddCoin(100);
			manager.AddNewPlayer((int)KeyEnum_TablePlayer.ID_ST_10_A);
			manager.OnChangeSettingVibrationOn(false);
			int coin = manager.account_data.coin;
			int player_count = manager.player_list.Count;

			string save_string = null;
			manager.GenerateSaveString(s => save_string = s);
			for (int i = 0; i < 100 && save_string == null; ++i)
				EngineLoop.Step();
			Assert.NotNull(save_string);

			// A fresh install: no files, default data.
			manager.ResetSavedUserData();
			StopManager(manager);
			UserDataManager fresh = StartManager();
			Assert.NotEqual(coin, fresh.account_data.coin);

			fresh.LoadFromGoogleSave(save_string);

			Assert.Equal(coin, fresh.account_data.coin);
			Assert.Equal(player_count, fresh.player_list.Count);
			Assert.Contains(fresh.player_list, p => p.char_table_id == KeyEnum_TablePlayer.ID_ST_10_A);
			Assert.False(fresh.user_game_setting._vibration_on);
		}
	}
}
