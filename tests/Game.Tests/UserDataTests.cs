/*
 * Checks that player, stage, consumable-item and message data written through one UserDataManager
 * are still there after that manager is destroyed and a new one is started.
 */
using System;
using System.Linq;

using UnityEngine;
using Xunit;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

namespace Game.Tests
{
	/// <summary>
	/// xUnit does not run tests in the same collection in parallel, so tests sharing the engine
	/// loop run one at a time.
	/// </summary>
	[Collection("EngineLoop")]
	public class UserDataTests : TestGame
	{
		public UserDataTests()
		{
			RegisterUserData();
		}

		private static void StopManager(UserDataManager manager)
		{
			// Unity defers Object.Destroy, so the loop is stepped before a new manager is started.
			UnityEngine.Object.Destroy(manager.gameObject);
			EngineLoop.Step();
		}

		[Fact]
		public void SavedDataLoadsBackAfterRestart()
		{
			UserDataManager manager = StartUserData();
			manager.AddNewPlayer((int)KeyEnum_TablePlayer.ID_ST_10_A);
			manager.ChangeStageDataContext(new StageData() { stage_id = KeyEnum_TableStage.STAGE_01, play_count = 3, win_count = 2, max_point = 12345, clear_rank = 3 });
			manager.SetConsumableItemStage((int)KeyEnum_TableItem.HEALTH_DRINK, true);
			manager.AddNewMessageDatas(new MessageData() { message_id = 7, subject = "hello", expired_time = new DateTime(2100, 1, 1) });

			StopManager(manager);
			UserDataManager restarted = StartUserData();

			// Each assertion covers one of the four kinds of data written above.
			Assert.Contains(restarted.player_list, p => p.char_table_id == KeyEnum_TablePlayer.ID_ST_10_A);
			StageData stage = restarted.stage_data_list.Single(s => s.stage_id == KeyEnum_TableStage.STAGE_01);
			Assert.Equal(12345, stage.max_point);
			Assert.True(restarted.consumable_item_dic[KeyEnum_TableItem.HEALTH_DRINK]);
			Assert.Equal("hello", restarted.message_list.Single(m => m.message_id == 7).subject);
		}
	}
}
