/*
 * Drives the goalkeeper's reaction to a shot. Catch picks a catch or punch clip from the shot's
 * horizontal target and the goal flag, looks up that clip's timing record by name, and delays the
 * clip so its event lands when the ball arrives. Scaled delayed callbacks then start the clip and
 * slide the keeper along a Bezier path in DoUpdate. For a catch they show the held ball, and they
 * end with a success or fail pose. PilsalShootCatch runs its own callback chain with the ball_push
 * clip.
 */
using System.Collections.Generic;
using UnityEngine;

using Syrorex.Common;
using Holoville.HOTween;

public class Keeper : BaseBehaviour
{
	/// <summary>
	/// Zones by |target_x|: below 1 is center, from 1 up to 3 is near, 3 or more is far. For
	/// example, 2.5 gives near-left and -3 gives far-right.
	/// </summary>
	private const float RANGE_CENTER = 1f;
	private const float RANGE_NEAR = 3;



	public Transform tm_ball;
	public Transform tm_footStep;
	public Renderer render_ball;

	/// <summary>
	/// Each array is a pool, and one entry is drawn at random per shot. Any zone that a shot can
	/// reach needs a non-empty array, or the index throws.
	/// </summary>
	public AniStateCatch[] catch_centers;
	public AniStateCatch[] catch_near_lefts;
	public AniStateCatch[] catch_far_lefts;
	public AniStateCatch[] catch_near_rights;
	public AniStateCatch[] catch_far_rights;

	public AniStateCatch[] punch_centers;
	public AniStateCatch[] punch_near_lefts;
	public AniStateCatch[] punch_far_lefts;
	public AniStateCatch[] punch_near_rights;
	public AniStateCatch[] punch_far_rights;

	public AniStateOnce stand;
	public AniStateOnce success;
	public AniStateOnce fail;
	public AniStateOnce ball_push;

	/// <summary>
	/// Timing records are matched to clips by ani_name. pos is the hand offset used for the slide,
	/// event_time is the lead from clip start to the catch, and total_time delays the reaction
	/// pose.
	/// </summary>
	public List<KeeperAniEventData> list_keeper_ani_event_data = new List<KeeperAniEventData>();



	private Vector3 init_pos = Vector3.zero;
	private List<AniStateBase> list_ani = new List<AniStateBase>();
	private AniStateBase cur_ani_state = null;
	/// <summary>
	/// Record for the current shot's clip, which GetCatchHandPos returns. It is null until the
	/// first Catch or Delayed_1_Start_Catch.
	/// </summary>
	private KeeperAniEventData keeperCatchData = null;

	private float catch_x = 0;
	private float catch_y = 0;
	/// <summary>
	/// Slide distance that puts the clip's hand offset on the target. For example, target 2.5 with
	/// pos.x 1.2 gives a slide of 1.3.
	/// </summary>
	private float catch_x_to_target = 0;
	private float delay_time_to_catch = 0f;

	private AniStateCatch ani_state_catch = null;
	private AniStateCatch ani_state_punch = null;

	/// <summary>
	/// Set by the reaction callback so that the next camera pre-render moves the keeper once to the
	/// recorded footstep position.
	/// </summary>
	private bool isGoal;
	private bool isEverSuccessUpdate;
	private bool isCatchStart;
	private float timeAccum;

	/// <summary>
	/// Bezier endpoints for the slide. The control point is their midpoint.
	/// </summary>
	private Vector3 start_pos = Vector3.zero;
	private Vector3 catch_pos = Vector3.zero;
	private Vector3 control_pos = Vector3.zero;
	private Vector3 catch_footstep_pos = Vector3.zero;




	/// <summary>
	/// Pools every state so that DoStart can Init each one. AddRange throws if an inspector array
	/// is null. The listener registered here is removed in DoOnDestroy.
	/// </summary>
	protected override void DoAwake()
	{
		list_ani.AddRange(catch_centers);
		list_ani.AddRange(catch_near_lefts);
		list_ani.AddRange(catch_far_lefts);
		list_ani.AddRange(catch_near_rights);
		list_ani.AddRange(catch_far_rights);

		list_ani.AddRange(punch_centers);
		list_ani.AddRange(punch_near_lefts);
		list_ani.AddRange(punch_far_lefts);
		list_ani.AddRange(punch_near_rights);
		list_ani.AddRange(punch_far_rights);

		list_ani.Add(stand);
		list_ani.Add(success);
		list_ani.Add(fail);
		list_ani.Add(ball_push);

		Broadcaster.EnableListener("CameraPreRender", OnCameraPreRender);
	}

	protected override void DoOnDestroy()
	{
		Broadcaster.DisableListener("CameraPreRender", OnCameraPreRender);
	}

	protected override void DoStart()
	{
		for(int i=0; i<list_ani.Count; i++)
			list_ani[i].Init(gameObject);

		init_pos = transformRef.position;

		success.NotCrossfadeButPlay = true;
	}

	/// <summary>
	/// Exits the previous state before entering the new one. On the first call nothing is exited.
	/// </summary>
	void ChangeAniState(AniStateBase ani_state)
	{
		if(cur_ani_state != null)
		{
			cur_ani_state.Exit();
		}

		cur_ani_state = ani_state;
		cur_ani_state.Enter();
	}
	

	protected override void DoUpdate()
	{
		if(cur_ani_state != null)
		{
			cur_ani_state.Update();
		}

		// 골키퍼 Catch
		if(isCatchStart)
		{
			// Progress grows by deltaTime/event_time, so it reaches 1 after event_time seconds,
			// the clip's catch moment. For example, event_time 0.5 at 60 fps takes about 30
			// frames. The clamp makes the last frame land exactly on catch_pos.
			timeAccum += Time.deltaTime / keeperCatchData.event_time;
			timeAccum = Mathf.Min(timeAccum, 1f);
			transformRef.XYZ(GuUtil.GetBezier(start_pos, control_pos, catch_pos, timeAccum));

			if(timeAccum >= 1f)
			{
				// Runs once at arrival and switches the flying ball's operation off.
				CatchTimeing();
				isCatchStart = false;
			}
		}
	}

	void OnCameraPreRender()
	{
		if(isEverSuccessUpdate)
		{
			isEverSuccessUpdate = false;
			transformRef.XYZ(catch_footstep_pos);
		}
	}

	/// <summary>
	/// Restores the stand pose and the spawn position, and clears every flag of the catch chain.
	/// </summary>
	protected override void DoReset()
	{
		ChangeAniState(stand);
		transformRef.XYZ(init_pos);
		isGoal = false;
		isEverSuccessUpdate = false;
		isCatchStart = false;
		timeAccum = 0f;

		render_ball.enabled = false;
	}

	/// <summary>
	/// isGoal selects a punch, true, or a catch, false. The game state type is recorded now so that
	/// the delayed start can abort if the state changes meanwhile.
	/// </summary>
	public void Catch(float target_x, float ball_fly_time, bool isGoal)
	{
		Reset();
		this.isGoal = isGoal;
		Calc(target_x, ball_fly_time);

		int ingame_type = 0;
		if(InGameMain.Inst != null)
		{
			ingame_type = (int)InGameMain.Inst.CurGameState.GameStateType;
		}
		DelayFunCallScale.Inst.CallBack(Delayed_1_Start_Catch, delay_time_to_catch, new DelayParam(){int1 = ingame_type}, false);
	}

	void CatchTimeing()
	{
		if(InGameMain.Inst == null) return;
		InGameMain.Inst.FlyigBall.SetOperation(false);
	}

	/// <summary>
	/// Every clip name chosen must have a matching timing record, or the reads below throw.
	/// start_pos.x is zeroed so the slide is measured from x = 0. For example, a fly time of 1.2
	/// and an event_time of 0.5 start the clip after 0.7 s.
	/// </summary>
	void Calc(float target_x, float ball_fly_time)
	{
		if(!isGoal)
		{
			ani_state_catch = GetCatchAni(target_x);
			keeperCatchData = GetKeeperAniEventData(ani_state_catch.ani_clip_name);
		}
		else
		{
			ani_state_punch = GetPunchAni(target_x);
			keeperCatchData = GetKeeperAniEventData(ani_state_punch.ani_clip_name);
		}

		catch_x = target_x;
		catch_y = keeperCatchData.pos.y;
		catch_x_to_target = catch_x - keeperCatchData.pos.x;
		delay_time_to_catch = ball_fly_time - keeperCatchData.event_time;

		start_pos = transformRef.position;
		start_pos.x = 0f;
		catch_pos = start_pos + new Vector3(catch_x_to_target, 0f, 0f);
		control_pos = Vector3.Lerp(start_pos, catch_pos, 0.5f);
	}

	/// <summary>
	/// The HP top-up for a conceded goal at 1 HP happens before the state check. After it, the clip
	/// starts, the reaction is scheduled, and the Bezier slide is enabled.
	/// </summary>
	void Delayed_1_Start_Catch(DelayParam obj)
	{
		GAME_STATE_TYPE ori_gameStateType = (GAME_STATE_TYPE)obj.int1;

		if(InGameCalc.Doctor_Type == DOCTOR_TYPE.GOAL_HP_ADDED && 
			InGameMain.Inst != null &&
			InGameMain.Inst.CurPC.GetData().CUR_HP == 1 && 
			isGoal)
		{
			InGameMain.Inst.CurPC.GetData().AddHP();
			InGameUI.Inst.Refresh();
		}

		// 여러 이유로 해당 지연 Delegate를 넘어
		// InGame->Lobby로 넘어간 상황
		if(InGameMain.Inst != null)
		{
			if(ori_gameStateType != InGameMain.Inst.CurGameState.GameStateType)
				return;
		}

		if(!isGoal)
		{
			// 캐치 모션 타이밍
			keeperCatchData = GetKeeperAniEventData(ani_state_catch.ani_clip_name);
			ChangeAniState(ani_state_catch);
			DelayFunCallScale.Inst.CallBack(Delayed_Ball_Visible, keeperCatchData.event_time, new DelayParam(), false);
		}
		else
		{
			keeperCatchData = GetKeeperAniEventData(ani_state_punch.ani_clip_name);
			ChangeAniState(ani_state_punch);
		}

		// The reaction fires 0.1 s after the clip's total_time, measured from clip start.
		DelayFunCallScale.Inst.CallBack(Delayed_2_Start_Reaction, keeperCatchData.total_time + 0.1f, new DelayParam(), false);
		isCatchStart = true;
	}

	/// <summary>
	/// Fires event_time after the clip starts, the same moment the slide finishes. It swaps the
	/// flying ball for the keeper's held ball.
	/// </summary>
	void Delayed_Ball_Visible(DelayParam obj)
	{
		// 게임 끝나고 연기중인 골키퍼 CATCH 타임이 뒤에야 동작하는건 판정에 영향없으니 상관없다.
		if(InGameHelper.IsGameOver) return;

		render_ball.enabled = true;

		if(InGameMain.Inst != null)
			InGameMain.Inst.FlyigBall.SetOperation(false);
	}

	void Delayed_2_Start_Reaction(DelayParam obj)
	{
		if(InGameHelper.IsGameOver) return;
		// Records the footstep position before the reaction pose starts. OnCameraPreRender later
		// moves the keeper there.
		catch_footstep_pos = tm_footStep.position;
		isEverSuccessUpdate = true;

		if(!isGoal)
		{
			ChangeAniState(success);
		}
		else
		{
			ChangeAniState(fail);
		}
	}

	/// <summary>
	/// For example, 0.4 gives a center clip, 2 gives near-left, and -5 gives far-right. Only a NaN
	/// target reaches the error branch, and it returns null.
	/// </summary>
	AniStateCatch GetCatchAni(float target_x)
	{
		AniStateCatch ani_state = null;

		if(Mathf.Abs(target_x) < RANGE_CENTER)
		{
			ani_state = catch_centers[Random.Range(0, catch_centers.Length)];
		}
		else
		{
			// 플레이어 기준 골키퍼 왼쪽편(+)
			if(target_x > 0)
			{
				if(target_x < RANGE_NEAR)
				{
					ani_state = catch_near_lefts[Random.Range(0, catch_near_lefts.Length)];
				}
				else
				{
					ani_state = catch_far_lefts[Random.Range(0, catch_far_lefts.Length)];
				}
			}
			// 플레이어 기준 골키퍼 오른쪽편(-)
			else if(target_x < 0)
			{
				if(target_x > (-RANGE_NEAR))
				{
					ani_state = catch_near_rights[Random.Range(0, catch_near_rights.Length)];
				}
				else
				{
					ani_state = catch_far_rights[Random.Range(0, catch_far_rights.Length)];
				}
			}
			else
			{
				Debug.LogError("Invalid");
			}
		}

		return ani_state;
	}

	/// <summary>
	/// Uses the same zoning as GetCatchAni, applied to the punch pools.
	/// </summary>
	AniStateCatch GetPunchAni(float target_x)
	{
		AniStateCatch ani_state = null;

		if(Mathf.Abs(target_x) < RANGE_CENTER)
		{
			ani_state = punch_centers[Random.Range(0, punch_centers.Length)];
		}
		else
		{
			// 플레이어 기준 골키퍼 왼쪽편(+)
			if(target_x > 0)
			{
				if(target_x < RANGE_NEAR)
				{
					ani_state = punch_near_lefts[Random.Range(0, punch_near_lefts.Length)];
				}
				else
				{
					ani_state = punch_far_lefts[Random.Range(0, punch_far_lefts.Length)];
				}
			}
			// 플레이어 기준 골키퍼 오른쪽편(-)
			else if(target_x < 0)
			{
				if(target_x > (-RANGE_NEAR))
				{
					ani_state = punch_near_rights[Random.Range(0, punch_near_rights.Length)];
				}
				else
				{
					ani_state = punch_far_rights[Random.Range(0, punch_far_rights.Length)];
				}
			}
			else
			{
				Debug.LogError("Invalid");
			}
		}

		return ani_state;
	}

	/// <summary>
	/// Linear search where the first exact, case-sensitive match wins. Returns null when no record
	/// has that name.
	/// </summary>
	KeeperAniEventData GetKeeperAniEventData(string ani_name)
	{
		for(int i=0; i<list_keeper_ani_event_data.Count; i++)
		{
			if(list_keeper_ani_event_data[i].ani_name.Equals(ani_name))
			{
				return list_keeper_ani_event_data[i];
			}
		}

		return null;
	}

	public Vector3 GetCatchHandPos()
	{
		return keeperCatchData.pos;
	}


	/// <summary>
	/// Starts ball_push early enough that its event meets the ball. For example, a timeToReach of
	/// 1.5 and an event_time of 0.6 start it after 0.9 s.
	/// </summary>
	public void PilsalShootCatch(float timeToReach)
	{
		Reset();

		KeeperAniEventData ball_push_event = GetKeeperAniEventData(ball_push.ani_clip_name);

		DelayFunCallScale.Inst.CallBack(Delayed_Start_Ball_Push_Ani, 
			timeToReach - ball_push_event.event_time, 
			new DelayParam(), 
			false);
	}

	/// <summary>
	/// The ball swap follows the clip's event_time, but the effect uses a fixed 1.33 s from clip
	/// start.
	/// </summary>
	void Delayed_Start_Ball_Push_Ani(DelayParam obj)
	{
		ChangeAniState(ball_push);

		KeeperAniEventData event_data = GetKeeperAniEventData(ball_push.ani_clip_name);

		// 공 밀어내기 이벤트 타이밍에 맞춰 공을 몸에 숨기기
		DelayFunCallScale.Inst.CallBack(Delayed_PilsalBall_Visible, 
			event_data.event_time, 
			new DelayParam(), 
			false);
		
		// 필살슛에 밀려나간 공 이펙트 타이밍
		DelayFunCallScale.Inst.CallBack(Delayed_PilsalBall_Effect, 
			1.33f, 
			new DelayParam(), 
			false);
	}

	void Delayed_PilsalBall_Visible(DelayParam obj)
	{
		render_ball.enabled = true;
		// Requires InGameMain.Inst to exist.
		InGameMain.Inst.FlyigBall.SetOperation(false);
	}

	void Delayed_PilsalBall_Effect(DelayParam obj)
	{
		// fx_game_skill 풀려나는 공 이펙트
		EffectRoot.Inst.PlayParticleElement("fx_game_skill_explosion2", 
			tm_footStep.position + Vector3.forward, 
			Vector3.zero, 
			null);

		// The goal banner is skipped once the game state is RESULT.
		if(InGameMain.Inst.CurGameState.GameStateType != GAME_STATE_TYPE.RESULT)
			InGameUI.Inst.GoalUI.PlayGoalByPilsal();
	}
}
