/*
 * Drives the in-game HUD. In Awake, InGameUI sets itself as the static Inst, collects its widget
 * fields into one list and calls Init on each. After that, Unity's Update, SetData, TurnStart and
 * Refresh are passed to every widget in that same list order. Each widget is a plain serializable
 * class derived from SerialUIBase that reads shared game state from the static InGameCalc and from
 * InGameMain.Inst. Some widgets also write that state back, such as resetting the shoot and pilsal
 * gauges. Button callbacks check readiness and the current game state before acting on the current
 * player, and widgets mark a highlighted state by moving their transform from the normal panel to
 * the animated panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using SmoothMoves;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using ZaltaRix.SoccerKingLeague.Client.Game;

/// <summary>
/// Base for the widget objects that Unity serializes inline on InGameUI. Each public entry point
/// only calls a protected virtual hook with an empty default, so a subclass overrides just the
/// hooks it needs.
/// </summary>
[System.Serializable]
public class SerialUIBase  
{
    public void Init() { DoInit(); }
    public void SetData() { DoSetData(); }
	public void TurnStart() { DoTurnStart(); }
    public void Refresh() { DoRefresh(); }
    public void SetOperation(bool isOperation) { DoSetOperation(isOperation); }
    public void Process() { DoProcess(); }


    /// <summary>
    /// Parenting under panel_animated doubles as a "highlighted" flag for several widgets. The test
    /// compares GameObject names, so it needs t.parent and InGameUI.Inst to be non-null.
    /// </summary>
    protected bool IsAnimatedPanel(Transform t)
    {
        if (t.parent.name.Equals(InGameUI.Inst.panel_animated.name))
            return true;

        return false;
    }

    /// <summary>
    /// Assigning Transform.parent keeps the world position, so the widget stays in place on screen
    /// and only changes which panel renders it.
    /// </summary>
    protected void ChangeNormalPanel(Transform t)
    {
        t.parent = InGameUI.Inst.panel_normal.transform;
    }

    protected void ChangeAnimatedPanel(Transform t)
    {
        t.parent = InGameUI.Inst.panel_animated.transform;
    }

    protected virtual void DoInit() { }
    protected virtual void DoSetData() { }
	protected virtual void DoTurnStart() {  }
    protected virtual void DoRefresh() { }
    protected virtual void DoProcess() { }
    protected virtual void DoSetOperation(bool isOperation) { }
}

public class InGameUI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy, so it is null before Awake and after
    /// destruction; the panel helpers in SerialUIBase dereference it.
    /// </summary>
    public static InGameUI Inst { get; protected set; }

    public Transform ui_root;

    public UIPanel panel_waiting;
    public UIPanel panel_normal;
    public UIPanel panel_animated;

    public IntroUI IntroUI;
    public CenterHP CenterHP;
    public LeftHP LeftHP;
    public ShootingButton ShootingBtn;
    public PisalShootingButton PilsalShootingBtn;
    public AttackButton AttackBtn;
    public GoalUI GoalUI;
    public ClearPoint ClearPoint;
    public PilsalShootGauge PilsalShootGauge;
    public TimerUI TimerUI;
    public GameBack GameBack;
    public CloseEvadeUI CloseEvadeUI;
    public RushGauge RushGauge;
    public GoalScore GoalScore;
    public NoDamageMsg NoDamageMsg;

    /// <summary>
    /// The order here is the order in which every broadcast below reaches the widgets.
    /// </summary>
    List<SerialUIBase> listSerializable = new List<SerialUIBase>();

    void Awake()
    {
        Inst = this;

        listSerializable.Add(this.IntroUI);
        listSerializable.Add(this.CenterHP);
        listSerializable.Add(this.LeftHP);
        listSerializable.Add(ShootingBtn);
        listSerializable.Add(PilsalShootingBtn);
        listSerializable.Add(AttackBtn);
        listSerializable.Add(this.GoalUI);
        listSerializable.Add(this.ClearPoint);
        listSerializable.Add(this.PilsalShootGauge);
        listSerializable.Add(this.TimerUI);
        listSerializable.Add(this.GameBack);
        listSerializable.Add(this.CloseEvadeUI);
        listSerializable.Add(this.RushGauge);
        listSerializable.Add(this.GoalScore);
        listSerializable.Add(this.NoDamageMsg);

        // Init runs once per widget in list order; for example, ShootingButton's Init sets the
        // shared InGameCalc.Cur_Shoot_Gauge back to 0.
        for (int i = 0; i < listSerializable.Count; i++)
            listSerializable[i].Init();
    }

    void OnDestroy()
    {
        Inst = null;
    }

    void Start()
    {
    }

    /// <summary>
    /// Runs each frame; the widgets' Process hooks do their own IsReady and game-state checks.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < listSerializable.Count; i++)
            listSerializable[i].Process();
    }

    public void SetData()
    {
        for (int i = 0; i < listSerializable.Count; i++)
            listSerializable[i].SetData();
    }

    /// <summary>
    /// Per-turn reset: ShootingButton empties the shoot gauge, GoalUI hides its label, and GameBack
    /// may enable the dark-mode overlay.
    /// </summary>
    public void TurnStart()
    {
        for (int i = 0; i < listSerializable.Count; i++)
            listSerializable[i].TurnStart();
    }

    public void Refresh()
    {
        for (int i = 0; i < listSerializable.Count; i++)
            listSerializable[i].Refresh();
    }

    /// <summary>
    /// Redraws only the pilsal gauge and leaves the other widgets untouched.
    /// </summary>
    public void RefreshPisalGauge()
    {
        this.PilsalShootGauge.Refresh();
    }

    public void HideLoadingPanel()
    {
        GlobalUIAgent.instance.OnEndConnecting();
    }


    #region Button Callback

    /// <summary>
    /// The direction is saved after the move so that CloseEvadeUI.PlayIcon can choose the left or
    /// right dodge sprite.
    /// </summary>
    public void OnLeft()
    {
        if (!InGameMain.Inst.IsReady)
            return;

        if (!InGameHelper.IsPlayerRunningState())
            return;

        InGameMain.Inst.CurPC.MoveLeft();
        InGameCalc.DODGE_DIR = DIRECTION.LEFT;
    }

    public void OnRight()
    {
        if (!InGameMain.Inst.IsReady)
            return;

        if (!InGameHelper.IsPlayerRunningState())
            return;

        InGameMain.Inst.CurPC.MoveRight();
        InGameCalc.DODGE_DIR = DIRECTION.RIGHT;
    }

    /// <summary>
    /// Attacks only in the RUN state when the custom mission does not forbid attacking and the
    /// attack button reports an attack is possible; all widgets are then redrawn.
    /// </summary>
    public void OnAttack()
    {
        if (!InGameMain.Inst.IsReady)
            return;

        if (InGameMain.Inst.CurGameState.GameStateType != GAME_STATE_TYPE.RUN)
            return;

        if (InGameMain.Inst != null &&  InGameMain.Inst.CustomMission.IsRestricted(CUSTOM_MISSION_RESTRICT_TYPE.NO_ATTACK))
            return;

        if (AttackBtn.IsAttackPossible())
        {
            InGameMain.Inst.CurPC.Attack();
            Refresh();
        }
    }

    /// <summary>
    /// Shooting is accepted in the RUN, RUSH_ATTACK and TUTORIAL_SHOOT states. The gauge must be
    /// full, which means 1, the cap ShootingButton.DoProcess applies. Refresh runs whether or not a
    /// shot was taken.
    /// </summary>
    public void OnShoot()
    {
        if (!InGameMain.Inst.IsReady)
            return;

        if (InGameMain.Inst.CurGameState.GameStateType != GAME_STATE_TYPE.RUN && InGameMain.Inst.CurGameState.GameStateType != GAME_STATE_TYPE.RUSH_ATTACK && InGameMain.Inst.CurGameState.GameStateType != GAME_STATE_TYPE.TUTORIAL_SHOOT)
            return;

        if (InGameCalc.Cur_Shoot_Gauge >= 1)
        {
            // In tutorial stage 1, the tutorial event fires before the shot and the switch to the
            // SHOOT state.
            if (InGameCalc.IsTutorialStage(1))
                InGameMain.Inst.InGameEvent(INGAME_EVENT_TYPE.TUTORIAL_SHOOT, string.Empty);

            InGameMain.Inst.CurPC.Shoot();
            InGameMain.Inst.ChangeState(GAME_STATE_TYPE.SHOOT);
        }
        Refresh();
    }

    /// <summary>
    /// Accepted only in the RUN state or the pilsal-shoot tutorial state; widgets are refreshed
    /// even when no shot is made.
    /// </summary>
    public void OnPilsalShoot()
    {
        if (!InGameMain.Inst.IsReady)
            return;

        if (InGameMain.Inst.CurGameState.GameStateType != GAME_STATE_TYPE.RUN && InGameMain.Inst.CurGameState.GameStateType != GAME_STATE_TYPE.TUTORIAL_PILSAL_SHOOT)
            return;

        if (InGameCalc.Cur_Pilsal_Gauge >= 1)
        {
            InGameMain.Inst.CurPC.PilsalShoot();
        }
        Refresh();
    }

    /// <summary>
    /// Pausing is blocked during the tutorial command and shoot states, and during the intro of
    /// tutorial stage 1.
    /// </summary>
    public void OnPause()
    {
        if (InGameMain.Inst == null || !InGameMain.Inst.IsReady)
            return;

        if (InGameMain.Inst.CurGameState.GameStateType == GAME_STATE_TYPE.TUTORIAL_COMMAND || InGameMain.Inst.CurGameState.GameStateType == GAME_STATE_TYPE.TUTORIAL_SHOOT)
            return;

        if (InGameCalc.IsTutorialStage(1) && InGameMain.Inst.CurGameState.GameStateType == GAME_STATE_TYPE.INTRO)
            return;

        // A timeScale of 0 makes Time.deltaTime zero, which freezes TimerUI and the shoot gauge
        // fill; this method never restores it.
        Time.timeScale = 0;

        GlobalUIAgent.instance.OpenPausePanel();
    }
    #endregion
}

/// <summary>
/// Fills in the team trainer tooltip at init and turns on the dark-mode overlay at turn start when
/// the mission asks for it.
/// </summary>
[System.Serializable]
public class GameBack : SerialUIBase
{
    public UILabel label_trainer;
    public TweenAlpha tween_trainer;
    public UISprite sprite_dark_mode;

    protected override void DoInit()
    {
        label_trainer.text = string.Empty;
        // The serialized tween is stopped before the field is replaced with the TweenAlpha found
        // on the label.
        InGameHelper.StopNGUITween(tween_trainer);
        tween_trainer = label_trainer.GetComponent<TweenAlpha>();

        if (UserInfoObj.Inst != null)
        {
            // A trainer id of 0 means no trainer: the label stays empty and the tween is not
            // played.
            if ((int)UserInfoObj.Inst.userInfo.team_trainer_id != 0)
            {
                TableTrainer table_trainer = ExcelAgent.GetTableTrainer((int)UserInfoObj.Inst.userInfo.team_trainer_id);

                // Each known trainer fills the localized tooltip format with its own design
                // constant. An unknown id logs an error, but the tween below still plays on the
                // empty label.
                if (UserInfoObj.Inst.userInfo.team_trainer_id == KeyTableEnum.TRAINER_MAGNET)
                    label_trainer.text = string.Format(LocalizeAgent.Inst.GetTextForTrainer(table_trainer.tooltip_id), Constant_Design.TRAINER_MUJEOK_MAGNET_TIME_ADDED);
                else if (UserInfoObj.Inst.userInfo.team_trainer_id == KeyTableEnum.TRAINER_TUMBLETRAP)
                    label_trainer.text = string.Format(LocalizeAgent.Inst.GetTextForTrainer(table_trainer.tooltip_id), Constant_Design.TRAINER_TUMBLE_MUSEOK_TIME_ADDED);
                else if (UserInfoObj.Inst.userInfo.team_trainer_id == KeyTableEnum.TRAINER_SHOOTUP)
                    label_trainer.text = string.Format(LocalizeAgent.Inst.GetTextForTrainer(table_trainer.tooltip_id), Constant_Design.TRAINER_SHOOTING_GAUGE_UP_FOR_UI);
                else if (UserInfoObj.Inst.userInfo.team_trainer_id == KeyTableEnum.TRAINER_SIDESPEED)
                    label_trainer.text = string.Format(LocalizeAgent.Inst.GetTextForTrainer(table_trainer.tooltip_id), Constant_Design.TRAINER_SIDE_MOVE_UP_FOR_UI);
                else
                    Debug.LogError("Invalid");

                InGameHelper.PlayNGUITween(tween_trainer);
            }
        }
    }

    protected override void DoProcess()
    {
    }

    protected override void DoRefresh()
    {
    }

    /// <summary>
    /// Only ever turns the overlay on; nothing shown here turns it off again.
    /// </summary>
    protected override void DoTurnStart()
    {
        if (InGameMain.Inst.CustomMission.IsRestricted(CUSTOM_MISSION_RESTRICT_TYPE.DARK_MODE))
            sprite_dark_mode.enabled = true;
    }
}

/// <summary>
/// Shows progress toward the clear point as a fill gauge and a text readout.
/// </summary>
[System.Serializable]
public class ClearPoint : SerialUIBase
{
    public UISprite gauge;
    public UISprite s_winning_gage_frame;
    public UISprite s_winning_star;
    public UISprite s_winning_star_overay;
    public TweenAlpha tween_s_winning_star_overay;
    public UILabel l_clear_point;
    public UILabel l_clear_point_mission;

    /// <summary>
    /// Starts at 0 to match the gauge fill set in DoInit, so the star tween first plays when the
    /// ratio moves away from 0.
    /// </summary>
    float old_fill_amount;
    StringBuilder sb_text = new StringBuilder(100);

    protected override void DoInit()
    {
        gauge.fillAmount = 0f;
    }

    protected override void DoRefresh()
    {
        gauge.fillAmount = InGameCalc.GetWinningPointRatio();

        // The star overlay tween plays on any change of the ratio between refreshes, whether it
        // rises or falls.
        if (old_fill_amount != gauge.fillAmount)
        {
            old_fill_amount = gauge.fillAmount;
            InGameHelper.PlayNGUITween(tween_s_winning_star_overay);
        }

        // Setting Length to 0 lets the same StringBuilder be reused each refresh.
        sb_text.Length = 0;
        CustomMission mission = InGameMain.Inst.CustomMission;

        // Mission mode truncates both values to int and uses a colon, so 12.7 against 30 reads "12
        // : 30". Normal mode prints the raw values with a slash and leaves the mission title label
        // alone.
        if (mission.IsCustomMissionMode)
        {
            sb_text.AppendFormat("{0} : {1}", (int)InGameCalc.GetCurWinninPoint(), (int)InGameCalc.GetGameClearWinningPoint());
            l_clear_point_mission.text = mission.GetTitleString();
        }
        else
        {
            sb_text.AppendFormat("{0} / {1}", InGameCalc.GetCurWinninPoint(), InGameCalc.GetGameClearWinningPoint());
        }

        l_clear_point.text = sb_text.ToString();
    }

    /// <summary>
    /// Shows or hides every part of the gauge together.
    /// </summary>
    protected override void DoSetOperation(bool isOperation)
    {
        if (isOperation)
        {
            gauge.gameObject.SetActive(true);
            s_winning_gage_frame.gameObject.SetActive(true);
            s_winning_star.gameObject.SetActive(true);
            s_winning_star_overay.gameObject.SetActive(true);
            l_clear_point.gameObject.SetActive(true);
            l_clear_point_mission.gameObject.SetActive(true);
        }
        else
        {
            gauge.gameObject.SetActive(false);
            s_winning_gage_frame.gameObject.SetActive(false);
            s_winning_star.gameObject.SetActive(false);
            s_winning_star_overay.gameObject.SetActive(false);
            l_clear_point.gameObject.SetActive(false);
            l_clear_point_mission.gameObject.SetActive(false);
        }
    }
}

[System.Serializable]
public class GoalScore : SerialUIBase
{
    public UILabel l_goal_score;

    protected override void DoInit()
    {

    }

    protected override void DoRefresh()
    {
        // Shows the goal count against the goal score needed, for example "2 - 5".
        l_goal_score.text = string.Format("{0} - {1}", InGameCalc.GoalCount, InGameCalc.ClearGoalScore);
    }

    protected override void DoSetOperation(bool isOperation)
    {
        if (isOperation)
            l_goal_score.gameObject.SetActive(true);
        else
            l_goal_score.gameObject.SetActive(false);
    }
}

/// <summary>
/// Draws the rush gauge as a percentage: a Cur_Rush_Gauge of 45 gives a fillAmount of 0.45.
/// </summary>
[System.Serializable]
public class RushGauge : SerialUIBase
{
    public UISprite s_rush_gauge;
    public UISprite s_rush_gauge_frame;

    protected override void DoInit()
    {
        Reset();
    }

    /// <summary>
    /// Empty, although both DoInit and DoTurnStart call it.
    /// </summary>
    void Reset()
    {
    }

    protected override void DoTurnStart()
    {
        Reset();
    }

    protected override void DoRefresh()
    {
        s_rush_gauge.fillAmount = InGameCalc.Cur_Rush_Gauge * 0.01f;
    }
}

/// <summary>
/// Shows the portrait and HP cells of whichever of the two players is not currently controlled.
/// </summary>
[System.Serializable]
public class LeftHP : SerialUIBase
{
    public UISprite[] hp_kan;
    public UISprite[] hp_kan_back;

    public UISprite s_portrait;
    public UISprite s_portrait2_frame;

    /// <summary>
    /// Cached so the portrait sprite is reassigned only when the shown player changes.
    /// </summary>
    SoccerPlayer curPlayer;

    bool isOperation;

    protected override void DoInit()
    {

    }

    /// <summary>
    /// The panel is active only when a second player exists.
    /// </summary>
    protected override void DoSetData()
    {
        if (InGameMain.Inst.PC2 == null)
            SetOperation(false);
        else
            SetOperation(true);
    }

    /// <summary>
    /// Turning off hides every cell, the portrait and its frame. Turning on only records the flag,
    /// and DoRefresh then enables the cells.
    /// </summary>
    protected override void DoSetOperation(bool isOperation)
    {
        this.isOperation = isOperation;

        if (!isOperation)
        {
            for (int i = 0; i < hp_kan_back.Length; i++)
                hp_kan_back[i].enabled = false;

            for (int i = 0; i < hp_kan.Length; i++)
                hp_kan[i].enabled = false;

            s_portrait.enabled = false;
            s_portrait2_frame.enabled = false;
        }
    }

    protected override void DoRefresh()
    {
        if (!isOperation)
            return;

        SoccerPlayer target_player = null;
        // Picks the other player: if CurPC is PC1 it shows PC2, otherwise PC1.
        if(InGameMain.Inst.CurPC == InGameMain.Inst.PC1)
            target_player = InGameMain.Inst.PC2;
        else
            target_player = InGameMain.Inst.PC1;

        if(curPlayer != target_player)
        {
            curPlayer = target_player;
            s_portrait.spriteName = curPlayer.GetData().portrait_name;
        }

        // Back cells show capacity and front cells show current HP. With max_hp 3, HP 2 and five
        // cells, back cells 0 to 2 and front cells 0 and 1 are on, and the rest are off.
        for (int i = 0; i < hp_kan_back.Length; i++)
        {
            if (i < curPlayer.GetData().max_hp)
                hp_kan_back[i].enabled = true;
            else
                hp_kan_back[i].enabled = false;
        }

        for (int i = 0; i < hp_kan.Length; i++)
        {
            if (i < curPlayer.HP)
                hp_kan[i].enabled = true;
            else
                hp_kan[i].enabled = false;
        }
    }

    protected override void DoProcess()
    {
    }
}

[System.Serializable]
public class KeeperAniEventData
{
    public string ani_name = string.Empty;
    public string event_name = string.Empty;
    public float event_time;
    public float total_time;
    public Vector3 pos = Vector3.zero;
}

/// <summary>
/// Fills the shoot gauge by distance run and highlights the button once it is full.
/// </summary>
[System.Serializable]
public class ShootingButton : SerialUIBase
{
    public Transform transformRef;
	public UIButton shoot_btn;
	public UISprite sprite_shoot;
    public TweenScale tweenscale_shoot;

    /// <summary>
    /// Makes the full-gauge effects fire only once until the next Reset.
    /// </summary>
    bool isEverGaugeFull = false;

    protected override void DoInit()
    {
        Reset();
    }

    /// <summary>
    /// Also zeroes the shared InGameCalc.Cur_Shoot_Gauge that OnShoot checks, so both a turn start
    /// and a click empty the gauge.
    /// </summary>
    void Reset()
    {
		isEverGaugeFull = false;        
		sprite_shoot.spriteName = "btn_shooting_0";        
		ChangeNormalPanel(transformRef);
        InGameCalc.Cur_Shoot_Gauge = 0f;
        InGameHelper.StopNGUITween(tweenscale_shoot);
    }

    protected override void DoTurnStart()
    {
        Reset();
    }

    protected override void DoRefresh()
    {
        
    }

    protected override void DoProcess()
    {
        if (!InGameMain.Inst.IsReady)
            return;

        // The gauge fills only while the player is running or in the PASS state, and the developer
        // test-clear flag freezes it.
        if(!InGameHelper.IsPlayerRunningState() && InGameMain.Inst.CurGameState.GameStateType != GAME_STATE_TYPE.PASS)
            return;

		if(InGameMain.Inst.DevInspector.is_test_shoot_stage_clear)
		return;

        // Each frame adds the distance run divided by GAUGE_FULL_METER. For example, at speed 10,
        // a deltaTime of 0.02 and 100 meters, it adds 0.002 per frame and fills after 100 meters.
        InGameCalc.Cur_Shoot_Gauge += InGameCalc.PlayerRunSpeed * Time.deltaTime / Constant_Normal.GAUGE_FULL_METER;
        InGameCalc.Cur_Shoot_Gauge = Mathf.Min(InGameCalc.Cur_Shoot_Gauge, 1.0f);
        sprite_shoot.fillAmount = InGameCalc.Cur_Shoot_Gauge;

        // On first reaching full, the button moves to the animated panel, starts its scale tween,
        // and the shoot indicator and keeper block are enabled.
        if (InGameCalc.Cur_Shoot_Gauge >= 1 && !isEverGaugeFull)
        {
            isEverGaugeFull = true;
            ChangeAnimatedPanel(transformRef);
            InGameHelper.PlayNGUITween(tweenscale_shoot);
            InGameMain.Inst.ShootIndicator.SetOperation(true);
            InGameMain.Inst.ShootIndicator.IsStop = false;
            InGameMain.Inst.KeeperBlock.SetOperation(true);
        }
    }

    public void Click()
    {
        Reset();
    }

    /// <summary>
    /// Sets the scale directly to 1.5 or 1.0 without running a tween.
    /// </summary>
    public void PlayerShootingBtnTween(bool isPlay)
    {
        if (isPlay)
        {
            shoot_btn.transform.localScale = Vector3.one * 1.5f;
        }
        else
        {
            shoot_btn.transform.localScale = Vector3.one * 1.0f;
        }
    }
}

/// <summary>
/// Arms the pilsal shot button when Cur_Pilsal_Gauge reaches 100 and disarms it on click. The gauge
/// is not cleared at turn start.
/// </summary>
[System.Serializable]
public class PisalShootingButton : SerialUIBase
{
    public Transform transformRef;
    public UIButton pilsal_shoot_btn;
    public UISprite sprite_pilsalShoot;
    public TweenScale tweenScale_pilsalShoot;

    protected override void DoInit()
    {
        Reset();
    }

    void Reset()
    {
        pilsal_shoot_btn.isEnabled = false;
        sprite_pilsalShoot.spriteName ="ultra_shoot_gage_3";
        
        ChangeNormalPanel(transformRef);
        InGameCalc.Cur_Pilsal_Gauge = 0;
        InGameHelper.StopNGUITween(tweenScale_pilsalShoot);
    }

    protected override void DoTurnStart()
    {

    }

    protected override void DoRefresh()
    {
        // Being under the animated panel means the button is already armed, so arming happens once
        // until Reset moves it back.
        if (InGameCalc.Cur_Pilsal_Gauge >= 100 && !IsAnimatedPanel(transformRef))
        {
            pilsal_shoot_btn.isEnabled = true;
            ChangeAnimatedPanel(transformRef);
            sprite_pilsalShoot.spriteName = "ultra_shoot_gage_3_1";
            // Caps the gauge at 100, so a value of 130 becomes 100.
            InGameCalc.Cur_Pilsal_Gauge = 100;
            InGameHelper.PlayNGUITween(tweenScale_pilsalShoot);
        }
    }

    protected override void DoProcess()
    {

    }

    public void Click()
    {
        Reset();
    }
}

/// <summary>
/// Draws the pilsal gauge on a 0 to 100 scale and switches the button sprite to its highlighted
/// name when the gauge is full.
/// </summary>
[System.Serializable]
public class PilsalShootGauge : SerialUIBase
{
    public Transform transformRef;
    public UISprite pilsalBtnSprite;
    public UISprite sprite;

    protected override void DoInit()
    {
        sprite.fillAmount = 0;
    }

    protected override void DoTurnStart()
    {

    }

    protected override void DoRefresh()
    {
        sprite.fillAmount = InGameCalc.Cur_Pilsal_Gauge * 0.01f;
        // A gauge of 100 gives a fill of 1.0 and triggers the highlight; the panel check keeps it
        // from repeating.
        if (sprite.fillAmount >= 1.0f && !IsAnimatedPanel(transformRef))
        {
            pilsalBtnSprite.spriteName = "ultra_shoot_gage_3_1";
            ChangeAnimatedPanel(transformRef);
        }
    }

    protected override void DoProcess()
    {

    }

    /// <summary>
    /// Clears only the drawn fill, while PisalShootingButton.Reset zeroes the value itself. The
    /// transform ends under the animated panel, so DoRefresh's full branch stays skipped while it
    /// remains there.
    /// </summary>
    public void Click()
    {
        sprite.fillAmount = 0;
        ChangeAnimatedPanel(transformRef);
    }
}

/// <summary>
/// Shows the goal banner animation and a two-line bonus label.
/// </summary>
[System.Serializable]
public class GoalUI : SerialUIBase
{
    public UILabel label_center;
    public BoneAnimation sm_goal;

    protected override void DoInit()
    {
        label_center.enabled = false;
        InGameHelper.StopBoneAni(sm_goal);
    }

    protected override void DoTurnStart()
    {
        label_center.enabled = false;
        InGameHelper.StopBoneAni(sm_goal);
    }

    protected override void DoSetOperation(bool isOperation)
    {
        label_center.enabled = isOperation;
    }

    public void PlayGoal(int goal_bonus_point, int dist)
    {
        string first = LocalizeAgent.Inst.GetTextForStringUi(KeyTableEnum.STRING_UI_GOAL_BONUS);
        string second = string.Format(LocalizeAgent.Inst.GetTextForStringUi(KeyTableEnum.STRING_UI_GOAL_DIST),dist);
        // The first line pairs the goal-bonus text with WINNING_POINT_GOAL. The second pairs the
        // distance text, already formatted with dist, with goal_bonus_point.
        label_center.text = string.Format("{0} : {1}\n{2} : {3}", first, Constant_Design.WINNING_POINT_GOAL, second, goal_bonus_point);
        label_center.enabled = true;
        InGameHelper.PlayBoneAni(sm_goal, string.Empty);
    }

    /// <summary>
    /// Plays the banner alone and leaves the label as it is.
    /// </summary>
    public void PlayGoalByPilsal()
    {
        InGameHelper.PlayBoneAni(sm_goal, string.Empty);
    }

    public void StopGoal()
    {
        label_center.enabled = false;
        InGameHelper.StopBoneAni(sm_goal);
    }
}

/// <summary>
/// The kick-off animation is stopped at init and is only started or stopped by outside calls.
/// </summary>
[System.Serializable]
public class IntroUI : SerialUIBase
{
    public BoneAnimation sm_kick_off;

    protected override void DoInit()
    {
        InGameHelper.StopBoneAni(sm_kick_off);
    }

    protected override void DoTurnStart()
    {
    }

    public void PlayKickOff()
    {
        InGameHelper.PlayBoneAni(sm_kick_off, string.Empty);
    }

    public void StopKickOff()
    {
        InGameHelper.StopBoneAni(sm_kick_off);
    }
}

/// <summary>
/// Counts elapsed stage time, shows the remaining minutes and seconds, and ends the stage when time
/// runs out.
/// </summary>
[System.Serializable]
public class TimerUI : SerialUIBase
{
    public UILabel label_timer;

    StringBuilder sb = new StringBuilder(5);

    /// <summary>
    /// Cleared only in DoInit, since DoTurnStart does nothing, so the count carries across turns.
    /// </summary>
    public float TimeAccum { get; protected set; }

    protected override void DoInit()
    {
        TimeAccum = 0f;
    }

    protected override void DoProcess()
    {
        // The timer advances only when the game is ready and not over; a pause gives deltaTime 0
        // and adds nothing.
        if (!InGameMain.Inst.IsReady)
            return;

        if (InGameHelper.IsGameOver)
            return;

        float deltaTime = Time.deltaTime;

        TimeAccum += deltaTime;
        // The clamp keeps the remaining time from going negative. For example, with StageTime 90
        // and TimeAccum 75.4, 15 seconds remain and the label reads "0 : 15".
        TimeAccum = Mathf.Min(TimeAccum, InGameCalc.StageTime);

        sb.Length = 0;
        label_timer.text = sb.AppendFormat("{0} : {1:00}", (int)(InGameCalc.StageTime - (int)TimeAccum) / 60, (int)(InGameCalc.StageTime - (int)TimeAccum) % 60).ToString();

        // In custom mission mode, each frame's delta is reported toward the survival success
        // condition.
        CustomMission mission = InGameMain.Inst.CustomMission;
        if (mission.IsCustomMissionMode)
            InGameMain.Inst.CustomMission.CheckSucc(CUSTOM_MISSION_SUCC_TYPE.SURVIVAL, deltaTime, true);

        // Reaching the stage time switches the game to the RESULT state.
        if (TimeAccum >= InGameCalc.StageTime)
        {
            InGameMain.Inst.ChangeState(GAME_STATE_TYPE.RESULT);
        }
    }

    protected override void DoTurnStart()
    {
    }
}

/// <summary>
/// Shows a left or right dodge icon just below the current player's pelvis.
/// </summary>
[System.Serializable]
public class CloseEvadeUI : SerialUIBase
{
    public Transform sprite_close_evade_icon_tm;
    public UISprite sprite_close_evade_icon;
    public TweenAlpha tweenalpha_close_evade;

    protected override void DoInit()
    {
        Reset();
    }

    void Reset()
    {

    }

    protected override void DoTurnStart()
    {
        Reset();
    }

    public void PlayIcon()
    {
        ChangeAnimatedPanel(sprite_close_evade_icon_tm);
        InGameHelper.PlayNGUITween(tweenalpha_close_evade);

        Vector3 pelvis_pos = InGameMain.Inst.CurPC.tm_pelvis.position;

        // Uses the direction saved by the last OnLeft or OnRight call.
        if (InGameCalc.DODGE_DIR == DIRECTION.LEFT)
            sprite_close_evade_icon.spriteName = "dodgeing_left";
        else
            sprite_close_evade_icon.spriteName = "dodgeing_right";

        // Moves the point 1.2 world units down before projecting it, so the icon sits below the
        // pelvis.
        pelvis_pos.y -= 1.2f;

        // WorldToViewportPoint returns 0 to 1 viewport coordinates, which InGameCalc.GetNGUIPoint
        // turns into the icon's local position.
        Vector3 posNGUI = InGameMain.Inst.IngameCamera.GetComponent<Camera>().WorldToViewportPoint(pelvis_pos);

        sprite_close_evade_icon_tm.localPosition = InGameCalc.GetNGUIPoint(posNGUI);
    }
}

/// <summary>
/// Slides in a localized no-damage message chosen by the caller's string id.
/// </summary>
[System.Serializable]
public class NoDamageMsg : SerialUIBase
{
    public UILabel l_right_msg;
    public Transform tm_right_msg;
    public TweenPosition tween_right_msg;

    protected override void DoInit()
    {

    }

    public void Play(KeyTableEnum no_damage_string_id)
    {
        ChangeAnimatedPanel(tm_right_msg);
        InGameHelper.PlayNGUITween(tween_right_msg);

        l_right_msg.text = LocalizeAgent.Inst.GetTextForStringUi(no_damage_string_id);

    }

}
