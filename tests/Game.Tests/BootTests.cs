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
	[Collection("EngineLoop")]
	public class BootTests : IDisposable
	{
		private readonly string _data_path;

		public BootTests()
		{
			_data_path = Path.Combine(Path.GetTempPath(), "boot-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_data_path);
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", _data_path);

			EngineLoop.Reset();
			GameServer.Reset();
			GooglePlayStandIn.Reset();
		}

		public void Dispose()
		{
			EngineLoop.Reset();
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

		[Fact]
		public void BootThroughLauncherReachesLobby()
		{
			HostProgram.Register();
			HostProgram.Boot();

			// System -> Title -> Lobby; the menu context holds the transition for three seconds.
			for (int frame = 0; frame < 30 * 20 && (GameFlowAgent.instance == null || CurrentState() != GameFlowState.LobbyState); frame++)
			{
				EngineLoop.Step();
			}

			Assert.Equal(GameFlowState.LobbyState, CurrentState());

			GameObject lobby = ActiveMenu(MenuType.Menu_Lobby);
			Assert.NotNull(lobby);
			Assert.NotNull(lobby.GetComponent<Menu_Lobby>());
			Assert.NotNull(ActiveMenu(MenuType.Menu_HudOutGame));

			// The first player's name comes from the tables and the new user's team.
			Assert.False(string.IsNullOrEmpty(lobby.GetComponent<Menu_Lobby>()._label_first_player_name.text));

			// The launcher removes itself once the in-app switch reply has come back from the server stand-in.
			Assert.DoesNotContain(EngineLoop.AllObjects, go => go.GetComponent<LauncherComponent>() != null);
		}
	}
}
