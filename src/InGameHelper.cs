/*
 * Helpers for play: per-game and per-turn flags, NGUI tween and SmoothMoves bone-animation start
 * and stop wrappers, global time-scale control, audio gated by user settings, and a check on
 * whether the current game state counts as running. Reset calls TurnStart first, so a full reset
 * also clears the per-turn values.
 */
using UnityEngine;

#region Support Class 1
public static class InGameHelper
{
	// 계속 Reset 되지 않는 값들
	public static bool IsGameOver					= false;
	public static string BallTailParticle			= string.Empty;
	public static bool IsPlayerChanged				= false;

	public static void Reset()
	{
        // 게임 초기 설정 값
		TurnStart();
		IsGameOver = false;
		IsPlayerChanged = false;
	}
	
	// 슈팅 한 번으로 끝나는 것들은 이곳에서 초기화
	public static void TurnStart()
	{
        BallTailParticle = string.Empty;
	}

	public static void PlayNGUITween(UITweener uiTweener)
	{
		uiTweener.enabled = true;
		
		// Rewinding before playing makes each call restart from the beginning, and enabling first
		// revives a tweener that Stop or Pause left disabled.
		uiTweener.ResetToBeginning();
		uiTweener.PlayForward();
	}

	public static void PlayReverseNGUITween(UITweener uiTweener)
	{
		uiTweener.enabled = true;
		
		uiTweener.ResetToBeginning();
		uiTweener.PlayReverse();
	}

	public static void StopNGUITween(UITweener uiTweener)
	{
		// Sampling at factor 0 as finished snaps the target to its start pose before disabling,
		// whereas PauseNGUITween leaves it wherever it stopped.
		uiTweener.Sample(0, true);
		uiTweener.enabled = false;
	}
	
	public static void PauseNGUITween(UITweener uiTweener)
	{
		uiTweener.enabled = false;
	}

    public static void PlayBoneAni(SmoothMoves.BoneAnimation boneAni, string ani_name = "")
	{
		boneAni.enabled = true;
        // The renderer is turned back on here because StopBoneAni turns it off; a null or empty
        // ani_name plays the default clip.
        boneAni.mRenderer.enabled = true;

		if(string.IsNullOrEmpty(ani_name))
			boneAni.Play();
		else
			boneAni.Play(ani_name);
	}

    public static void StopBoneAni(SmoothMoves.BoneAnimation boneAni)
    {
		boneAni.Stop();
		boneAni.enabled = false;
        boneAni.mRenderer.enabled = false;
    }

	#region OPTIMIZE ADD, TIMESCALE, SOUND 
    public static void Pause()
    {
		// A near-zero scale rather than 0, so scaled game time still creeps forward at one
		// thousandth of real time.
		Time.timeScale = 0.001f;
    }

    public static void Resume()
    {
		Time.timeScale = 1;
    }

    public static void PlayMusic(string file_name)
	{
		if (ZaltaRix.UISupportAgent.IsBGMOn() == false)
			return;
		AudioController.PlayMusic(file_name);
	}

    public static void PlaySound(string file_name)
	{
		if (ZaltaRix.UISupportAgent.IsEffectSoundOn() == false)
			return;
		AudioController.Play(file_name);
	}

    public static void SetTimeScale(float val)
	{
		Time.timeScale = val;
	}

    public static bool IsPlayerRunningState()
    {
        if (InGameMain.Inst == null)
            return false;

        // Only RUN and RUSH_ATTACK count as running; with no InGameMain instance the answer is
        // false.
        if (InGameMain.Inst.CurGameState.GameStateType == GAME_STATE_TYPE.RUN 
			|| InGameMain.Inst.CurGameState.GameStateType == GAME_STATE_TYPE.RUSH_ATTACK)
            return true; 

        return false;
    }
    #endregion
}
#endregion
