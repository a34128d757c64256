/*
 * Fills one league entry from a league table row and passes taps on it to a root object. Create
 * stores the root and the row, then UpdateLeagueComponent sets the name and emblem and asks
 * UISupportAgent whether the league is playable. It then shows one of two panels: the unlocked
 * panel gets a clear sign, a cleared/total stage count, a progress slider and the summed score,
 * and the locked panel gets unlock-condition and explanation text. OnClick_EnterThisLeague sends
 * back the stored league id.
 */
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague;
using Common = ZaltaRix.SoccerKingLeague.Common;

public class LeagueComponent : MonoBehaviour {
	public UILabel _label_league_name;
	public UITexture _texture_league_emblem;

	public Transform _transform_unlock_root;
	public UISlider _slider_stage_challenge_state;
	public UILabel _label_stage_challenge_state;
	public UILabel _label_total_score;
	public Transform _transform_clear_sign;

	public Transform _transform_locked_root;
	public UILabel _label_unlock_condition;
	public UILabel _label_league_explanation;

	GameObject _root_obj;

	Common.TableObject.TableLeague _table_league;

	/// <summary>
	/// Create the specified root_obj and table_league.
	/// </summary>
	/// <param name="root_obj">Root object.</param>
	/// <param name="table_league">Table league.</param>
	public void Create( GameObject root_obj, Common.TableObject.TableLeague table_league ) {
		_root_obj = root_obj;
		_table_league = table_league;
		UpdateLeagueComponent( table_league );
	}

	void UpdateLeagueComponent( Common.TableObject.TableLeague table_league ) {
		UpdateLeagueBasicInfo( table_league );
		// Playability picks the branch, and only the branch taken is filled, so the hidden panel
		// keeps whatever text it already had.
		bool is_locked = UISupportAgent.IsThisLeaguePlayable( table_league.league_id ) == false;
		ToggleLockedOrUnlockedStage( is_locked );
		if( is_locked == false ) {
			UpdateUnlockedStage( table_league );
		} else {
			UpdateLockedStage( table_league );
		}
	}

	void UpdateLeagueBasicInfo( Common.TableObject.TableLeague table_league ) {
		_label_league_name.text = LocalizeAgent.instance.GetTextForLeague( _table_league.name_id );
		_texture_league_emblem.mainTexture = UISupportAgent.LoadLeagueTexture( _table_league );
	}

	void ToggleLockedOrUnlockedStage( bool is_locked ) {
		// The two roots are always set opposite to each other, so exactly one is shown.
		_transform_locked_root.gameObject.SetActive( is_locked );
		_transform_unlock_root.gameObject.SetActive( is_locked == false );
	}

	void UpdateUnlockedStage( Common.TableObject.TableLeague table_league ) {
		UpdateClearResult( UISupportAgent.IsThisLeagueCleared( table_league.league_id ) );
		UpdateStageChallengeState( table_league );
	}

	void UpdateClearResult( bool cleared ) {
		_transform_clear_sign.gameObject.SetActive( cleared );
	}

	void UpdateStageChallengeState( Common.TableObject.TableLeague table_league ) {
		int stage_total_count = UISupportAgent.GetStageCountInLeague( table_league.league_id );
		int stage_clear_count;
		int total_score;
		UISupportAgent.GetClearStageCountAndTotalScore( table_league, out stage_clear_count, out total_score);
		_label_total_score.text = total_score.ToString( "n0" );
		_label_stage_challenge_state.text = string.Format( "{0}/{1}", stage_clear_count, stage_total_count );
		// Fraction of stages cleared, so 3 of 10 gives 0.3; casting both sides to float avoids
		// integer division, which would turn 3/10 into 0.
		_slider_stage_challenge_state.value = (float)stage_clear_count / (float)stage_total_count;
	}

	void UpdateLockedStage( Common.TableObject.TableLeague table_league ) {
		_label_unlock_condition.text = LocalizeAgent.instance.GetTextForLeague( table_league.unlock_name_id );
		_label_league_explanation.text = LocalizeAgent.instance.GetTextForLeague( table_league.tooltip_id );
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick_EnterThisLeague() {
		_root_obj.SendMessage( "OnEnterLeague", _table_league.league_id );
	}
}
