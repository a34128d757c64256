/*
 * A knock-down NPC whose per-frame behaviour is run by one of six action components, picked in
 * DoSetNpcAction and updated only while operating. Turning operation off at once hides the
 * animation, renderers and colliders, returns the shadow and broadcasts "Inoperative". Turning it
 * on scales the NPC from its spawn data and schedules Delayed_Operation, which does the actual
 * showing. The NPC also listens for the player's "control" broadcast and tumbles when "c_attack"
 * arrives within range.
 */
using UnityEngine;
using Syrorex.Common;

public class Npc : NpcBase, IBoneTm
{
	public NPC_TYPE npcType = NPC_TYPE.NORMAL;		// 타입.
	public NPC_RES_TYPE npcResType = NPC_RES_TYPE.MAN;		// 에셋 타입.	
	public NPC_SIZE npcSize = NPC_SIZE.SMALL;		// 크기.
	public NPC_ACTION_TYPE npcActionType = NPC_ACTION_TYPE.NONE;				// 액션 타입.	

	public NpcActionStopped action_stopped = null;						// Stopped 액션.
	public NpcActionNormal action_normal = null;						// Normal 액션.
	public NpcActionOneStepAside action_aside = null;				// OneStepAside 액션.
	public NpcActionRush action_rush = null;							// Rush 액션.
	public NpcActionBunsin action_bunsin = null;					// Ninja 액션.
	public NpcActionBunsinOneStepAside action_busin_aside = null;	// NinjaBunsin 액션

	public Renderer render_uniform = null;							// 의상 렌더러

	// bone refs.
	public Transform tm_ball = null;
	public Transform tm_foot_step = null;
	public Transform tm_head = null;
	public Transform tm_hand_left = null;
	public Transform tm_hand_right = null;
	public Transform tm_foot_left = null;
	public Transform tm_foot_right = null;

	public Collider[] collides = null;								// 콜라이더.
	public CollideBase[] collideBases = null;						// Collide Base.

	public Shadow shadow = null;									// 그림자.

	protected override void DoAwake()
	{
		action_stopped.Init (this);
		action_normal.Init (this);
		action_aside.Init (this);
		action_rush.Init (this);
		action_bunsin.Init (this);
		action_busin_aside.Init (this);

		Broadcaster<string>.EnableListener ("control", On_PC_Control);
	}

	void OnDestroy()
	{
		// Broadcaster.
		Broadcaster<string>.DisableListener ("control", On_PC_Control);
	}

	// Broadcaster : PC의 Control
	void On_PC_Control(string parameter)
	{
		// tumble.
		if (parameter.Equals ("c_attack") == true) {
			if( IsOperation == true )
			{
				// ATTACK_RANGE is compared against the squared distance, not the distance.
				if( (TransformRef.position - InGameMain.Inst.CurPC.TransformRef.position).sqrMagnitude < Constant_Design.ATTACK_RANGE )
				{
					// Colliders are switched off first, so the tumbling NPC no longer collides.
					SetColliderEnable(false);
					Tumble ();
				}
			}
		}
	}

	protected override void DoStart ()
	{
	}

	protected override void DoReset ()
	{
	}

	protected override void DoUpdate()
	{
		if (curAction == null)
			return;

		if (IsOperation == false)
			return;
		
		curAction.Update ();
	}

	protected override void DoSetNpcAction(NPC_ACTION_TYPE npcActionType)
	{
		this.npcActionType = npcActionType;

		if (npcActionType == NPC_ACTION_TYPE.STOPPED) {
			curAction = action_stopped;
		} else if (npcActionType == NPC_ACTION_TYPE.NORMAL) {
			curAction = action_normal;
		} else if (npcActionType == NPC_ACTION_TYPE.ONE_STEP_ASIDE) {
			curAction = action_aside;
		} else if (npcActionType == NPC_ACTION_TYPE.RUSH) {
			curAction = action_rush;
		} else if (npcActionType == NPC_ACTION_TYPE.BUNSIN) {
			curAction = action_bunsin;
		} else if (npcActionType == NPC_ACTION_TYPE.BUNSIN_ONE_STEP_ASIDE) {
			curAction = action_busin_aside;
		} else {
			// With an unmatched type, curAction keeps its previous value, and ActionStart below is
			// called on that action.
			Debug.LogError("Invalid");
		}
	
		curAction.ActionStart ();
	}

	protected override void DoSetOperation (bool isOperation)
	{
		if (isOperation == false) {
			// component, renderer, collider.
			animationRef.enabled = false;

			for(int i = 0; i < listRenderer.Count; ++i)
			{
				listRenderer[i].enabled = false;
			}

			for(int i = 0; i < collides.Length; ++i)
			{
				collides[i].enabled = false;
			}

			// shadow.
			ShadowManager.Inst.DettachShadow(shadow);
			shadow = null;

			// action.
			curAction.ActionExit();

			// The left foot transform is passed as the event argument.
			Broadcaster<Transform>.SendEvent("Inoperative", this.tm_foot_left);			
		} else {
			// Only DataSpawnNpc spawn data is handled. Normal, OneStepAside and Ninja wait for
			// their spawnDelayTime, while Stopped, Rush and NinjaBunsin are scheduled with a delay
			// of 0.
			DataSpawnNpc data = SpawnData as DataSpawnNpc;

			if( data == null )
				return;

			// Normal, OneStepAside.
			if( data.npcType == NPC_TYPE.NORMAL )
			{
				DataSpawnNpc_Normal data_normal = data as DataSpawnNpc_Normal;

				// size.
				this.SetScaleBySize(data_normal);

				// delayed call.
				DelayFunCallScale.Inst.CallBack(Delayed_Operation, data_normal.spawnDelayTime);
			}
			else if( data.npcType == NPC_TYPE.ONE_STEP_ASIDE )
			{
				DataSpawnNpc_OneStepAside data_oneStepAside = data as DataSpawnNpc_OneStepAside;

				// size.
				this.SetScaleBySize(data_oneStepAside);


				// delayed call.
				DelayFunCallScale.Inst.CallBack(Delayed_Operation, data_oneStepAside.spawnDelayTime);
			}
			// Stopped
			else if( data.npcType == NPC_TYPE.STOPPED )
			{
				DataSpawnNpc_Stopped data_stopped = data as DataSpawnNpc_Stopped;

				// size.
				this.SetScaleBySize(data_stopped);

				// delayed call.
				DelayFunCallScale.Inst.CallBack(Delayed_Operation, 0f);
			}
			// Rush.
			else if( data.npcType == NPC_TYPE.RUSH )
			{
				DataSpawnNpc_Rush data_rush = data as DataSpawnNpc_Rush;

				// size.
				this.SetScaleBySize(data_rush);

				// delayed call.
				DelayFunCallScale.Inst.CallBack(Delayed_Operation, 0f);
			}
			// Ninja.
			else if( data.npcType == NPC_TYPE.NINJA )
			{
				DataSpawnNpc_Bunsin data_bunsin = data as DataSpawnNpc_Bunsin;

				// size.
				this.SetScaleBySize(data_bunsin);

				// delayed call.
				DelayFunCallScale.Inst.CallBack(Delayed_Operation, data_bunsin.spawnDelayTime);
			}
			// NihjaBunsin.
			else if( data.npcType == NPC_TYPE.NINJA_BUNSIN )
			{
				// NINJA_BUNSIN spawn data is read as DataSpawnNpc_Bunsin_OneStepAside.
				DataSpawnNpc_Bunsin_OneStepAside data_bunsin = data as DataSpawnNpc_Bunsin_OneStepAside;

				// size.
				this.SetScaleBySize(data_bunsin);

				// delayed call.
				DelayFunCallScale.Inst.CallBack(Delayed_Operation, 0f);
			}
		}
	}

	void SetScaleBySize(DataSpawnNpc data)
	{
		// Size defaults to SMALL, and RUSH is always HUGE whatever its data says.
		npcSize = NPC_SIZE.SMALL;

		if( data.npcType == NPC_TYPE.STOPPED )
		{
			npcSize = ((DataSpawnNpc_Stopped)data).sizeType;
		}
		else if( data.npcType == NPC_TYPE.NORMAL )
		{
			npcSize = ((DataSpawnNpc_Normal)data).sizeType;
		}
		else if( data.npcType == NPC_TYPE.ONE_STEP_ASIDE )
		{
			npcSize = ((DataSpawnNpc_OneStepAside)data).sizeType;
		}
		else if( data.npcType == NPC_TYPE.RUSH )
		{
			npcSize = NPC_SIZE.HUGE;
		}
		else if( data.npcType == NPC_TYPE.NINJA )
		{
			npcSize = ((DataSpawnNpc_Bunsin)data).sizeType;
		}
		else if( data.npcType == NPC_TYPE.NINJA_BUNSIN )
		{
			npcSize = ((DataSpawnNpc_Bunsin_OneStepAside)data).sizeType;
		}
		else
		{
			Debug.LogError ("Invalid");
		}

		// scale.
		if (npcSize == NPC_SIZE.SMALL)
		{
			TransformRef.localScale = Vector3.one;
		}
		else if( npcSize == NPC_SIZE.FAT )
		{
			TransformRef.localScale = Constant_Design.FAT_NPC_SCALE;
		}
		else if( npcSize == NPC_SIZE.TALL)
		{
			TransformRef.localScale = Constant_Design.TALL_NPC_SCALE;
		}
		else if( npcSize == NPC_SIZE.HUGE )
		{
			TransformRef.localScale = Constant_Design.HUGE_NPC_SCALE;
		}
		else
		{
			Debug.LogError("Invalid");
		}
	}

	void Delayed_Operation(DelayParam obj)
	{
		if( InGameMain.Inst == null )
			return;

		// If operation was switched off during the delay, the NPC stays hidden.
		if( IsOperation == false )
			return;

		// component, renderer, collider.
		animationRef.enabled = true;

		for(int i = 0; i < listRenderer.Count; ++i)
		{
			// Renderers come back only when the inspector render setting allows NPCs, but
			// colliders are enabled regardless.
			if( InGameMain.Inst.DevInspector.renderSetting.isRenderNpc == true )
			{
				listRenderer[i].enabled = true;
			}
		}

		SetColliderEnable (true);

		// shadow.
		if (shadow == null) {
			// The check avoids attaching a second shadow; deactivation sets shadow back to null.
			shadow = ShadowManager.Inst.AttachShadow (TransformRef);
		}
	}

	public void SetColliderEnable(bool isEnable)
	{
		// collides and collideBases are parallel arrays walked by the same index, and each
		// collider's object is expected to carry a Renderer.
		for(int i = 0; i < collides.Length; ++i)
		{
			collides[i].enabled = isEnable;
			collides[i].GetComponent<Renderer>().enabled = isEnable;

			collideBases[i].SetOperation(isEnable);
		}
	}

	public void Tumble()
	{
		// GA
		ZaltaRix.GoogleAnalytics.InGameAction_Attack(1);

		curAction.ChangeAniState("tumble", false);

		InGameMain.Inst.CustomMission.CheckSucc (CUSTOM_MISSION_SUCC_TYPE.ATTACK_NPC, 1f, true);

		// Attacks during the rush-attack state or a rush start add to the Pilsal gauge through the
		// rush variant.
		if( InGameMain.Inst.CurGameState.GameStateType == GAME_STATE_TYPE.RUSH_ATTACK || InGameCalc.Is_CosmIm_StartRush == true )
		{
			InGameCalc.AddPilsalGaugeByRushAttack();
		}
		else
		{
			InGameCalc.AddPilsalGaugeByAttack();
		}

		InGameCalc.AttackCount++;
	}

	// Bone.
	public Transform GetBoneTm(BONE_TYPE bone_type)
	{
		if (bone_type == BONE_TYPE.BALL) {
			return tm_ball;
		}
		else if (bone_type == BONE_TYPE.FOOT_LEFT) {
			return tm_foot_left;
		}
		else if (bone_type == BONE_TYPE.FOOT_RIGHT) {
			return tm_foot_right;
		}
		else if (bone_type == BONE_TYPE.FOOT_STEP) {
			return tm_foot_step;
		}
		else if (bone_type == BONE_TYPE.HAND_LEFT) {
			return tm_hand_left;
		}
		else if (bone_type == BONE_TYPE.HAND_RIGHT) {
			return tm_hand_right;
		}
		else if (bone_type == BONE_TYPE.HEAD) {
			return tm_head;
		}

		// Bone types without a field here return null.
		return null;
	}
}
