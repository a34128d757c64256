using System.Collections.Generic;
using System.IO;
using System.Linq;

using Xunit;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

namespace Game.Tests
{
	// Google Play sign-in, achievements and leaderboards and pushes into the mailbox through the host.
	[Collection("EngineLoop")]
	public class GooglePlayTests : TestGame
	{
		private static void AssertGoogleButtons(Menu_Lobby lobby, bool connected)
		{
			Assert.Equal(connected, lobby._transform_btn_leaderboard.gameObject.activeSelf);
			Assert.Equal(connected, lobby._transform_btn_achievement.gameObject.activeSelf);
			Assert.Equal(!connected, lobby._transform_btn_google_login.gameObject.activeSelf);
		}

		private static string GoogleId(KeyEnum_TableAchieve achieve)
		{
			return AchieveAgent.ConvertAchieveIdToGoogleAchieveStringId((int)achieve);
		}

		// The lobby signs in by itself; once connected billing logs in to the server, the leaderboard and
		// achievement buttons show (and open the Google UIs) and the sign-in button hides.
		[Fact]
		public void LobbySignsInAndShowsLeaderboardAndAchievementButtons()
		{
			Menu_Lobby lobby = BootToLobby(2);
			WaitUntil(() => GooglePlayAgent.IsEnableToUseInAppBilling(), 10);

			Assert.True(GooglePlayAgent.IsConnectedToGooglePlay());
			Assert.True(File.Exists(Path.Combine(_data_path, "access_token.json.txt")));
			AssertGoogleButtons(lobby, true);
			Run("click Menu_Lobby OnClick_Leaderboard", "click Menu_Lobby OnClick_Achievement");
		}

		// After a cancelled sign-in the lobby stays signed out with only the sign-in button; the button signs in.
		[Fact]
		public void AfterCancelledSignInTheButtonSignsIn()
		{
			CancelledSignInBefore();
			Menu_Lobby lobby = BootToLobby(2);
			Assert.False(GooglePlayStandIn.IsSignedIn);
			AssertGoogleButtons(lobby, false);

			Run("click Menu_Lobby OnClick_GoogleLogIn", "run 1");
			Assert.True(GooglePlayAgent.IsConnectedToGooglePlay());
			Assert.False(GooglePlayAgent.IsUserCanceled());
			AssertGoogleButtons(lobby, true);
		}

		// A won match (stage 1194, two shots into the keeper block's bars) reaches the result screen, which
		// unlocks the completed achievements, sends the positive increments and reports the league total. Google's
		// confirmations clear the pending increments and move unlocked ones to "reward waiting". Without a
		// connection nothing reaches Google Play, the result screen still finishes and everything stays pending.
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void MatchResultReportsAchievementsAndLeagueTotalOnlyWhenConnected(bool connected)
		{
			if (!connected)
				CancelledSignInBefore();
			BootToLobby(2);
			Assert.Equal(connected, GooglePlayAgent.IsConnectedToGooglePlay());

			UserDataManager.instance.ChangeStageDataContext(new StageData() { stage_id = (KeyEnum_TableStage)1194 });
			GlobalUIAgent.instance.SetPlayableMaxStageId(1194);
			GoToLockerRoom();
			Run("click Menu_GameReady OnClick_BtnGameStart");
			WaitUntil(() => InGameMain.Inst != null && InGameMain.Inst.IsReady, 15);
			for (int goal = 1; goal <= 2; goal++)
			{
				WaitUntil(() => InGameMain.Inst.CurGameState.GameStateType == GAME_STATE_TYPE.RUN && InGameCalc.Cur_Shoot_Gauge >= 1f, 30);
				WaitUntil(() => InGameMain.Inst.KeeperBlock.IsBarInclude(InGameMain.Inst.ShootIndicator.TransformRef.position.x), 3);
				Run("click InGameUI OnShoot");
				WaitUntil(() => InGameCalc.GoalCount == goal, 5);
			}
			WaitUntil(() => ActiveMenu(MenuType.Menu_GameResult) != null, 10);
			Run("run 3");

			UserDataManager user = UserDataManager.instance;
			Dictionary<string, GPAchievement> google = GooglePlayStandIn.GetAchievements();
			if (connected)
			{
				Assert.True(google[GoogleId(KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_1)].unlocked);
				Assert.Equal(KeyEnum_TableAchieveStatus.ACHIEVE_STATUS_WAIT_REWARD, user.achieve_state_dic[KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_1]);
				Assert.Equal(1, google[GoogleId(KeyEnum_TableAchieve.ACHIEVE_ID_PLAY_GAME_COUNT_1)].currentSteps);
				Assert.Equal(2, google[GoogleId(KeyEnum_TableAchieve.ACHIEVE_ID_GOAL_COUNT_1)].currentSteps);
				// a lost-games count of 0 is not sent
				Assert.False(google.ContainsKey(GoogleId(KeyEnum_TableAchieve.ACHIEVE_ID_LOSE_GAME_COUNT_1)));
				Assert.Equal(0, user.achieve_increment_dic[KeyEnum_TableAchieve.ACHIEVE_ID_PLAY_GAME_COUNT_1]);
				Assert.Equal(user.achieve_component_record.total_league_point_max, GooglePlayStandIn.GetPlayerScore(AchieveAgent.GetLeaderboardId_ForTotalPoint()));
				Assert.True(GooglePlayStandIn.GetPlayerScore(AchieveAgent.GetLeaderboardId_ForTotalPoint()) > 0);
			}
			else
			{
				Assert.Empty(google);
				Assert.Equal(0, GooglePlayStandIn.GetPlayerScore(AchieveAgent.GetLeaderboardId_ForTotalPoint()));
				Assert.Equal(KeyEnum_TableAchieveStatus.ACHIEVE_STATUS_COMPLETED, user.achieve_state_dic[KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_1]);
				Assert.Equal(1, user.achieve_increment_dic[KeyEnum_TableAchieve.ACHIEVE_ID_PLAY_GAME_COUNT_1]);
			}
		}

		// A push with a known key becomes an unread mailbox message; claiming it in the mailbox pays it out.
		[Fact]
		public void PushWithCoinsBecomesMailboxMessageThePlayerClaims()
		{
			BootToLobby(2);
			UserDataManager user = UserDataManager.instance;
			int coins = user.account_data.coin;

			Run("push Gift for you coin=100");
			MessageData message = user.message_list.Last();
			Assert.Equal("Gift for you", message.context);
			Assert.Equal(100, message.coin_reward);
			Assert.False(message.is_read);

			Run("click Menu_Lobby OnClick_BtnMailBox", "run 1");
			Menu_MailBox mailbox = ActiveMenu(MenuType.Menu_MailBox).GetComponent<Menu_MailBox>();
			mailbox.OnSelectMessage(message);
			Run("click Menu_MailBox OnClick_ConfirmMessagePopUp");
			Assert.Equal(coins + 100, user.account_data.coin);
			Assert.DoesNotContain(message, user.message_list);
		}

		// Only the first known key of a push counts (item keys before coin, ap and ticket); a push without a
		// known key, or without extra data, adds nothing.
		[Fact]
		public void PushTakesFirstKnownKeyAndIgnoresUnknownKeys()
		{
			BootToLobby(2);
			List<MessageData> messages = UserDataManager.instance.message_list;
			int count = messages.Count;

			Run("push Nothing foo=5", "push Just text");
			Assert.Equal(count, messages.Count);

			Run("push Boost coin=100 health_boost=2");
			Assert.Equal(count + 1, messages.Count);
			Assert.Equal(1436, messages.Last().attachment_item_id);
			Assert.Equal(2, messages.Last().attachment_item_count);
			Assert.Equal(0, messages.Last().coin_reward);
		}
	}
}
