using System;
using System.IO;
using System.Linq;
using System.Reflection;

using UnityEngine;
using Xunit;

using ZaltaRix;

namespace Game.Tests
{
	// Billing, real-money purchases, the free lease, ads and the sale popups.
	[Collection("EngineLoop")]
	public class ShopTests : TestGame
	{
		private const int BreathStealer = 1264;	// cash player, PRODUCT_1
		private const int Grimboy = 1520;		// the free lease player, PRODUCT_2
		private const int Kavini = 1258;

		// Boots to the lobby and waits for the sign-in and the billing server login to finish.
		private static void BootSignedInToLobby()
		{
			BootToLobby(1, () => GameServer.Requests.Contains("issueaccesstoken"));
		}

		private static AccountData Account
		{
			get { return UserDataManager.instance.account_data; }
		}

		private static int OwnedCount(int player_id)
		{
			return UserDataManager.instance.player_list.Count(p => (int)p.char_table_id == player_id);
		}

		// What a press on an NGUI button of a shop entry does: the entry is picked by the text it shows.
		private static void ClickShopEntry(string title, string method)
		{
			GameObject entry = EngineLoop.AllObjects.FirstOrDefault(go => go.activeInHierarchy
				&& ((go.GetComponent<ShopComponent>() != null && go.GetComponent<ShopComponent>()._label_sub_title.text == title)
					|| (go.GetComponent<ShopPackageComponent>() != null && go.GetComponent<ShopPackageComponent>()._label_title.text == title)));
			Assert.NotNull(entry);
			entry.SendMessage(method);
			EngineLoop.Step();
			Run("run 1");
		}

		private static void TakeFreeLease()
		{
			Run("click Menu_Lobby OnClick_LeaseFreePlayer", "run 1", "click Menu_BuyTeamMember OnClick_BtnConfirm", "run 1",
				"click Menu_BuyTeamMember OnClick_BtnClose", "run 1");
		}

		// Kick-off from the locker room to the league result (the call the match makes when it ends).
		private static void PlayToResult()
		{
			Run("click Menu_GameReady OnClick_BtnGameStart");
			StepUntil(() => CurrentState() == GameFlowState.ModNormalStage && InGameMain.Inst != null && InGameMain.Inst.IsReady, 30 * 30);
			Run("click InGameRoot ChangeState RESULT");
			StepUntil(() => ActiveMenu(MenuType.Menu_GameResult) != null, 30 * 5);
			Run("run 5");
			Assert.NotNull(ActiveMenu(MenuType.Menu_GameResult));
		}

		private static ShowAdmobAd NextStageAd()
		{
			Assert.True(AdsAgent.instance.IsAdsReady(AdsPlace.OnNextStage));
			GameObject go = EngineLoop.AllObjects.First(o => o.name.StartsWith("prefab_ads_next_stage"));
			return go.GetComponent<ShowAdmobAd>();
		}

		//------------------------------------------------------------------ billing set-up

		[Fact]
		public void BillingSetUpLogsInToTheServerAndRestoresOwnedProductsAtStart()
		{
			// Google still holds a premium player bought earlier and a coin pack never consumed.
			AndroidInAppPurchaseManager.MarkBoughtForTest("soccerking_product_1");
			AndroidInAppPurchaseManager.MarkBoughtForTest("soccerking_cosume_product_1");
			BootSignedInToLobby();

			// No auth file yet: recovery fails, a new account is made, then the token is issued.
			Assert.Equal(new[] { "recoveryaccount", "newaccount", "issueaccesstoken" },
				GameServer.Requests.Where(r => r == "recoveryaccount" || r == "newaccount" || r == "issueaccesstoken"));
			Assert.True(File.Exists(Path.Combine(_data_path, "auth.json.txt")));
			Assert.True(File.Exists(Path.Combine(_data_path, "access_token.json.txt")));
			Assert.True(GooglePlayAgent.IsEnableToUseInAppBilling());

			// The player is given back silently; the stray pack is consumed, and with no verification by
			// the server no coins come of it.
			Assert.Equal(1, OwnedCount(BreathStealer));
			Assert.Null(ActiveMenu(MenuType.Menu_BuyTeamMember));
			Assert.False(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased("soccerking_cosume_product_1"));
			Assert.Equal(500, Account.coin);
		}

		[Fact]
		public void WithoutTheServerTokenBillingStaysOffAndPurchasesShow2220()
		{
			GameServer.FailEndpoint("issueaccesstoken");
			BootSignedInToLobby();

			Assert.True(GooglePlayAgent.IsConnectedToGooglePlay());
			Assert.False(GooglePlayAgent.IsEnableToUseInAppBilling());

			Run("click Menu_Lobby OnClick_BtnShop", "run 1", "click Menu_Shop OnTap_ShopGold", "run 1");
			ClickShopEntry("1,000 coins", "OnClick_BtnConfirm");
			Run("click Menu_AskPanel OnClick_BtnConfirm", "run 1");

			Assert.Equal(Text(2220), MsgboxText());
			Assert.DoesNotContain("buygoogleinapp", GameServer.Requests);
		}

		//------------------------------------------------------------------ coins

		[Fact]
		public void CoinPackIsGrantedOnlyWhenTheStoreReportsItBought()
		{
			BootSignedInToLobby();
			Run("click Menu_Lobby OnClick_BtnShop", "run 1", "click Menu_Shop OnTap_ShopGold", "run 1");

			// The stand-in answers unpaid: the purchase starts with a server payload and ends with nothing.
			ClickShopEntry("1,000 coins", "OnClick_BtnConfirm");
			Run("click Menu_AskPanel OnClick_BtnConfirm", "run 2");
			Assert.Contains("buygoogleinapp", GameServer.Requests);
			Assert.Equal(500, Account.coin);
			Assert.False(Account.have_paid_in_cash);
			Assert.Null(ActiveMenu(MenuType.Menu_SuccessBuyingFromShop));

			// Paid: bought, consumed, verified by the server, then the coins and the success popup.
			AndroidInAppPurchaseManager.MarkBoughtForTest("soccerking_cosume_product_1");
			ClickShopEntry("1,000 coins", "OnClick_BtnConfirm");
			Run("click Menu_AskPanel OnClick_BtnConfirm", "run 2");
			Assert.Equal(1500, Account.coin);
			Assert.True(Account.have_paid_in_cash);
			Assert.NotNull(ActiveMenu(MenuType.Menu_SuccessBuyingFromShop));
			Assert.False(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased("soccerking_cosume_product_1"));
		}

		[Fact]
		public void OfflineStartRefusesRealMoneyPurchasesWith2219()
		{
			GameServer.FailEndpoint(string.Empty);	// the internet check
			BootSignedInToLobby();
			Assert.False(GooglePlayAgent.IsInternetConnected());
			Assert.True(GooglePlayAgent.IsEnableToUseInAppBilling());

			Run("click Menu_Lobby OnClick_BtnShop", "run 1", "click Menu_Shop OnTap_ShopPlayer", "run 1");
			ClickShopEntry("Breath Stealer", "OnClick_BtnConfirm");
			Run("click Menu_BuyTeamMember OnClick_BtnConfirm", "run 1");

			Assert.Equal(Text(2219), MsgboxText());
			Assert.DoesNotContain("buygoogleinapp", GameServer.Requests);
		}

		//------------------------------------------------------------------ packages

		[Fact]
		public void PackageHoldingAnOwnedPlayerIsRefusedWith2685()
		{
			BootSignedInToLobby();
			TakeFreeLease();
			Run("click Menu_Lobby OnClick_BtnShop", "run 1");

			// Package B holds Grimboy, who is on lease.
			ClickShopEntry("Package B", "OnClick_BtnBuyThisPackage");

			Assert.Equal(string.Format(Text(2685), "Grimboy"), MsgboxText());
			Assert.Null(ActiveMenu(MenuType.Menu_AskBuyPackage));
		}

		[Fact]
		public void BoughtPackageIsGrantedOnceAndNotAddedAgainAtTheNextStart()
		{
			BootSignedInToLobby();
			Run("click Menu_Lobby OnClick_BtnShop", "run 1");
			ClickShopEntry("Package A", "OnClick_BtnBuyThisPackage");
			Run("click Menu_AskBuyPackage OnClick_BtnBuyThisPackage", "run 2");
			Assert.Equal(500, Account.coin);

			AndroidInAppPurchaseManager.MarkBoughtForTest("soccerking_gold_package_a");
			Run("click Menu_AskBuyPackage OnClick_BtnBuyThisPackage", "run 2");

			// 5,000 bonus coins and both players, once; the success panel shows the first player.
			Assert.Equal(5500, Account.coin);
			Assert.True(Account.have_paid_in_cash);
			Assert.Equal(1, OwnedCount(BreathStealer));
			Assert.Equal(1, OwnedCount(1266));
			Menu_AskBuyPackage ask = Menu<Menu_AskBuyPackage>(MenuType.Menu_AskBuyPackage);
			Assert.True(ask._transform_success_buying_panel.gameObject.activeSelf);
			Assert.Contains("Terror", ask._label_title_in_success_buying.text);

			// Next start: Google still owns the package, which is given back without coins or copies.
			EngineLoop.Reset();
			NewAppStart();
			AndroidInAppPurchaseManager.MarkBoughtForTest("soccerking_gold_package_a");
			BootSignedInToLobby();
			Assert.Equal(5500, Account.coin);
			Assert.Equal(1, OwnedCount(BreathStealer));
			Assert.Equal(1, OwnedCount(1266));
		}

		//------------------------------------------------------------------ premium player

		[Fact]
		public void PremiumPlayerIsAddedOnlyWhenBoughtAndThenTheSaveToGoogleIsAsked()
		{
			BootSignedInToLobby();
			Run("click Menu_Lobby OnClick_BtnShop", "run 1", "click Menu_Shop OnTap_ShopPlayer", "run 1");
			ClickShopEntry("Breath Stealer", "OnClick_BtnConfirm");

			Run("click Menu_BuyTeamMember OnClick_BtnConfirm", "run 2");
			Menu_BuyTeamMember buy = Menu<Menu_BuyTeamMember>(MenuType.Menu_BuyTeamMember);
			Assert.Equal(0, OwnedCount(BreathStealer));
			Assert.False(buy._transform_success_buying_panel.gameObject.activeSelf);

			AndroidInAppPurchaseManager.MarkBoughtForTest("soccerking_product_1");
			Run("click Menu_BuyTeamMember OnClick_BtnConfirm", "run 2");
			Assert.Equal(1, OwnedCount(BreathStealer));
			Assert.True(Account.have_paid_in_cash);
			Assert.True(buy._transform_success_buying_panel.gameObject.activeSelf);

			Run("click Menu_BuyTeamMember OnClick_BtnClose", "run 1");
			Assert.Equal(Text(2292), Menu<Menu_AskPanel>(MenuType.Menu_AskPanel)._label_sub_title.text);
		}

		//------------------------------------------------------------------ free lease

		[Fact]
		public void FreeLeaseEndsAfterFiveGamesAndOffersThePlayerForSale()
		{
			BootSignedInToLobby();
			Menu_Lobby lobby = Menu<Menu_Lobby>(MenuType.Menu_Lobby);
			Assert.True(lobby._transform_banner_free_lease.gameObject.activeSelf);

			TakeFreeLease();
			Assert.False(lobby._transform_banner_free_lease.gameObject.activeSelf);
			Assert.Equal(Grimboy, (int)UserDataManager.instance.current_team.player_1_id);

			GoToLockerRoom();
			Assert.Equal(string.Format(Text(2439), 5), Menu<Menu_GameReady>(MenuType.Menu_GameReady)._label_lease_board_first_player.text);

			// The first game counts one; four more played since, this is the fifth.
			PlayToResult();
			Assert.Equal(1, Account.using_free_player_count);
			Account.using_free_player_count = 4;
			LeaveMatch("click Menu_GameResult OnClick_BtnRetry", MenuType.Menu_GameReady);
			PlayToResult();

			Assert.True(Account.have_finished_rent_period);
			Assert.False(Account.on_using_free_player);
			Assert.Equal(0, OwnedCount(Grimboy));
			Assert.Equal(Kavini, (int)UserDataManager.instance.current_team.player_1_id);

			// Back in the lobby the purchase offer opens; unpaid, the player is not given back.
			LeaveMatch("click Menu_GameResult OnClick_BtnReturnToMain", MenuType.Menu_Lobby);
			StepUntil(() => ActiveMenu(MenuType.Menu_EndLeasePlayerFree) != null, 30 * 5);
			Assert.Equal(Text(2710), ActiveMenu(MenuType.Menu_EndLeasePlayerFree).GetComponent<Text_menu_end_lease_player_free>()._label_btn_cancel_in_default_panel.text);
			Run("click Menu_EndLeasePlayerFree OnClick_GoToBuyThisPlayer", "click Menu_EndLeasePlayerFree OnClick_ConfirmBuyThisPlayer", "run 2");
			Assert.Contains("buygoogleinapp", GameServer.Requests);
			Assert.Equal(0, OwnedCount(Grimboy));
			Assert.False(Account.bought_free_player);
			Assert.False(lobby._transform_banner_free_lease.gameObject.activeSelf);
		}

		//------------------------------------------------------------------ rewarded ad

		[Fact]
		public void FreeCoinBannerShowsAfterFiveMinutesAndAFinishedAdGrantsCoins()
		{
			BootSignedInToLobby();
			TakeFreeLease();	// the banner would overlap the lease banner otherwise
			Menu_Lobby lobby = Menu<Menu_Lobby>(MenuType.Menu_Lobby);
			Assert.True(AdsAgent.instance.IsAdsReady(AdsPlace.OnFreeCoin));

			// Shown on the next lobby entry only once five minutes have passed since the app started.
			Run("click Menu_Lobby OnClick_BtnShop", "run 1", "click Menu_Shop OnClick_BtnBack", "run 4");
			Assert.False(lobby._transform_banner.gameObject.activeSelf);
			typeof(GlobalUIAgent).GetField("_last_time_show_ads", BindingFlags.Instance | BindingFlags.NonPublic)
				.SetValue(GlobalUIAgent.instance, DateTime.Now.AddMinutes(-6));
			Run("click Menu_Lobby OnClick_BtnShop", "run 1", "click Menu_Shop OnClick_BtnBack", "run 4");
			Assert.True(lobby._transform_banner.gameObject.activeSelf);

			Run("click Menu_Lobby OnClick_ShowAdsBanner", "run 1");
			Assert.Equal(1000, Account.coin);
			Assert.Equal(1, Account.today_see_ads_count);
			Assert.Equal(string.Format(Text(2283), 500), Menu<Menu_RewardShowingAds>(MenuType.Menu_RewardShowingAds)._label_context.text);
			Assert.False(lobby._transform_banner.gameObject.activeSelf);
		}

		[Fact]
		public void SkippedOrFailedAdGrantsNothingAndAFailureSwitchesUnityAdsOff()
		{
			BootSignedInToLobby();
			Assert.True(AdsAgent.instance.IsAdsReady(AdsPlace.OnFreeCoin));

			// The ad is shown (its placement is used up) but skipped.
			UnityAdsHelper.ResultForTest = "skip";
			Run("click Menu_Lobby OnClick_ShowAdsBanner", "run 1");
			Assert.False(AdsAgent.instance.IsAdsReady(AdsPlace.OnFreeCoin));
			Assert.Equal(500, Account.coin);
			Assert.Null(ActiveMenu(MenuType.Menu_RewardShowingAds));

			UISupportAgent.PrepareAdsForLobby();
			StepUntil(() => AdsAgent.instance.IsAdsReady(AdsPlace.OnFreeCoin), 30 * 2);
			Assert.True(AdsAgent.instance.IsAdsReady(AdsPlace.OnFreeCoin));
			UnityAdsHelper.ResultForTest = "fail";
			Run("click Menu_Lobby OnClick_ShowAdsBanner", "run 1");
			Assert.Equal(500, Account.coin);
			Assert.Null(ActiveMenu(MenuType.Menu_RewardShowingAds));
			Assert.Equal("02_system/03_ads/prefab_ads_alternative", AdsAgent.instance.GetPrefab(AdsPlace.OnFreeCoin));
		}

		//------------------------------------------------------------------ interstitial

		[Fact]
		public void ResultInterstitialShowsOnEverySecondGameOfUnpaidUsersOnly()
		{
			BootSignedInToLobby();
			GoToLockerRoom();

			// The ad object AdsAgent holds for the placement is destroyed once the ad was shown.
			PlayToResult();
			ShowAdmobAd ad = NextStageAd();
			LeaveMatch("click Menu_GameResult OnClick_BtnRetry", MenuType.Menu_GameReady);
			Assert.False(ad == null);

			// The second counted game: shown.
			PlayToResult();
			ad = NextStageAd();
			LeaveMatch("click Menu_GameResult OnClick_BtnReturnToMain", MenuType.Menu_Lobby);
			Assert.True(ad == null);

			// A paying user on an even count: not shown (the lobby has registered the placement again).
			UserDataManager.instance.OnBuySomethingInCash();
			GoToLockerRoom();
			PlayToResult();
			ad = NextStageAd();
			LeaveMatch("click Menu_GameResult OnClick_BtnRetry", MenuType.Menu_GameReady);
			Assert.True(GlobalUIAgent.instance.IsConditionToShowResultAd());
			Assert.False(ad == null);
		}

		//------------------------------------------------------------------ sale popups

		[Fact]
		public void HalfSaleSwitchOpensTheFirstSalePopupLeadingToPlayerManagement()
		{
			GameServer.SetSwitch("player_half_sale", true);
			BootSignedInToLobby();

			Assert.NotNull(ActiveMenu(MenuType.Menu_FirstSalePopup));
			Assert.Null(ActiveMenu(MenuType.Menu_EventPromotionPopup));
			Assert.Equal(1, Account.show_first_sale_popup_count);
			Assert.Equal(InAppProduct.PRODUCT_HALF_1, UISupportAgent.GetInAppProductEnumForBuyingPlayer(BreathStealer));

			Run("click Menu_FirstSalePopup OnClick_MoveToBuyPlayer", "run 2");
			Assert.NotNull(ActiveMenu(MenuType.Menu_PlayerManagement));
			Assert.Null(ActiveMenu(MenuType.Menu_FirstSalePopup));
		}

		[Fact]
		public void FailedSwitchRequestAndDatesOutsideThePromotionOpenNothing()
		{
			GameServer.SetSwitch("player_half_sale", true);
			GameServer.FailEndpoint("checkinappswitch");
			BootSignedInToLobby();

			Assert.False(GlobalUIAgent.instance.on_half_sale_player);
			Assert.Null(ActiveMenu(MenuType.Menu_FirstSalePopup));
			Assert.Null(ActiveMenu(MenuType.Menu_EventPromotionPopup));
			Assert.Equal(InAppProduct.PRODUCT_1, UISupportAgent.GetInAppProductEnumForBuyingPlayer(BreathStealer));

			// The promotion runs 2015-10-14 to 2015-11-03, for Korean devices only.
			Assert.Single(UISupportAgent.GetPromotionOnGoing(new DateTime(2015, 10, 20), SystemLanguage.Korean));
			Assert.Empty(UISupportAgent.GetPromotionOnGoing(new DateTime(2015, 10, 20), SystemLanguage.English));
			Assert.Empty(UISupportAgent.GetPromotionOnGoing(new DateTime(2015, 11, 4), SystemLanguage.Korean));
		}
	}
}
