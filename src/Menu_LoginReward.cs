/*
 * Shows the daily login notice. Its three labels get localized text once in Awake. Each activation
 * sets a team doctor portrait, plays a position tween, and closes the menu after the tween's delay
 * plus duration. The mailbox button opens the mailbox as a floating menu and closes this one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZaltaRix;
using Syrorex.Common;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class Menu_LoginReward : MonoBehaviour {

    public UITexture _texture_doctor;
    public UILabel _label_title;
    public UILabel _label_content;
    public UILabel _label_btn_text;

    public TweenPosition _tween_pos;

    //---------------------------------------------
    // sys-call function(unity)
    //---------------------------------------------
    void Awake() {

        UpdateFixedContext();
    }

    public void OnActivateMenu() {

        StartCoroutine( DoProcessForMovingPanel() );
    }

    //---------------------------------------------
    // implementation
    //---------------------------------------------
    void UpdateFixedContext() {

        _label_title.text = LocalizeAgent.instance.GetTextForUIText( KeyTableEnum.DailyLogin );
        _label_content.text = LocalizeAgent.instance.GetTextForUIText( KeyTableEnum.HasReachedAccumulatedDays3 );
        _label_btn_text.text = LocalizeAgent.Inst.GetTextForUIText( KeyTableEnum.HasReachedAccumulatedDays2 );
    }

    IEnumerator DoProcessForMovingPanel() {

        SetPortait();

        InGameHelper.PlayNGUITween( _tween_pos );

        // Waits for the whole tween run before closing: for example, a 0.2 s delay and 0.5 s
        // duration give a 0.7 s wait.
        yield return new WaitForSeconds( _tween_pos.duration + _tween_pos.delay );
        
        CloseMenu();
    }

    void SetPortait() {

        List<TeamDoctorData> list_team_doctor = UISupportAgent.GetTeamDoctorData();
        TableDoctor table_teamdoctor = null;

        // When a doctor is employed in the team, the current team's doctor id is used; otherwise a
        // doctor is picked from the list entries marked on_employ.
        if ( UISupportAgent.IsAnyTeamDoctorEmployedInTeam() )
        {
            table_teamdoctor = ExcelAgent.GetTableDoctor( (int)UserDataManager.instance.current_team.doctor_id );
        }
        else
        {
            List<int> list_employed_teamdoc_id = new List<int>();

            for ( int i = 0; i < list_team_doctor.Count; i++ )
            {
                if ( list_team_doctor[i].on_employ )
                {
                    list_employed_teamdoc_id.Add( (int)list_team_doctor[i].char_table_id );
                }
            }

            // 채용하고 있는 의료진이 없었으면, 터미네이트 시킴.
            if ( list_employed_teamdoc_id.Count == 0 )
            {
                // Returning here skips the texture assignment, so the portrait keeps whatever it
                // showed before.
                return;
            }

            // Shuffling and then taking index 0 picks one of the collected ids at random.
            GuUtil.Shuffle<int>( list_employed_teamdoc_id );
            table_teamdoctor = ExcelAgent.GetTableDoctor( list_employed_teamdoc_id[0] );

        }

        _texture_doctor.mainTexture = UISupportAgent.LoadTeamDoctorIcon( table_teamdoctor );
    }

    void CloseMenu() {

        GlobalUIAgent.instance.CloseMenu( gameObject );
    }

    /// <summary>
    /// close menu
    /// </summary>
    public void OnCloseMenu() {

        // Stopping the coroutine first keeps the wait in DoProcessForMovingPanel from calling
        // CloseMenu after the menu has already closed.
        StopAllCoroutines();
        InGameHelper.StopNGUITween( _tween_pos );
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void OnGoToMailBox() {

        UISupportAgent.PlayNormalButtonSound();

        GlobalUIAgent.instance.OpenMenu( MenuType.Menu_MailBox, MenuStyle.Floating );
        CloseMenu();
    }
}
