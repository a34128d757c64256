using UnityEngine;
using Xunit;

using ZaltaRix;

namespace Game.Tests
{
	[Collection("EngineLoop")]
	public class BootTests : TestGame
	{
		[Fact]
		public void BootThroughLauncherReachesLobby()
		{
			// System -> Title -> Lobby; the menu context holds the transition for three seconds.
			BootToLobby();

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
