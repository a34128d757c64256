using System;
using System.Linq;

using UnityEngine;
using Xunit;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

namespace Game.Tests
{
	[Collection("EngineLoop")]
	public class UserDataTests : TestGame
	{
		public UserDataTests()
		{
			RegisterUserData();
		}

		private static void StopManager(UserDataManager manager)
		{
			UnityEngine.Object.Destroy(manager.gameObject);
			EngineLoop.Step();
		}

		[Fact]
		public void SavedDataLoadsBackAfterRestart()
		{
			UserDataManager manager = StartUserData();
			int coin = manager.account_data.coin;

			manager.AddCoin(250);
			manager.AddNewPlayer((int)KeyEnum_TablePlayer.ID_ST_10_A);
			manager.ChangeStageDataContext(new StageData() { stage_id = KeyEnum_TableStage.STAGE_01, play_count = 3, win_count = 2, max_point = 12345, clear_rank = 3 });
			manager.SetConsumableItemStage((int)KeyEnum_TableItem.HEALTH_DRINK, true);
			manager.AddNewMessageDatas(new MessageData() { message_id = 7, subject = "hello", expired_time = new DateTime(2100, 1, 1) });
			manager.OnChangeSettingBgmOn(false);

			StopManager(manager);
			UserDataManager restarted = StartUserData();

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
			UserDataManager manager = StartUserData();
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
			UserDataManager fresh = StartUserData();
			Assert.NotEqual(coin, fresh.account_data.coin);

			fresh.LoadFromGoogleSave(save_string);

			Assert.Equal(coin, fresh.account_data.coin);
			Assert.Equal(player_count, fresh.player_list.Count);
			Assert.Contains(fresh.player_list, p => p.char_table_id == KeyEnum_TablePlayer.ID_ST_10_A);
			Assert.False(fresh.user_game_setting._vibration_on);
		}
	}
}
