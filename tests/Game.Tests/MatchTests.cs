using System;
using System.Linq;

using UnityEngine;
using Xunit;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

namespace Game.Tests
{
	// The match: lobby -> league -> stage -> locker room -> start, then the InGameUI buttons, through the
	// host's commands and the league scene it registers.
	[Collection("EngineLoop")]
	public class MatchTests : TestGame
	{
		private static InGameMain Main
		{
			get { return InGameMain.Inst; }
		}

		private static GAME_STATE_TYPE State
		{
			get { return InGameMain.Inst.CurGameState.GameStateType; }
		}

		// Boots to the lobby; before_start may change the saved team or stages; then the league's highest
		// playable stage (stage, unlocked when it is not the first) is started with the chosen items, and
		// the match runs until its objects are loaded.
		private static void StartMatch(int stage, Action before_start, params KeyEnum_TableItem[] items)
		{
			LoadMatch(stage, before_start, items);
			WaitUntil(() => InGameMain.Inst.IsReady, 10);
		}

		// The same up to the league scene's first frame: the match root exists, its objects are not loaded yet.
		private static void LoadMatch(int stage, Action before_start, params KeyEnum_TableItem[] items)
		{
			BootToLobby(2);
			if (stage != 1192)
			{
				User.ChangeStageDataContext(new StageData() { stage_id = (KeyEnum_TableStage)stage });
				GlobalUIAgent.instance.SetPlayableMaxStageId(stage);
			}
			if (before_start != null)
				before_start();
			GoToLockerRoom();
			foreach (KeyEnum_TableItem item in items)
				Run("click Menu_GameReady OnSelectConsumableItem " + (int)item);
			Run("click Menu_GameReady OnClick_BtnGameStart");
			WaitUntil(() => InGameMain.Inst != null, 5);
		}

		private static void StartMatch(int stage, params KeyEnum_TableItem[] items)
		{
			StartMatch(stage, null, items);
		}

		// From the intro (and the turn start) to running.
		private static void RunToRunState()
		{
			WaitUntil(() => State == GAME_STATE_TYPE.RUN, 5);
		}

		// Waits for a full shoot gauge, then for the swinging indicator to stand where wanted, and shoots.
		private static void ShootWhen(Func<float, bool> indicator_x)
		{
			WaitUntil(() => InGameCalc.Cur_Shoot_Gauge >= 1f, 25);
			WaitUntil(() => indicator_x(Main.ShootIndicator.TransformRef.position.x), 3);
			Run("click InGameUI OnShoot");
			Assert.Equal(GAME_STATE_TYPE.SHOOT, State);
		}

		private static bool InBar(float x)
		{
			return Main.KeeperBlock.IsBarInclude(x);
		}

		// An item of that type placed 20 units ahead on the middle lane, as the spawn agent places a block's items.
		private static Item SpawnAhead(ITEM_TYPE type)
		{
			float z = Main.CurPC.TransformRef.position.z + 20f;
			ItemManager.Inst.SpawnItem(type, new DataSpawnItem { itemType = type, distance = z });
			return ItemManager.Inst.listAll.First(item => item.IsOperation && item.itemType == type && item.TransformRef.position.z == z);
		}

		// An opponent in play whose collider is on.
		private static Npc OpponentInPlay()
		{
			Func<Npc> find = () => NpcManager.Inst.listNpc.FirstOrDefault(npc => npc.IsOperation && npc.collides.All(c => c.enabled));
			WaitUntil(() => find() != null, 10);
			return find();
		}

		// The current player runs into it, as the host's touch command reports the contact.
		private static void Touch(Component target)
		{
			Run("touch " + target.name);
		}

		// The locker room's stage, team and items reach the match; the keeper, both players and the pools are
		// loaded, and the match starts with the intro, then runs.
		[Fact]
		public void MatchLoadsStageTeamAndItemsAndStartsWithIntro()
		{
			StartMatch(1194, KeyEnum_TableItem.HEALTH_DRINK, KeyEnum_TableItem.ONE_MORE_ATTACK);

			Assert.Equal(GAME_STATE_TYPE.INTRO, State);
			Assert.Equal(7f, InGameCalc.PlayerRunSpeed, 3);
			Assert.Equal(120f, InGameCalc.StageTime);
			Assert.Equal(1, InGameCalc.ClearGoalScore);
			Assert.NotNull(Main.Keeper);
			Assert.Equal(1258, Main.PC1.GetData().player_id);
			Assert.Equal(1259, Main.PC2.GetData().player_id);
			Assert.Same(Main.PC1, Main.CurPC);
			Assert.True(InGameCalc.Is_Player_Change);
			// the drink: 3 + 1 HP; the attack charge: 2 + 1 attacks
			Assert.Equal(4, Main.PC1.HP);
			Assert.Equal(3, Main.PC1.GetData().attack_count);

			RunToRunState();
			Assert.Equal("0 - 1", InGameUI.Inst.GoalScore.l_goal_score.text);
			// the first pattern block's opponents come on as the player nears them
			WaitUntil(() => NpcManager.Inst.listNpc.Any(npc => npc.IsOperation), 5);
		}

		// Lane changes are ignored until the player runs, then move two units a tap within x -4..4;
		// passing the keeper line without a shot starts the turn again.
		[Fact]
		public void LanesStayWithinFiveAndPassingKeeperLineRestartsTurn()
		{
			StartMatch(1194);
			Run("click InGameUI OnLeft", "run 1");
			Assert.Equal(0f, Main.CurPC.TransformRef.position.x);

			RunToRunState();
			Run("click InGameUI OnLeft", "click InGameUI OnLeft", "click InGameUI OnLeft", "run 1");
			Assert.Equal(-4f, Main.CurPC.TransformRef.position.x, 3);
			Run("click InGameUI OnRight", "run 1");
			Assert.Equal(-2f, Main.CurPC.TransformRef.position.x, 3);

			WaitUntil(() => Main.CurPC.TransformRef.position.z > 140f, 25);
			WaitUntil(() => Main.CurPC.TransformRef.position.z < 0f, 2);
			Assert.Equal(GAME_STATE_TYPE.RUN, State);
			Assert.Equal(-21f, Main.CurPC.TransformRef.position.z, 0);
			Assert.Equal(0, InGameCalc.ShootCount);
		}

		// A shot needs a full gauge in RUN; with the indicator in a keeper-block bar it scores and the turn
		// restarts; the stage's second goal ends the match in the result state, which opens the result screen.
		[Fact]
		public void ShotInBarScoresAndSecondGoalEndsMatch()
		{
			StartMatch(1194);
			Run("click InGameUI OnShoot");
			Assert.Equal(GAME_STATE_TYPE.INTRO, State);
			RunToRunState();
			Run("click InGameUI OnShoot");
			Assert.Equal(GAME_STATE_TYPE.RUN, State);

			ShootWhen(InBar);
			WaitUntil(() => State == GAME_STATE_TYPE.TURN_START || State == GAME_STATE_TYPE.RUN && InGameCalc.GoalCount == 1, 5);
			Assert.Equal(1, InGameCalc.GoalCount);
			Assert.Equal("1 - 1", InGameUI.Inst.GoalScore.l_goal_score.text);
			Assert.Equal(-21f, Main.CurPC.TransformRef.position.z, 0);

			ShootWhen(InBar);
			WaitUntil(() => State == GAME_STATE_TYPE.RESULT, 5);
			Run("run 1");
			Assert.Equal(2, InGameCalc.GoalCount);
			Assert.True(UserInfoObj.Inst.userInfo.is_clear_game);
			Assert.NotNull(ActiveMenu(MenuType.Menu_GameResult));
		}

		// A shot between the bars is caught; the turn starts again without a goal.
		[Fact]
		public void ShotOutsideBarsIsCaughtAndTurnRestarts()
		{
			StartMatch(1194);
			RunToRunState();

			ShootWhen(x => Mathf.Abs(x) < 1f);
			WaitUntil(() => State == GAME_STATE_TYPE.RUN, 5);
			Assert.Equal(0, InGameCalc.GoalCount);
			Assert.Equal(1, InGameCalc.ShootCount);
			Assert.Equal(-21f, Main.CurPC.TransformRef.position.z, 0);
		}

		// An attack takes a charge and tumbles the opponents within 20 units (counted, and +2 + 2 to the ultra
		// gauge each); it is refused outside RUN, during the 1.5 s cooldown and without charges.
		[Fact]
		public void AttackUsesChargeAndIsRefusedOutsideRunDuringCooldownAndWithoutCharges()
		{
			StartMatch(1194);
			Run("click InGameUI OnAttack");
			Assert.Equal(0f, Main.CurPC.GetData().CUR_USED_ATTACK_COUNT);

			RunToRunState();
			WaitUntil(() => NpcManager.Inst.listNpc.Any(npc => npc.IsOperation
				&& (npc.TransformRef.position - Main.CurPC.TransformRef.position).sqrMagnitude < 400f), 10);
			Run("click InGameUI OnAttack");
			Assert.Equal(1f, Main.CurPC.GetData().CUR_USED_ATTACK_COUNT);
			Assert.True(InGameCalc.AttackCount > 0);
			Assert.Equal(4f * InGameCalc.AttackCount, InGameCalc.Cur_Pilsal_Gauge, 3);
			Assert.Equal("1", InGameUI.Inst.AttackBtn.label_count.text);

			Run("click InGameUI OnAttack");
			Assert.Equal(1f, Main.CurPC.GetData().CUR_USED_ATTACK_COUNT);
			Run("run 1.5", "click InGameUI OnAttack", "run 1.5", "click InGameUI OnAttack");
			Assert.Equal(2f, Main.CurPC.GetData().CUR_USED_ATTACK_COUNT);
			Assert.Equal("0", InGameUI.Inst.AttackBtn.label_count.text);
		}

		// The half-gauge item starts the ultra gauge at 50; in RUN the special shot then always scores (+5000)
		// and the turn starts again with an empty gauge, which refuses the next one.
		[Fact]
		public void UltraShotAlwaysScoresAndNeedsGauge()
		{
			StartMatch(1194, KeyEnum_TableItem.HALF_GAUGE);
			Assert.Equal(50f, InGameCalc.Cur_Pilsal_Gauge);
			Run("click InGameUI OnPilsalShoot");
			Assert.Equal(GAME_STATE_TYPE.INTRO, State);
			RunToRunState();
			Run("click InGameUI OnPilsalShoot");
			Assert.Equal(GAME_STATE_TYPE.PILSAL_SHOOT, State);
			Assert.Equal(0f, InGameCalc.Cur_Pilsal_Gauge);
			WaitUntil(() => State == GAME_STATE_TYPE.RUN, 10);
			Assert.Equal(1, InGameCalc.GoalCount);
			Assert.Equal(1, InGameCalc.PilsalShootCount);
			Assert.Equal(5000f, InGameCalc.GetCurWinninPoint());

			Run("click InGameUI OnPilsalShoot");
			Assert.Equal(GAME_STATE_TYPE.RUN, State);
			Assert.Equal(1, InGameCalc.PilsalShootCount);
		}

		// Stars touched fill the rush gauge by 3.2 each; at 100 the rush runs 2 s at double speed, invincible, and
		// stars add nothing meanwhile.
		[Fact]
		public void FullRushGaugeStartsRushAndStarsDoNotFillItMeanwhile()
		{
			StartMatch(1194);
			RunToRunState();
			InGameCalc.Cur_Rush_Gauge = 96f;
			Touch(SpawnAhead(ITEM_TYPE.STAR1));
			Assert.Equal(GAME_STATE_TYPE.RUN, State);
			Touch(SpawnAhead(ITEM_TYPE.STAR1));
			Assert.Equal(GAME_STATE_TYPE.RUSH_ATTACK, State);
			Assert.Equal(2f, Time.timeScale);
			Assert.True(Main.CurPC.IsBuff(BUFF_STATE.INVINCIBILITY));
			Assert.Equal(0f, InGameCalc.Cur_Rush_Gauge);

			Touch(SpawnAhead(ITEM_TYPE.STAR3));
			Assert.Equal(0f, InGameCalc.Cur_Rush_Gauge);
			WaitUntil(() => State == GAME_STATE_TYPE.RUN, 3);
			Assert.Equal(1f, Time.timeScale);
		}

		// A coin and two stars touched in play leave the field, and the result screen counts them.
		[Fact]
		public void TouchedCoinAndStarsShowOnTheResultScreen()
		{
			StartMatch(1194);
			RunToRunState();
			Item coin = SpawnAhead(ITEM_TYPE.COIN);
			Touch(coin);
			Touch(SpawnAhead(ITEM_TYPE.STAR1));
			Touch(SpawnAhead(ITEM_TYPE.STAR2));
			Assert.False(coin.IsOperation);

			Run("click InGameRoot ChangeState RESULT");
			WaitUntil(() => ActiveMenu(MenuType.Menu_GameResult) != null, 5);
			Run("run 5");
			Menu_GameResult result = Menu<Menu_GameResult>(MenuType.Menu_GameResult);
			Assert.Equal("+300 (2)", result._label_get_star_in_lose.text);
			Assert.Equal("+5(1)", result._label_coin_from_play_in_lose.text);
		}

		// The start-rush item gives the first run of the turn 1.5x speed, a magnet and invincibility.
		[Fact]
		public void StartRushItemBoostsTheFirstRun()
		{
			StartMatch(1194, KeyEnum_TableItem.RUSH_STARTUP);
			RunToRunState();
			Assert.Equal(1.5f, Time.timeScale);
			Assert.True(Main.CurPC.IsBuff(BUFF_STATE.MAGNET | BUFF_STATE.INVINCIBILITY));
		}

		// Runs the current player into opponents until its HP is gone, a heart a hit, waiting out the invincibility
		// after each hit.
		private static void HitUntilDown()
		{
			SoccerPlayer player = Main.CurPC;
			while (player.HP > 0)
			{
				WaitUntil(() => !player.IsBuff(BUFF_STATE.INVINCIBILITY), 5);
				int hp = player.HP;
				Touch(OpponentInPlay());
				Assert.Equal(hp - 1, player.HP);
			}
			Assert.Equal(GAME_STATE_TYPE.DEAD, State);
		}

		// Touching an opponent while invincible costs nothing; an attacking player (the attack item's bonus time)
		// tackles it instead of being hit. A heart gives one back, a magnet turns on the pull, and a pass item hands
		// the ball to the second player.
		[Fact]
		public void ContactsWithOpponentsAndItemsFollowTheirRules()
		{
			StartMatch(1194);
			RunToRunState();
			SoccerPlayer player = Main.CurPC;
			Touch(OpponentInPlay());
			Assert.Equal(2, player.HP);
			Touch(OpponentInPlay());
			Assert.Equal(2, player.HP);
			Assert.Equal(1, InGameCalc.DamagedCount);

			Touch(SpawnAhead(ITEM_TYPE.HEART));
			Assert.Equal(3, player.HP);
			Touch(SpawnAhead(ITEM_TYPE.MAGNET));
			Assert.True(player.IsBuff(BUFF_STATE.MAGNET));

			WaitUntil(() => !player.IsBuff(BUFF_STATE.INVINCIBILITY), 5);
			Touch(SpawnAhead(ITEM_TYPE.ATTACK));
			Assert.True(player.IsAttack());
			Npc opponent = OpponentInPlay();
			Touch(opponent);
			Assert.Equal(3, player.HP);
			Assert.Equal(1, InGameCalc.AttackCount);
			Assert.False(opponent.collides[0].enabled);

			Touch(SpawnAhead(ITEM_TYPE.PASS));
			Assert.Equal(GAME_STATE_TYPE.PASS, State);
			WaitUntil(() => State == GAME_STATE_TYPE.RUN, 5);
			Assert.Same(Main.PC2, Main.CurPC);
			Assert.Equal(1, InGameCalc.PassCount);
		}

		// Running close past an opponent adds 3 and a tenth of the player's ultra-shoot stat to the ultra gauge 0.1 s
		// later; while invincible, right after a hit, a dodge adds nothing.
		[Fact]
		public void CloseDodgeFillsTheUltraGaugeUnlessInvincible()
		{
			StartMatch(1194);
			RunToRunState();
			float gauge = InGameCalc.Cur_Pilsal_Gauge;
			Run("dodge " + OpponentInPlay().name);
			Assert.Equal(gauge, InGameCalc.Cur_Pilsal_Gauge);
			Run("run 0.2");
			Assert.Equal(gauge + 3f + Main.CurPC.GetData().ultrashoot_gauge * 0.1f, InGameCalc.Cur_Pilsal_Gauge, 3);

			Touch(OpponentInPlay());
			gauge = InGameCalc.Cur_Pilsal_Gauge;
			Run("dodge " + OpponentInPlay().name);
			Run("run 0.2");
			Assert.Equal(gauge, InGameCalc.Cur_Pilsal_Gauge);
		}

		// At 0 HP the second player comes on once, invincible for 3 s; when it falls too the match is lost.
		[Fact]
		public void SecondPlayerTakesOverOnceThenMatchIsLost()
		{
			StartMatch(1194);
			RunToRunState();
			SoccerPlayer first = Main.PC1;
			HitUntilDown();
			WaitUntil(() => State == GAME_STATE_TYPE.RUN, 5);
			Assert.Same(Main.PC2, Main.CurPC);
			Assert.True(Main.CurPC.IsBuff(BUFF_STATE.INVINCIBILITY));
			Assert.False(first.IsOperation);
			Assert.False(InGameCalc.Is_Player_Change);

			HitUntilDown();
			WaitUntil(() => State == GAME_STATE_TYPE.RESULT, 5);
			Assert.False(UserInfoObj.Inst.userInfo.is_clear_game);
			Assert.Equal(6, InGameCalc.DamagedCount);
		}

		// The resurrect doctor revives the player once with half its HP; without a second player the next
		// fall ends the match.
		[Fact]
		public void DoctorRevivesOnceWithoutSecondPlayer()
		{
			StartMatch(1194, () => {
				User.RemoveSecondPlayerInTeam();
				User.UpdateTeamDoctorState((int)KeyTableEnum.DOCTOR_RESURRECT, true);
				User.SetTeamDoctorInTeam((int)KeyTableEnum.DOCTOR_RESURRECT);
			});
			Assert.Null(Main.PC2);
			RunToRunState();
			HitUntilDown();
			WaitUntil(() => State == GAME_STATE_TYPE.RUN, 5);
			Assert.Same(Main.PC1, Main.CurPC);
			Assert.Equal(1, Main.CurPC.HP);
			Assert.Equal(DOCTOR_TYPE.NONE, InGameCalc.Doctor_Type);

			HitUntilDown();
			WaitUntil(() => State == GAME_STATE_TYPE.RESULT, 5);
		}

		// The pattern blocks' coins and stars spawn as the player nears them, and item_spawn_min..max field
		// items are placed on the seed points.
		[Fact]
		public void PatternBlockItemsSpawnAlongTheField()
		{
			StartMatch(1194);
			RunToRunState();
			SpawnObjectAgent agent = Main.SpawnObjectAgent;
			int seeded = agent.list_item_seed_spawn_pass.Count + agent.list_item_seed_spawn_heart.Count
				+ agent.list_item_seed_spawn_attack.Count + agent.list_item_seed_spawn_magnet.Count;
			Assert.InRange(seeded, 2, 4);

			// Block 1_1's first coin (lane 2, distance 10) comes on alone once the player is 21 short of it; its star on
			// lane 0 at distance 20 follows, and the first opponent (lane 1, at 30) after it.
			WaitUntil(() => ItemManager.Inst.listCoin.Any(item => item.IsOperation), 5);
			Assert.Equal(new[] { new Vector3(0f, 0.5f, 10f) }, ItemManager.Inst.listCoin.Where(item => item.IsOperation).Select(item => item.TransformRef.position));
			Assert.DoesNotContain(NpcManager.Inst.listNpc, npc => npc.IsOperation);
			WaitUntil(() => ItemManager.Inst.listStar1.Any(item => item.IsOperation), 5);
			Assert.Equal(new Vector3(-4f, 0.5f, 20f), ItemManager.Inst.listStar1.First(item => item.IsOperation).TransformRef.position);
			WaitUntil(() => NpcManager.Inst.listNpc.Any(npc => npc.IsOperation), 5);
			Assert.Equal(new Vector3(-2f, 0f, 30f), NpcManager.Inst.listNpc.First(npc => npc.IsOperation).TransformRef.position);
			WaitUntil(() => agent.list_item_seed_spawn_pass.Concat(agent.list_item_seed_spawn_heart)
				.Concat(agent.list_item_seed_spawn_attack).Concat(agent.list_item_seed_spawn_magnet).All(data => data.isSpawned), 25);
			Assert.Contains(ItemManager.Inst.listAll, item => item.IsOperation && item.itemType >= ITEM_TYPE.ATTACK);
		}

		// A daily mission with a ticket: the set's component, then a difficulty tab unless Easy.
		private static void StartMission(int set, string difficulty)
		{
			BootToLobby(2);
			User.AddEnergyCustomMission(1);
			Run("click Menu_Lobby OnClick_BtnTournament", "run 1", "click mission_comp#" + set + " OnClickThisComponent");
			if (difficulty != null)
				Run("click Menu_DailyMission OnTap_BtnDifficulty" + difficulty);
			Run("click Menu_DailyMission OnClick_BtnStartGame", "run 1", "click Menu_GameReady OnClick_BtnGameStart");
			WaitUntil(() => InGameMain.Inst != null && InGameMain.Inst.IsReady, 10);
			Assert.True(Main.CustomMission.IsCustomMissionMode);
		}

		// Mission 5 (tackle 2 defenders): progress shows as "cur : target" and reaching the target ends the
		// match as a mission win, on the daily mission result.
		[Fact]
		public void CustomMissionCountsTacklesAndEndsMatchOnTarget()
		{
			StartMission(5, null);
			Assert.Equal(2f, Main.CustomMission.Succ_Count);
			Assert.Equal("0 : 2", InGameUI.Inst.ClearPoint.l_clear_point.text);

			RunToRunState();
			while (State == GAME_STATE_TYPE.RUN)
			{
				WaitUntil(() => NpcManager.Inst.listNpc.Any(npc => npc.IsOperation
					&& (npc.TransformRef.position - Main.CurPC.TransformRef.position).sqrMagnitude < 400f), 10);
				Run("run 1.5", "click InGameUI OnAttack");
			}
			Assert.Equal(GAME_STATE_TYPE.RESULT, State);
			Assert.True(Main.CustomMission.IsComplete);
			Run("run 1");
			Assert.NotNull(ActiveMenu(MenuType.Menu_GameResultDailyMission));
		}

		// In a survival mission (mission 4: 30 s) the target is the match time, and lasting it wins.
		[Fact]
		public void SurvivalMissionTimerIsTheTarget()
		{
			StartMission(4, null);
			Assert.Equal(30f, InGameCalc.StageTime);
			WaitUntil(() => State == GAME_STATE_TYPE.RESULT, 31);
			Assert.True(Main.CustomMission.IsComplete);
			Assert.True(InGameCalc.IsStageClear());
		}

		// Survival, hard (mission 4: 60 s, one hit allowed): the first hit loses the mission.
		[Fact]
		public void SurvivalMissionIsLostOnItsDamageLimit()
		{
			StartMission(4, "Hard");
			RunToRunState();
			Touch(OpponentInPlay());
			Assert.Equal(GAME_STATE_TYPE.RESULT, State);
			Assert.False(Main.CustomMission.IsComplete);
		}

		// The no_2nd_player rule (mission 2, hard) plays without the substitute.
		[Fact]
		public void NoSecondPlayerMissionDropsSubstitute()
		{
			StartMission(2, "Hard");
			Assert.True(Main.CustomMission.IsRestricted(CUSTOM_MISSION_RESTRICT_TYPE.NO_2ND_PLAYER));
			Assert.Equal(3f, Main.CustomMission.Succ_Count);
			Assert.Null(Main.PC2);
			Assert.False(InGameCalc.Is_Player_Change);
		}

		// Tutorial 1 pauses on a three-page command panel that taps move on (pause refused meanwhile), then
		// pauses again on the shoot panel when the gauge first fills, until Shoot is pressed.
		[Fact]
		public void CommandAndShootTutorialsWaitForTapsAndShot()
		{
			StartMatch(1192);
			Run("click InGameUI OnPause");
			Assert.Null(ActiveMenu(MenuType.Menu_PausePanel));
			WaitUntil(() => State == GAME_STATE_TYPE.TUTORIAL_COMMAND, 5);
			Run("click InGameUI OnPause", "run 1");
			Assert.Null(ActiveMenu(MenuType.Menu_PausePanel));
			Assert.Equal(0.001f, Time.timeScale);

			Run("tap", "tap");
			Assert.Equal(GAME_STATE_TYPE.TUTORIAL_COMMAND, State);
			Run("tap", "run 1");
			Assert.Equal(GAME_STATE_TYPE.RUN, State);
			Assert.Equal(1f, Time.timeScale);

			WaitUntil(() => State == GAME_STATE_TYPE.TUTORIAL_SHOOT, 25);
			Run("run 1");
			Assert.Equal(0.001f, Time.timeScale);
			Run("click InGameUI OnPause");
			Assert.Null(ActiveMenu(MenuType.Menu_PausePanel));
			Run("click InGameUI OnShoot");
			Assert.Equal(GAME_STATE_TYPE.SHOOT, State);
			Assert.Equal(1f, Time.timeScale);
		}

		// Tutorial 2 shows the two-page item panel before the first turn.
		[Fact]
		public void ItemTutorialShowsTwoPages()
		{
			StartMatch(1193);
			WaitUntil(() => State == GAME_STATE_TYPE.TUTORIAL_ITEM, 5);
			Run("tap");
			Assert.Equal(GAME_STATE_TYPE.TUTORIAL_ITEM, State);
			Run("tap", "run 1");
			Assert.Equal(GAME_STATE_TYPE.RUN, State);
		}

		// Pause is ignored before the match is ready; it stops time and opens the pause panel, continue
		// resumes, the back key opens it again, and quitting returns to the locker room without a result.
		[Fact]
		public void PauseStopsTimeContinueResumesAndQuitReturnsToLockerRoom()
		{
			StartMatch(1194, KeyEnum_TableItem.HEALTH_DRINK);
			RunToRunState();
			Run("click InGameUI OnPause", "run 2");
			Assert.NotNull(ActiveMenu(MenuType.Menu_PausePanel));
			Assert.Equal(0f, Time.timeScale);
			float timer = InGameUI.Inst.TimerUI.TimeAccum;
			float z = Main.CurPC.TransformRef.position.z;
			Run("run 2");
			Assert.Equal(timer, InGameUI.Inst.TimerUI.TimeAccum);
			Assert.Equal(z, Main.CurPC.TransformRef.position.z);

			Run("click Menu_PausePanel OnClick_BtnCanceal", "run 1");
			Assert.Null(ActiveMenu(MenuType.Menu_PausePanel));
			Assert.Equal(1f, Time.timeScale);
			Assert.True(InGameUI.Inst.TimerUI.TimeAccum > timer);

			Run("back", "run 1");
			Assert.NotNull(ActiveMenu(MenuType.Menu_PausePanel));
			Run("click Menu_PausePanel OnClick_BtnConfirm");
			WaitUntil(() => InGameMain.Inst == null, 10);
			Assert.Null(InGameUI.Inst);
			Assert.Equal(GameFlowState.LobbyState, CurrentState());
			Assert.NotNull(ActiveMenu(MenuType.Menu_GameReady));
			Assert.Null(ActiveMenu(MenuType.Menu_GameResult));
			Assert.False(User.consumable_item_dic[KeyEnum_TableItem.HEALTH_DRINK]);
		}

		// Before the match is ready (its objects still loading) the buttons do nothing.
		[Fact]
		public void InputBeforeReadyIsIgnored()
		{
			LoadMatch(1194, null);
			Assert.False(Main.IsReady);
			Run("click InGameUI OnPause", "click InGameUI OnLeft", "click InGameUI OnAttack");
			WaitUntil(() => Main.IsReady, 5);
			Run("run 1");
			Assert.Null(ActiveMenu(MenuType.Menu_PausePanel));
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(0f, Main.CurPC.TransformRef.position.x);
			Assert.Equal(0f, Main.CurPC.GetData().CUR_USED_ATTACK_COUNT);
		}
	}
}
