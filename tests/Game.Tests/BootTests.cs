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
			// System -> Title -> Lobby (BootToLobby waits for the lobby state with its menu); the menu context holds the
			// transition for three seconds.
			Menu_Lobby lobby = BootToLobby();
			Assert.NotNull(ActiveMenu(MenuType.Menu_HudOutGame));

			// The first player's name comes from the tables and the new user's team.
			Assert.False(string.IsNullOrEmpty(lobby._label_first_player_name.text));

			// The launcher removes itself once the in-app switch reply has come back from the server stand-in.
			Assert.DoesNotContain(EngineLoop.AllObjects, go => go.GetComponent<LauncherComponent>() != null);
		}
	}
}
