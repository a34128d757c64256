using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;

using Host;
using UnityEngine;
using Xunit;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

namespace Game.Tests
{
	// Line-up, buying players, trainers, doctors and the doctor guide, driven through the
	// host's typed commands on the first commit's menus.
	[Collection("EngineLoop")]
	public class TeamTests : TestGame
	{
		// Opens a menu through its button and runs frames until it is active.
		private static GameObject Open(string click, MenuType menu_type)
		{
			Run(click);
			StepUntil(() => ActiveMenu(menu_type) != null, 60);
			GameObject menu = ActiveMenu(menu_type);
			Assert.NotNull(menu);
			Run("run 0.5");
			return menu;
		}

		// No rewarded ad is loaded for the doctor-lease placement (as when the ad network has no fill).
		private static void NoLeaseAdLoaded()
		{
			FieldInfo field = typeof(AdsAgent).GetField("_ads_dic", BindingFlags.Instance | BindingFlags.NonPublic);
			((IDictionary)field.GetValue(AdsAgent.instance)).Remove(AdsPlace.OnLeaseTeamDoctor);
		}

		// Choosing a player as first swaps the pair, saves the team and the lobby shows it.
		[Fact]
		public void LineUpChoiceSetsTeamAndLobbyShowsIt()
		{
			BootToLobby(1);
			Assert.Equal((KeyEnum_TablePlayer)1258, User.current_team.player_1_id);
			Assert.Equal((KeyEnum_TablePlayer)1259, User.current_team.player_2_id);

			Open("click Menu_Lobby OnClick_BtnPlayerManagement", MenuType.Menu_PlayerManagement);
			Run("click Menu_PlayerManagement OnSelect_ThisCharacter 1259");
			Run("click Menu_PlayerManagement OnClick_BtnLocateFirstPlayer");

			Assert.Equal((KeyEnum_TablePlayer)1259, User.current_team.player_1_id);
			Assert.Equal((KeyEnum_TablePlayer)1258, User.current_team.player_2_id);
			Assert.Equal((KeyTableEnum)1259, UserInfoObj.Inst.userInfo.team_player_1_id);

			// "Remove from second" on the second player empties the slot.
			Run("click Menu_PlayerManagement OnSelect_ThisCharacter 1258");
			Run("click Menu_PlayerManagement OnClick_BtnLocateSecondPlayer");
			Assert.Equal((KeyEnum_TablePlayer)0, User.current_team.player_2_id);

			GameObject lobby = Open("click Menu_PlayerManagement OnClick_BtnBack", MenuType.Menu_Lobby);
			Menu_Lobby menu = lobby.GetComponent<Menu_Lobby>();
			Assert.Equal("Scimitar", menu._label_first_player_name.text);
			Assert.Equal(string.Empty, menu._label_second_player_name.text);
		}

		// A daily mission without substitutes refuses a second player with 2286; making
		// the first player second with no second player does nothing, before any mission rule.
		[Fact]
		public void LineUpRulesOfDailyMissionWithoutSubstitute()
		{
			BootToLobby(1);
			Open("click Menu_Lobby OnClick_BtnTournament", MenuType.Menu_DailyMission);
			Run("click Menu_DailyMission OnSelctedThisMission 1210");
			Run("click Menu_DailyMission OnTap_BtnDifficultyHard");
			Assert.Equal(1212, GlobalUIAgent.instance.selected_stage_id);
			Open("click Menu_DailyMission OnClick_BtnStartGame", MenuType.Menu_GameReady);
			// The start removed the substitute (custom mission 1605: no_2nd_player).
			Assert.Equal((KeyEnum_TablePlayer)0, User.current_team.player_2_id);

			Open("click Menu_GameReady OnClick_BtnGoToPlayerManagement", MenuType.Menu_PlayerManagement);

			Run("click Menu_PlayerManagement OnClick_BtnLocateSecondPlayer");
			Assert.Null(MsgboxText());
			Assert.Equal((KeyEnum_TablePlayer)1258, User.current_team.player_1_id);

			Run("click Menu_PlayerManagement OnSelect_ThisCharacter 1259");
			Run("click Menu_PlayerManagement OnClick_BtnLocateSecondPlayer");
			Assert.Equal(Text(2286), MsgboxText());
			Assert.Equal((KeyEnum_TablePlayer)0, User.current_team.player_2_id);
		}

		// An unlocked coin player joins the owned players and the coins drop by the price.
		[Fact]
		public void BuyingUnlockedPlayerWithCoins()
		{
			BootToLobby(1);
			User.achieve_component_record.total_goal_count = 15;	// unlocks 1260 (1000 coins)
			User.AddCoin(700);
			Open("click Menu_Lobby OnClick_BtnTeamDoctorManagement", MenuType.Menu_TeamDoctorManagement);
			Run("back");
			Open("click Menu_Lobby OnClick_BtnPlayerManagement", MenuType.Menu_PlayerManagement);
			Run("click Menu_PlayerManagement OnSelect_ThisCharacter 1260");
			Open("click Menu_PlayerManagement OnClickBtnBuyThisPlayer", MenuType.Menu_BuyTeamMember);

			Run("click Menu_BuyTeamMember OnClick_BtnConfirm");

			Assert.True(UISupportAgent.IsThisPlayerPossessed(1260));
			Assert.Equal(200, User.account_data.coin);
			Assert.Equal(1, User.player_list.Count(p => (int)p.char_table_id == 1260));

			// "Put in team" closes the panel; it is no doctor, so the doctors screen opened before ignores it.
			Run("click Menu_BuyTeamMember OnClick_BtnEnterTeam", "run 0.5");
			Assert.Null(ActiveMenu(MenuType.Menu_BuyTeamMember));
		}

		// A shop opened earlier stays pooled with its purchase listener; the price is taken once.
		[Fact]
		public void BuyingPlayerAfterTheShopWasOpenedChargesOnce()
		{
			BootToLobby(1);
			User.achieve_component_record.total_goal_count = 15;	// unlocks 1260 (1000 coins)
			User.AddCoin(2500);
			Open("click Menu_Lobby OnClick_BtnShop", MenuType.Menu_Shop);
			Run("back");
			Open("click Menu_Lobby OnClick_BtnPlayerManagement", MenuType.Menu_PlayerManagement);
			Run("click Menu_PlayerManagement OnSelect_ThisCharacter 1260");
			Open("click Menu_PlayerManagement OnClickBtnBuyThisPlayer", MenuType.Menu_BuyTeamMember);

			Run("click Menu_BuyTeamMember OnClick_BtnConfirm");

			Assert.Equal(2000, User.account_data.coin);
		}

		// A locked player shows 2222; too few coins shows 2223; nothing changes.
		[Fact]
		public void BuyingPlayerRefusedWhenLockedOrShortOfCoins()
		{
			BootToLobby(1);
			User.achieve_component_record.total_goal_count = 15;
			Open("click Menu_Lobby OnClick_BtnPlayerManagement", MenuType.Menu_PlayerManagement);

			Run("click Menu_PlayerManagement OnSelect_ThisCharacter 1261");	// needs league 1290
			Run("click Menu_PlayerManagement OnClickBtnBuyThisPlayer");
			Assert.Equal(Text(2222), MsgboxText());
			Run("click Menu_MsgBox OnClick_BtnConfirm");
			Run("run 0.5");

			Run("click Menu_PlayerManagement OnSelect_ThisCharacter 1260");	// 1000 coins, 500 owned
			Run("click Menu_PlayerManagement OnClickBtnBuyThisPlayer");
			Assert.Equal(Text(2223), MsgboxText());

			Run("run 0.5");
			Assert.Null(ActiveMenu(MenuType.Menu_BuyTeamMember));
			Assert.Equal(500, User.account_data.coin);
			Assert.False(UISupportAgent.IsThisPlayerPossessed(1260));
			Assert.False(UISupportAgent.IsThisPlayerPossessed(1261));
		}

		// Hiring by the lease ad reaches the trainer list (the joined DoProcessGettingTeamMember),
		// "select" sets the team's trainer and "level up" raises the level.
		[Fact]
		public void TrainerHireSelectAndLevelUp()
		{
			BootToLobby(1);
			Open("click Menu_Lobby OnClick_BtnTrainerManagement", MenuType.Menu_TrainerManagement);
			Open("click trainer_comp OnClick_BtnBuyThisTrainer", MenuType.Menu_BuyTeamMember);
			Run("click Menu_BuyTeamMember OnClick_BtnConfirm");

			TrainerData trainer = UISupportAgent.GetTrainerData(1425);
			Assert.True(UISupportAgent.IsThisTrainerOnEmploying(trainer));
			Assert.True(File.Exists(Path.Combine(_data_path, "trainer_list.xml")));
			Assert.Equal(500, User.account_data.coin);

			Run("click Menu_BuyTeamMember OnClick_BtnClose");
			Run("click trainer_comp OnClick_EmployThisTrainer");
			Assert.Equal((KeyEnum_TableTrainer)1425, User.current_team.trainer_id);

			Open("click trainer_comp OnClick_BtnLevelUp", MenuType.Menu_TrainerLevelUp);
			Run("click Menu_TrainerLevelUp OnClick_BtnConfirmLevelUp");
			Assert.Equal(1, trainer.level);
			User.LoadTrainerList();
			Assert.Equal(1, UISupportAgent.GetTrainerData(1425).level);
		}

		// Level up does not open for a trainer missing from the list or at level 5, and
		// the level never passes 6.
		[Fact]
		public void TrainerLevelUpRefusedWhenNotOwnedOrAtTop()
		{
			BootToLobby(1);
			Open("click Menu_Lobby OnClick_BtnTrainerManagement", MenuType.Menu_TrainerManagement);
			TrainerData trainer = UISupportAgent.GetTrainerData(1425);

			trainer.level = 5;
			Run("click trainer_comp OnClick_BtnLevelUp");
			Run("run 0.5");
			Assert.Null(ActiveMenu(MenuType.Menu_TrainerLevelUp));

			User.trainer_list.Remove(trainer);
			Run("click trainer_comp OnClick_BtnLevelUp");
			Run("run 0.5");
			Assert.Null(ActiveMenu(MenuType.Menu_TrainerLevelUp));

			User.trainer_list.Add(trainer);
			trainer.level = 6;
			UISupportAgent.LevelUpTrainerData(UISupportAgent.GetTableTrainer(1425), trainer);
			Assert.Equal(6, trainer.level);
		}

		// A finished lease ad employs the doctor for 3 hours, "enter team" sets the team's
		// doctor, and once the 3 hours have passed the doctor leaves the team.
		[Fact]
		public void DoctorLeasedByAdEntersTeamAndLeavesOnExpiry()
		{
			BootToLobby(1);
			Open("click Menu_Lobby OnClick_BtnTeamDoctorManagement", MenuType.Menu_TeamDoctorManagement);
			Open("click doctor_comp OnClick_BtnBuyThisDoctor", MenuType.Menu_BuyTeamMember);
			Run("click Menu_BuyTeamMember OnClick_BtnConfirm");

			TeamDoctorData doctor = UISupportAgent.GetTeamDoctorData(1430);
			Assert.True(doctor.on_employ);
			Assert.InRange((DateTime.Now - doctor.employ_start_time).TotalSeconds, 0, 60);
			Assert.Equal(500, User.account_data.coin);

			Run("click Menu_BuyTeamMember OnClick_BtnEnterTeam");
			Assert.Equal((KeyEnum_TableDoctor)1430, User.current_team.doctor_id);

			GameObject lobby = Open("click Menu_TeamDoctorManagement OnClick_BtnBack", MenuType.Menu_Lobby);
			Assert.Equal("Dr. Shield", lobby.GetComponent<Menu_Lobby>()._label_doctor_name.text);

			// Three hours later: the lobby's timer for the doctor runs out when the lobby shows again.
			doctor.employ_start_time = DateTime.Now.AddSeconds(-10801);
			Open("click Menu_Lobby OnClick_BtnPlayerManagement", MenuType.Menu_PlayerManagement);
			Open("click Menu_PlayerManagement OnClick_BtnBack", MenuType.Menu_Lobby);
			Assert.Equal((KeyEnum_TableDoctor)0, User.current_team.doctor_id);
			Assert.False(UISupportAgent.IsThisDoctorOnEmploying(doctor));
		}

		// The doctor lease for coins: with no ad loaded the lease costs 500 coins; with fewer it shows 2223.
		[Fact]
		public void DoctorLeaseForCoinsWhenNoAdIsLoaded()
		{
			BootToLobby(1);
			Open("click Menu_Lobby OnClick_BtnTeamDoctorManagement", MenuType.Menu_TeamDoctorManagement);
			NoLeaseAdLoaded();
			User.RemoveCoin(1);
			Open("click doctor_comp OnClick_BtnBuyThisDoctor", MenuType.Menu_BuyTeamMember);
			Run("click Menu_BuyTeamMember OnClick_BtnConfirm");

			Assert.Equal(Text(2223), MsgboxText());
			Assert.Equal(499, User.account_data.coin);
			Assert.False(UISupportAgent.GetTeamDoctorData(1430).on_employ);

			Run("click Menu_MsgBox OnClick_BtnConfirm");
			Run("run 0.5");
			User.AddCoin(1);
			Run("click Menu_BuyTeamMember OnClick_BtnConfirm");

			Assert.Equal(0, User.account_data.coin);
			Assert.True(UISupportAgent.IsThisDoctorOnEmploying(UISupportAgent.GetTeamDoctorData(1430)));
		}

		// On a first game the lobby opens the tap-through guide; a tap before the slide-in has
		// finished is ignored; leaving it ends the first-game state and saves it.
		[Fact]
		public void FirstGameGuideIgnoresEarlyTapsAndEndsTutorial()
		{
			HostProgram.Register();
			HostProgram.Boot();
			StepUntil(() => ActiveMenu(MenuType.Menu_TeamDoctor_Guide) != null, 30 * 20);
			GameObject guide = ActiveMenu(MenuType.Menu_TeamDoctor_Guide);
			Assert.NotNull(guide);
			UILabel message = guide.GetComponent<Menu_TeamDoctorGuide>().tutorial.l_msg;

			Run("tap");
			Assert.Equal(string.Empty, message.text);

			StepUntil(() => message.text.Length > 0, 30 * 5);
			Assert.Equal("Hello! I am your team doctor.", message.text);

			for (int i = 0; i < 4; i++)
				Run("tap");
			Run("run 2");

			Assert.Null(ActiveMenu(MenuType.Menu_TeamDoctor_Guide));
			Assert.False(UISupportAgent.IsFirstGame());
			Assert.False(User.user_game_setting._is_first_game);
		}
	}
}
