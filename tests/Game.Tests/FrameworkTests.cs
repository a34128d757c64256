/*
 * Checks two shared utilities outside any game flow: GuUtil's encrypted save, read back both from
 * the file and from the returned string, and the delayed-call components, whose callbacks fire by
 * game time advanced with EngineLoop.Run, scaled or unscaled.
 */
using System;
using System.IO;

using Syrorex.Common;
using UnityEngine;
using Xunit;

using ZaltaRix;

namespace Game.Tests
{
	[Collection("EngineLoop")]
	public class FrameworkTests : TestGame
	{
		private const string DelayCallPrefabPath = "02_system/01_prefabs/prefab_delay_call";

		[Fact]
		public void SavedRecordReadsBackEqual()
		{
			// Values other than the defaults, so a field that fails to round-trip shows up.
			AccountData saved = new AccountData();
			saved.version = 3;
			saved.coin = 1234;
			saved.cash = 56;
			saved.mail_uid = 9876543210L;
			saved.nick_name = "keeper";
			saved.have_paid_in_cash = true;
			saved.energy_modified_time = new DateTime(2016, 5, 4, 3, 2, 1);

			string path = Path.Combine(_data_path, "account_data.xml");
			// Writes the encrypted file and returns a string that DecryptObjectFromString reads
			// back.
			string cloud_string = GuUtil.EncryptObject<AccountData>(saved, path);

			Assert.True(GuUtil.IsFileExistInAssets(path));
			// The nickname must not appear as plain text in the file.
			Assert.DoesNotContain("keeper", File.ReadAllText(path));

			AccountData from_file = GuUtil.DecryptObject<AccountData>(path);
			AccountData from_cloud = GuUtil.DecryptObjectFromString<AccountData>(cloud_string);

			foreach (AccountData loaded in new[] { from_file, from_cloud })
			{
				Assert.Equal(3, loaded.version);
				Assert.Equal(1234, loaded.coin);
				Assert.Equal(56, loaded.cash);
				Assert.Equal(9876543210L, loaded.mail_uid);
				Assert.Equal("keeper", loaded.nick_name);
				Assert.True(loaded.have_paid_in_cash);
				// Never set, so its default false must survive both routes.
				Assert.False(loaded.bought_free_player);
				Assert.Equal(new DateTime(2016, 5, 4, 3, 2, 1), loaded.energy_modified_time);
			}

			GuUtil.DeleteFile(path);
			Assert.False(GuUtil.IsFileExistInAssets(path));
		}

		[Fact]
		public void DelayedCallFiresAfterItsDelayAndNotBefore()
		{
			// Builds the prefab with both delay components; instantiating it provides the Inst the
			// calls below use.
			Resources.RegisterPrefab(DelayCallPrefabPath, typeof(DelayFunCallScale), typeof(DelayFunCallNoScale));
			GuUtil.InstantiateFromResource(DelayCallPrefabPath, "delay_obj", Vector3.zero, Quaternion.identity, null);

			int fired = 0;
			int received = 0;
			DelayFunCallScale.Inst.CallBack(param => { fired++; received = param.int1; }, 0.5f, new DelayParam() { int1 = 7 }, false);

			// 0.4 s is short of the 0.5 s delay; the next 0.2 s makes 0.6 s, and the later second
			// shows the callback fires only once.
			EngineLoop.Run(0.4f);
			Assert.Equal(0, fired);

			EngineLoop.Run(0.2f);
			Assert.Equal(1, fired);
			Assert.Equal(7, received);

			EngineLoop.Run(1f);
			Assert.Equal(1, fired);
		}

		[Fact]
		public void UnscaledDelayedCallIgnoresTheTimeScale()
		{
			Resources.RegisterPrefab(DelayCallPrefabPath, typeof(DelayFunCallScale), typeof(DelayFunCallNoScale));
			GuUtil.InstantiateFromResource(DelayCallPrefabPath, "delay_obj", Vector3.zero, Quaternion.identity, null);

			// The pause of InGameHelper: scaled time almost stops.
			Time.timeScale = 0.001f;

			bool scaled_fired = false;
			bool unscaled_fired = false;
			DelayFunCallScale.Inst.CallBack(param => scaled_fired = true, 1f);
			DelayFunCallNoScale.Inst.CallBack(param => unscaled_fired = true, 1f);

			EngineLoop.Run(0.9f);
			Assert.False(unscaled_fired);

			// 0.9 + 0.2 = 1.1 s passes the unscaled 1 s delay, while scaled time has moved only
			// about 0.0011 s.
			EngineLoop.Run(0.2f);
			Assert.True(unscaled_fired);
			Assert.False(scaled_fired);
		}
	}
}
