/*
 * Shows the reward for a completed daily mission. Activation reports the display to GlobalUIAgent
 * and fills the title and reward labels from its table_mission_reward. The panel then stays hidden
 * until GlobalUIAgent is no longer connecting, and only then scales in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class Menu_MissionReward : MonoBehaviour {

    public TweenScale _tween_scale;
    
    public UILabel _label_title;
    public UILabel _label_coin_count;
    public UILabel _label_ap_count;
    public UILabel _label_honor_point;




    //---------------------------------------------------------------
    // sys-call func(unity)
    //---------------------------------------------------------------
    public void OnActivateMenu() {

        GlobalUIAgent.instance.OnDisplayedDailyMissionComplete();

        UpdateRewardContent( GlobalUIAgent.instance.table_mission_reward );

        StartCoroutine( ShowUnlockPanelAfterClosedLoadingPanel() );
    }

    IEnumerator ShowUnlockPanelAfterClosedLoadingPanel() {

        ( _tween_scale.transform ).gameObject.SetActive( false );

        // Polls once per frame; while on_connecting stays true, the panel stays hidden and the
        // tween does not start.
        while ( GlobalUIAgent.instance.on_connecting ) {

            yield return new WaitForEndOfFrame();
        }

        ( _tween_scale.transform ).gameObject.SetActive( true );

        StartCoroutine( StartTweenScale() );
    }

    void UpdateRewardContent( int mission_reward_id ) {

        TableMissionreward reward = UISupportAgent.GetTableMissionReward( mission_reward_id );
        UpdateRewardContent( reward );
    }

    void UpdateRewardContent( TableMissionreward table_mission_reward ) {

        // The title is chosen from the reward id, so an id outside the three handled cases yields
        // an empty title.
        _label_title.text = GetTextForMissionRewardPanelTitle( table_mission_reward.mission_reward_id );
        _label_coin_count.text = table_mission_reward.coin_reward.ToString();
        // The AP label shows the table's ball_reward value, as in the progress panel.
        _label_ap_count.text = table_mission_reward.ball_reward.ToString();
        _label_honor_point.text = table_mission_reward.honor_point_reward.ToString();
    }

    string GetTextForMissionRewardPanelTitle( int mission_reward_id ) {

        // Ids 2619, 2620 and 2621 select the easy, normal and hard titles; Menu_MissionProgress
        // reads its reward rows with the same three ids.
        switch ( mission_reward_id ) {


            case 2619:
                return LocalizeAgent.instance.GetTextForUIText( KeyTableEnum.Daily_Mission_Progress_Title_Easy );


            case 2620:
                return LocalizeAgent.instance.GetTextForUIText( KeyTableEnum.Daily_Mission_Progress_Title_Normal );


            case 2621:
                return LocalizeAgent.instance.GetTextForUIText( KeyTableEnum.Daily_Mission_Progress_Title_Hard );


            default:
                return string.Empty;
        }
    }






    /// <summary>
    /// Enables the tween only for its run, then disables it after delay plus duration.
    /// </summary>
    System.Collections.IEnumerator StartTweenScale() {
        ( _tween_scale ).enabled = true;

        _tween_scale.ResetToBeginning();
        _tween_scale.PlayForward();

        yield return new WaitForSeconds( _tween_scale.duration + _tween_scale.delay );
        ( _tween_scale ).enabled = false;
    }

    /// <summary>
    /// close menu
    /// </summary>
    public void OnCloseMenu() {

    }


    public void OnClick_BtnConfirm() {

        CloseMenu();
    }

    void CloseMenu() {

        GlobalUIAgent.instance.CloseMenu( gameObject );
    }
}
