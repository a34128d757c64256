/*
 * Redeems coupon codes end to end: each test registers a code with GameServer, logs in and opens
 * the menu through OpenCouponMenu, types the code with the host's type command, presses send and
 * steps the loop. The mailbox count is taken before sending, so only messages the redemption adds
 * are checked, and GameServer.Requests shows whether the promocode request went out at all.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Xunit;

using ZaltaRix;

namespace Game.Tests
{
	[Collection("EngineLoop")]
	public class CouponTests : TestGame
	{
		/// <summary>
		/// Boots to the lobby, logs in to the game's server the way the billing set-up does (a new
		/// account, then an access token, which a coupon is redeemed with) and opens the coupon menu.
		/// </summary>
		private Menu_CouponEvent OpenCouponMenu()
		{
			BootToLobby();

			bool is_logged_in = false;
			// The token request is sent only from inside the account callback, so the token is
			// asked for after the account exists; is_logged_in is set by the token reply alone.
			new GameObject("PacketNewAccount").AddComponent<PacketNewAccount>().Send("coupon_test_player", (is_success, dic) =>
			{
				Assert.True(is_success);
				new GameObject("PacketIssueAccessToken").AddComponent<PacketIssueAccessToken>().Send((is_issued, token_dic) => is_logged_in = is_issued);
			});
			StepUntil(() => is_logged_in, 30 * 10);
			// Checked again after stepping, so a login that never finishes fails here rather than
			// inside a coupon test.
			Assert.True(is_logged_in);

			GlobalUIAgent.instance.OpenMenu(MenuType.Menu_CouponEvent, MenuStyle.Floating);
			StepUntil(() => ActiveMenu(MenuType.Menu_CouponEvent) != null, 30);
			GameObject menu = ActiveMenu(MenuType.Menu_CouponEvent);
			Assert.NotNull(menu);
			Run("run 1");

			return menu.GetComponent<Menu_CouponEvent>();
		}

		// The code typed into the menu's first input.
		private static void EnterCode(string code)
		{
			// The type command hands the text to the named input's change handler, as typing
			// would.
			Run("type _first_input_comp OnChangeFirstCode " + code);
		}

		[Fact]
		public void CodeOfWrongLengthIsRefusedBeforeAnythingIsSent()
		{
			// Eleven characters: the server knows this code, so only the client's length check can
			// refuse it.
			GameServer.AddCoupon("ABCDEFGHIJK", ("@GOLD", 100));
			Menu_CouponEvent coupon_menu = OpenCouponMenu();
			int message_count = UserDataManager.instance.message_list.Count;

			EnterCode("ABCDEFGHIJK");
			coupon_menu.OnClick_BtnSendCouponCode();
			// The condition never holds, so all 60 steps run, giving a wrongly sent request time
			// to appear in Requests.
			StepUntil(() => false, 60);

			Assert.DoesNotContain("promocode", GameServer.Requests);
			Assert.NotNull(ActiveMenu(MenuType.Menu_MsgBox));
			Assert.NotNull(ActiveMenu(MenuType.Menu_CouponEvent));
			Assert.Equal(message_count, UserDataManager.instance.message_list.Count);
		}

		[Fact]
		public void ValidCodeTurnsTheServerRewardsIntoMailboxMessages()
		{
			GameServer.AddCoupon("ABCD-EFGH-IJ", ("@GOLD", 100), ("@ENERGY", 5));
			Menu_CouponEvent coupon_menu = OpenCouponMenu();
			int message_count = UserDataManager.instance.message_list.Count;

			// Twelve characters with the dashes; the server gets the code without them.
			EnterCode("abcd-efgh-ij");
			coupon_menu.OnClick_BtnSendCouponCode();
			StepUntil(() => UserDataManager.instance.message_list.Count > message_count, 30 * 10);

			Assert.Contains("promocode", GameServer.Requests);
			List<MessageData> new_messages = UserDataManager.instance.message_list.Skip(message_count).ToList();
			// One message per reward, in the order the rewards were given to AddCoupon.
			Assert.Equal(2, new_messages.Count);
			Assert.Equal(100, new_messages[0].coin_reward);
			Assert.Equal(5, new_messages[1].energy);
			Assert.All(new_messages, msg => Assert.False(msg.is_read));
			// The new messages are unread, so IsNewMail reports true.
			Assert.True(UISupportAgent.IsNewMail());
		}

		[Fact]
		public void CodeTypedAcrossTheThreeInputsIsSentWhole()
		{
			// Twelve letters without dashes, typed as three groups of four, one per input.
			GameServer.AddCoupon("ABCDEFGHIJKL", ("@GOLD", 100));
			Menu_CouponEvent coupon_menu = OpenCouponMenu();
			int message_count = UserDataManager.instance.message_list.Count;

			Run("type _first_input_comp OnChangeFirstCode abcd", "type _second_input_comp OnChangeSecondCode efgh",
				"type _third_input_comp OnChangeThirdCode ijkl");
			coupon_menu.OnClick_BtnSendCouponCode();
			StepUntil(() => UserDataManager.instance.message_list.Count > message_count, 30 * 10);

			// The coupon's only reward is gold, so the newest message carries its 100 coins.
			Assert.Equal(100, UserDataManager.instance.message_list.Last().coin_reward);
		}
	}
}
