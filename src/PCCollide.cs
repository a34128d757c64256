using UnityEngine;
using Syrorex.Common;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

/// <summary>
/// This is the collision part for a player, and it links back to its SoccerPlayer. The physics
/// engine reports its contacts with opponents and pickups here.
/// </summary>
public class PCCollide : CollideBase {
	public SoccerPlayer pc;

	protected override void DoAwake()
	{
	}

	protected override void DoStart()
	{
	}

	/// <summary>
	/// Only the player in control takes contacts, and none once the match is over.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(InGameMain.Inst == null || InGameMain.Inst.CurPC != pc || InGameHelper.IsGameOver)
			return;

		NpcCollide npcCollide = other.GetComponent<NpcCollide>();
		if(npcCollide != null)
		{
			HitByNpc(npcCollide.npc);
			return;
		}

		ItemCollide itemCollide = other.GetComponent<ItemCollide>();
		if(itemCollide != null)
		{
			GetItem(itemCollide);
		}
	}

	/// <summary>
	/// An attacking player, also in the bonus-time attack of the attack item, tackles the opponent
	/// as an attack in range does. Otherwise the opponent hits the player unless it is invincible;
	/// a hit breaks the no-damage streak and counts toward a damage fail.
	/// </summary>
	void HitByNpc(Npc npc)
	{
		if(pc.IsAttack())
		{
			npc.SetColliderEnable(false);
			npc.Tumble();
			return;
		}

		if(pc.IsBuff(BUFF_STATE.INVINCIBILITY))
			return;

		ZaltaRix.GoogleAnalytics.InGameAction_Hit(npc.npcType.ToString());
		InGameMain.Inst.gsRun.noDamageBonus.Reset();

		// Tumble goes first: at 0 HP it moves the game to DEAD, and a mission fail then ends the
		// match from there.
		pc.Tumble();
		InGameMain.Inst.CustomMission.CheckFail(CUSTOM_MISSION_FAIL_TYPE.GET_DAMAGE, 1);
	}

	/// <summary>
	/// Counts and applies the pickup, then hides the item. A pass item is left alone unless the
	/// player is running and has a second player to pass to.
	/// </summary>
	void GetItem(ItemCollide itemCollide)
	{
		ITEM_TYPE itemType = itemCollide.itemType;

		switch(itemType)
		{
		case ITEM_TYPE.COIN:
			InGameCalc.CoinCount++;
			ZaltaRix.GoogleAnalytics.InGameAction_GetGoldCoin(1);
			InGameMain.Inst.CustomMission.CheckSucc(CUSTOM_MISSION_SUCC_TYPE.GET_COIN, 1, true);
			break;
		case ITEM_TYPE.STAR1:
			InGameCalc.Star_1_Count++;
			GetStar(itemType, StarType.StarPoint_1);
			break;
		case ITEM_TYPE.STAR2:
			InGameCalc.Star_2_Count++;
			GetStar(itemType, StarType.StarPoint_2);
			break;
		case ITEM_TYPE.STAR3:
			InGameCalc.Star_3_Count++;
			GetStar(itemType, StarType.StarPoint_3);
			break;
		case ITEM_TYPE.HEART:
			// The heart doctor makes each heart restore one HP more.
			int heal = Constant_Design.ITEM_HEART_HEAL;
			if(InGameCalc.Doctor_Type == DOCTOR_TYPE.HEART_HP_ADDED)
				heal++;
			for(int i = 0; i < heal; i++)
				pc.GetData().AddHP();
			ZaltaRix.GoogleAnalytics.InGameAction_GetItem("heart");
			break;
		case ITEM_TYPE.MAGNET:
			float magnetTime = Constant_Design.ITEM_MAGNET_TIME;
			if(InGameCalc.Trainer_Type == TRAINER_TYPE.MUJEOK_MAGNET_TIME_ADDED)
				magnetTime += Constant_Design.TRAINER_MUJEOK_MAGNET_TIME_ADDED;
			pc.AddBuff(BUFF_STATE.MAGNET, magnetTime);
			ZaltaRix.GoogleAnalytics.InGameAction_GetItem("magnet");
			break;
		case ITEM_TYPE.ATTACK:
			// Starts the bonus-time attack chain of attack_item_1 to 3.
			pc.ChangeAniState(pc.pcActionIngame.attack_item_1.ani_type);
			ZaltaRix.GoogleAnalytics.InGameAction_GetItem("attack");
			break;
		case ITEM_TYPE.PASS:
			if(!InGameHelper.IsPlayerRunningState() || !InGameCalc.Is_Player_Change)
				return;
			InGameCalc.PassCount++;
			ZaltaRix.GoogleAnalytics.InGameAction_GetItem("pass");
			InGameMain.Inst.ChangeState(GAME_STATE_TYPE.PASS);
			break;
		default:
			return;
		}

		itemCollide.parentBaseBehavior.SetOperation(false);
		InGameUI.Inst.Refresh();
	}

	/// <summary>
	/// A star is reported, fills the shoot and rush gauges, then adds its points, which may end a
	/// mission.
	/// </summary>
	void GetStar(ITEM_TYPE itemType, StarType starType)
	{
		ZaltaRix.GoogleAnalytics.InGameAction_GetStarPoint(starType);
		pc.GetData().AddShootingGauge(itemType);
		InGameCalc.AddRushGaugeByStar(itemType);
		InGameCalc.AddWinningPointByStar(itemType);
	}
}
