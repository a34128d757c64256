/*
 * Represents the player character. It holds bone transforms, renderers and colliders, and forwards
 * animation requests to the lobby or in-game flow picked by SetActionFlow. Buffs are kept as bit
 * flags in buff_state, and timed buff objects in list_buff are ticked each frame. While operating
 * and the game is not over, DoUpdate advances the flow, eases the sideways lane position and ticks
 * buffs. Sideways easing only writes curPos.x, and RunForward or a position setter pushes curPos
 * to the transform.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using Syrorex.Common;

public class SoccerPlayer : BaseBehaviour, IBoneTm, IObjectData<PlayerInfo>
{
	public PC_TYPE pcType;
	public PCActionLobby pcActionLobby;
	public PCActionIngame pcActionIngame;
	public PlayerInfo playerInfo;

	public Transform tm_ball;
	public Transform tm_foot_step;
	public Transform tm_pelvis;
	public Transform tm_head;
	public Transform tm_hand_left;
	public Transform tm_hand_right;
	public Transform tm_foot_left;
	public Transform tm_foot_right;

	public int debug_buff_state;


	public List<CameraMoveScriptableObj> list_camera_scpt = new List<CameraMoveScriptableObj>();
	public Renderer[] renderers;
	public Renderer render_ball;
	public Collider[] colliders;
	public FrameSpeedScriptableObject frame_scpt;


	/// <summary>
	/// Excluded from Unity serialization.
	/// </summary>
	[NonSerialized] public Vector3 pass_catch_l_lcl_pos = Vector3.zero;
	[NonSerialized] public Vector3 pass_catch_r_lcl_pos = Vector3.zero;


	/// <summary>
	/// This is null until SetActionFlow. The query methods IsAttack, IsTumble, IsShoot and
	/// GetCurrentAniClipName require it set.
	/// </summary>
	private BaseActionFlow curActionFlow = null;
	/// <summary>
	/// curSide is the eased x, startSide and targetSide are the endpoints of the current lane move,
	/// and sideAccum is the 0 to 1 progress.
	/// </summary>
	private float curSide = 0f;	
	private float startSide = 0f;
	private float targetSide = 0f;
	private float sideAccum = 0f;
	private Vector3 curPos = Vector3.zero;
	private BUFF_STATE buff_state = BUFF_STATE.NONE;
	private List<BuffBase> list_buff = new List<BuffBase>();


	public Shadow shadow;


	public int HP
	{
		get
		{
			return playerInfo.CUR_HP;
		}
	}

	protected override void DoStart()
	{
		// Replaces any inspector-assigned array with the active child colliders.
		colliders = GetComponentsInChildren<Collider>();
	}


	/// <summary>
	/// Any other enum value keeps the previous flow. If no flow was set yet, Init throws. Each call
	/// appends another Buff_Invincibility and Buff_Magnet.
	/// </summary>
	public void SetActionFlow(ACTION_FLOW actionFlow)
	{
		if(actionFlow == ACTION_FLOW.LOBBY)
		{
			curActionFlow = pcActionLobby;
		}
		else if(actionFlow == ACTION_FLOW.INGAME)
		{
			curActionFlow = pcActionIngame;
		}
		curActionFlow.Init(gameObject);

		list_buff.Add(new Buff_Invincibility());
		list_buff.Add(new Buff_Magnet());

		for(int i=0; i<list_buff.Count; i++)
			list_buff[i].Init(this);
	}

	public void ChangeAniState(string aniType, bool force = false, bool callPlay = false)
	{
		if(curActionFlow == null) return;

		curActionFlow.ChangeAniState(aniType, force, callPlay);
	}

	/// <summary>
	/// Starts the timer on every buff object of that type, then ORs the flag in. debug_buff_state
	/// mirrors the flags as an int.
	/// </summary>
	public void AddBuff(BUFF_STATE buff, float time_affected)
	{
		for(int i=0; i<list_buff.Count; i++)
		{
			if(list_buff[i].BUFF_STATE == buff)
				list_buff[i].Start(time_affected);
		}

		buff_state |= buff;
		debug_buff_state = (int)buff_state;
	}

	public void RemoveBuff(BUFF_STATE buff)
	{
		// Clears the flag; removing a buff that is not active leaves it off.
		buff_state &= ~buff;
		debug_buff_state = (int)buff_state;
	}

	/// <summary>
	/// Clears the flags only. Timers in list_buff are not stopped.
	/// </summary>
	public void ResetBuff()
	{
		buff_state = BUFF_STATE.NONE;
	}

	/// <summary>
	/// True only when every bit of buff is set, so a combined mask requires all of them.
	/// </summary>
	public bool IsBuff(BUFF_STATE buff)
	{
		if((buff_state & buff) == buff)
			return true;
		return false;
	}

	public void SetData(PlayerInfo data)
	{
		playerInfo = data;
	}

	public PlayerInfo GetData()
	{
		return playerInfo;
	}

	protected bool IsInGame()
	{
		if(InGameMain.Inst != null)
			return true;
		return false;
	}

	/// <summary>
	/// Toggles visibility, collision and this component's updates together. A shadow is attached
	/// lazily when switched on and released and cleared when switched off, so each re-enable
	/// attaches a new one.
	/// </summary>
	protected override void DoSetOperation(bool isOperation)
	{
		render_ball.enabled = isOperation;

		for(int i=0; i<renderers.Length; i++)
		{
			renderers[i].enabled = isOperation;
		}

		for(int i=0; i<colliders.Length; i++)
		{
			colliders[i].enabled = isOperation;
		}

		this.enabled = isOperation;

		if(isOperation)
		{
			if(shadow == null && ShadowManager.Inst != null)
				shadow = ShadowManager.Inst.AttachShadow(tm_foot_step);
		}
		else
		{
			if(ShadowManager.Inst != null)
				ShadowManager.Inst.DettachShadow(shadow);

			shadow = null;
		}
	}

	public void SetVisible_Ball(bool isVisible)
	{
		render_ball.enabled = isVisible;
	}

	protected override void DoUpdate()
	{
		if(!isOperation) return;
		if(curActionFlow == null) return;
		if(InGameHelper.IsGameOver) return;

		curActionFlow.Update();

		ProcessDirection();
		ProcessBuff();
	}

	void ProcessBuff()
	{
		for(int i=0; i<list_buff.Count; i++)
			list_buff[i].Process();
	}

	/// <summary>
	/// Only the current in-game player eases. The ease is evaluated before progress advances, so it
	/// lags one frame. Upgrades add extra progress per frame. For example, an f_side_speed of 4 at
	/// a 0.02 s frame adds 0.08 as the base. The clamp settles curSide on targetSide.
	/// </summary>
	void ProcessDirection()
	{
		if(IsInGame() == false) return;

		if(InGameMain.Inst.CurPC != this) return;

		curSide = LeanTween.easeInOutSine(startSide, targetSide, sideAccum);
		sideAccum += Time.deltaTime * GetData().f_side_speed;

		// 좌우 이동속도 강화(포켓프로볼)
		if(InGameCalc.Trainer_Type == TRAINER_TYPE.SIDE_MOVE_UP)
			sideAccum += Time.deltaTime * GetData().f_side_speed * Constant_Design.TRAINER_SIDE_MOVE_UP;

		// 좌우 이동속도 강화(화악션)
		if(InGameCalc.Is_CosmIm_SideMoveUp)
			sideAccum += Time.deltaTime * GetData().f_side_speed * Constant_Design.COSMIN_SIDE_MOVE_UP;

		sideAccum = Mathf.Min(sideAccum, 1f);

		curPos.x = curSide;
	}

	public Vector3 GetCurrentPos()
	{
		return transformRef.position;
	}

	public void RunForward()
	{
		// Applies the whole curPos, including the eased x.
		curPos.z += InGameCalc.PlayerRunSpeed * Time.deltaTime;
		transformRef.XYZ(curPos);
	}

	public void StartPos()
	{
		curPos = Constant_Normal.PLAYER_START_POS;
		transformRef.XYZ(curPos);
	}

	public void NextStartPos()
	{
		curPos  = Constant_Normal.PLAYER_START_POS + new Vector3(2f, 0f, -0.5f);
		transformRef.XYZ(curPos);
	}

	/// <summary>
	/// Zeroes all easing state. For the current in-game player, the next ProcessDirection therefore
	/// sets curPos.x to 0.
	/// </summary>
	public void SetForcePos(Vector3 pos)
	{
		this.curSide = 0f;
		this.startSide = 0f;
		this.targetSide = 0f;
		this.sideAccum = 0f;

		curPos = pos;
		transformRef.XYZ(pos);
	}

	public void MoveLeft()
	{
		// The target moves one lane and is clamped at -4. Easing restarts from the current
		// curSide, so a press during a move continues from where the player is.
		targetSide -= Constant_Normal.LINE_SPACE;
		targetSide = Mathf.Max(targetSide, -4f);	// position.x = -4f or 4f 갈때까지 계속
		startSide = curSide;
		sideAccum = 0f;

		Broadcaster<string>.SendEvent("control", "c_left");
	}

	public void MoveRight()
	{
		targetSide += Constant_Normal.LINE_SPACE;	
		targetSide = Mathf.Min(targetSide, 4f);	// position.x = -4f or 4f 갈때까지 계속
		startSide = curSide;
		sideAccum = 0f;

		Broadcaster<string>.SendEvent("control", "c_right");
	}

	public void Attack()
	{
		if(curActionFlow == null)
			return;

		ChangeAniState("attack");
		playerInfo.CUR_USED_ATTACK_COUNT++;

		Broadcaster<string>.SendEvent("control", "c_attack");
	}

	/// <summary>
	/// HP drops on every non-invincible hit. Above 0, the player tumbles and gains invincibility.
	/// At 0 or below, the player plays "tumble1" with no buff.
	/// </summary>
	public void Tumble()
	{
		if(IsBuff(BUFF_STATE.INVINCIBILITY)) return;

		playerInfo.CUR_HP--;

		if(playerInfo.CUR_HP > 0)
		{
			ChangeAniState("tumble");

			// 기존 2초
			// 정밀진단 - 뮤지오크의 사명감:TIME_ADD 장비(+2초, 기존 2초 -> 4초)
			if(InGameCalc.Trainer_Type == TRAINER_TYPE.TUMBLE_MUSEOK_TIME_ADDED)
				AddBuff(BUFF_STATE.INVINCIBILITY, Constant_Design.INVICIBILITY_TIME_BY_TUMBLE + Constant_Design.TRAINER_TUMBLE_MUSEOK_TIME_ADDED);
			else
				AddBuff(BUFF_STATE.INVINCIBILITY, Constant_Design.INVICIBILITY_TIME_BY_TUMBLE);
		}
		else
		{
			ChangeAniState("tumble1");
		}

		Broadcaster<string>.SendEvent("control", "c_tumble");
	}

	public void Shoot()
	{
		ChangeAniState("shoot");

		Broadcaster<string>.SendEvent("control", "c_shoot");
	}

	public void PilsalShoot()
	{
		Broadcaster<string>.SendEvent("control", "c_pilsal");
	}

	public bool IsAttack()
	{
		// Substring match, so any ani_type containing "attack" counts.
		if(curActionFlow.CurAniState.ani_type.Contains("attack_item") ||
			curActionFlow.CurAniState.ani_type.Contains("attack"))
		{
			return true;
		}

		return false;
	}

	public bool IsTumble()
	{
		if(curActionFlow.CurAniState.ani_type.Contains("tumble") ||
			curActionFlow.CurAniState.ani_type.Contains("tumble1"))
		{
			return true;
		}

		return false;
	}

	public bool IsShoot()
	{
		if(curActionFlow.CurAniState.ani_type.Contains("shoot"))
			return true;

		return false;
	}

	public string GetCurrentAniClipName()
	{
		return curActionFlow.GetCurrentAniClipName();
	}


	// 플레이어 골 넣는 본별 타입
	public Transform GetBoneTm(BONE_TYPE bone_type)
	{
		// Any BONE_TYPE not listed returns null.
		if(bone_type == BONE_TYPE.BALL)
			return tm_ball;

		else if(bone_type == BONE_TYPE.FOOT_LEFT)
			return tm_foot_left;

		else if(bone_type == BONE_TYPE.FOOT_RIGHT)
			return tm_foot_right;

		else if(bone_type == BONE_TYPE.FOOT_STEP)
			return tm_foot_step;

		else if(bone_type == BONE_TYPE.HAND_LEFT)
			return tm_hand_left;

		else if(bone_type == BONE_TYPE.HAND_RIGHT)
			return tm_hand_right;

		else if(bone_type == BONE_TYPE.HEAD)
			return tm_head;

		else if(bone_type == BONE_TYPE.PELVIS)
			return tm_pelvis;

		return null;
	}

	public void AddAvailableAttackCount()
	{
		// Refunds one used attack. With none used, attack_count grows instead. For example, a used
		// count of 2 becomes 1, while 0 adds one attack and the clamp keeps the used count at 0.
		if(GetData().CUR_USED_ATTACK_COUNT == 0f)
		{
			playerInfo.attack_count++;
		}

		GetData().CUR_USED_ATTACK_COUNT--;
		GetData().CUR_USED_ATTACK_COUNT = Mathf.Max(0, GetData().CUR_USED_ATTACK_COUNT);

		InGameUI.Inst.Refresh();
	}
}
