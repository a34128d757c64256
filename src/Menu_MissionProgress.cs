/*
 * Shows daily mission progress per difficulty. Each activation splits the daily mission stages
 * into easy, normal and hard lists. For each list it writes a clear count, a fill slider and an
 * all-clear mark, then plays a scale tween. The coin, ball and honor point labels are filled once
 * in Start from three mission reward ids. These are the same ids that Menu_MissionReward's title
 * switch maps to easy, normal and hard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class Menu_MissionProgress : MonoBehaviour {

    public UILabel _label_easy_coin_count;
    public UILabel _label_easy_ap_count;
    public UILabel _label_easy_honor_point;
    
    public UISlider _slider_easy_progress;
    public UILabel _label_easy_progress;
    public Transform _transform_easy_all_clear;



    public UILabel _label_normal_coin_count;
    public UILabel _label_normal_ap_count;
    public UILabel _label_normal_honor_point;
    

    public UISlider _slider_normal_progress;
    public UILabel _label_normal_progress;
    public Transform _transform_normal_all_clear;


    public UILabel _label_hard_coin_count;
    public UILabel _label_hard_ap_count;
    public UILabel _label_hard_honor_point;
    

    public UISlider _slider_hard_progress;
    public UILabel _label_hard_progress;
    public Transform _transform_hard_all_clear;

    public TweenScale _tween_scale;

    //------------------------------------
    // sys-call function(unity)
    //------------------------------------
    public void OnActivateMenu() {

        List<int> easy_stagelist = new List<int>();
        List<int> normal_stagelist = new List<int>();
        List<int> hard_stagelist = new List<int>();

        // The three lists come back classified by difficulty, and each one feeds one progress row
        // below.
        UISupportAgent.GetDailyMissionStageListClassifiedAsDifficulty( out easy_stagelist, out normal_stagelist, out hard_stagelist );

        UpdateMissionResult( _slider_easy_progress, _label_easy_progress, _transform_easy_all_clear, easy_stagelist );
        UpdateMissionResult( _slider_normal_progress, _label_normal_progress, _transform_normal_all_clear, normal_stagelist );
        UpdateMissionResult( _slider_hard_progress, _label_hard_progress, _transform_hard_all_clear, hard_stagelist );

        StartCoroutine( StartTweenScale() );
    }

    /// <summary>
    /// update mission reward
    /// </summary>
    void UpateRewardContent() {

        // Each call pairs one difficulty's three labels with the reward entry for that difficulty.
        UpdateBasicContent( _label_easy_coin_count, _label_easy_ap_count, _label_easy_honor_point,

                            UISupportAgent.GetTableMissionReward( 2619 ) );

        UpdateBasicContent( _label_normal_coin_count, _label_normal_ap_count, _label_normal_honor_point,

                            UISupportAgent.GetTableMissionReward( 2620 ) );

        UpdateBasicContent( _label_hard_coin_count, _label_hard_ap_count , _label_hard_honor_point,

                            UISupportAgent.GetTableMissionReward( 2621 ) );
    }

    /// <summary>
    /// update basic content
    /// </summary>
    void UpdateBasicContent( UILabel label_coin, UILabel label_ap, UILabel label_honor_point, TableMissionreward table_mission_reward) {

        label_coin.text =  table_mission_reward.coin_reward.ToString();
        // The AP label shows the table's ball_reward value.
        label_ap.text = table_mission_reward.ball_reward.ToString();
        label_honor_point.text = table_mission_reward.honor_point_reward.ToString();
    }

    /// <summary>
    /// update mission result
    /// </summary>
    void UpdateMissionResult( UISlider slider_progress, UILabel label_progress, Transform tr_clear, List<int> list_stage_id ) {

        // For example, 2 cleared of 5 stages gives the label 2/5 and a slider value of 0.4. The
        // all-clear mark shows only when the clear count equals the stage count.
        int current_count = UISupportAgent.GetClearCountForDailyMissionInDifficulty( list_stage_id );
        int count = list_stage_id.Count;
        ( tr_clear ).gameObject.SetActive( current_count == count );

        label_progress.text = string.Format( "{0}/{1}", current_count, count );
        // An empty stage list would divide by zero, so the slider is set to 0 in that case.
        slider_progress.value = count == 0 ? 0.0f : (float)current_count / (float)count;
    }

    /// <summary>
    /// The tween is enabled only for its run and disabled again once delay plus duration have
    /// passed.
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

    void Start() {
        
        // The reward ids are fixed, so these labels are filled once here, while progress is
        // refreshed on every activation.
        UpateRewardContent();
    }

	// Update is called once per frame
	void Update() {
	
	}

    public void OnClick_BtnConfirm() {

        CloseMenu();
    }

    void CloseMenu() {

        UISupportAgent.PlayNormalButtonSound();

        GlobalUIAgent.instance.CloseMenu( gameObject );
    }
}
