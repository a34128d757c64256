/*
 * Renders one trainer card and keeps it current. Create draws the name, icon and either the
 * employed section or the buy section. The employed section shows a level-based description, the
 * select or in-use buttons, and a per-second countdown run by this class's own ShowTimer
 * coroutine. When the countdown ends, the card flips to the buy section and the team is told that
 * its trainer expired. The On* methods redraw after outside changes, and clicks go to the parent
 * object by SendMessage or open the level-up menu.
 */
using UnityEngine;
using System.Collections;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class TrainerComponent : MonoBehaviour
{	
	GameObject _root_obj;
	TableTrainer _table_trainer;
	/// <summary>
	/// Handle to the running countdown, kept so that a redraw can stop the old countdown before
	/// starting a new one.
	/// </summary>
	Coroutine _timer_coroutine;

	public UILabel _label_trainer_name;
	public UITexture _texture_trainer;

	// possessed
	public Transform _possessed_root;	
	public UILabel _label_timer;
	public UILabel _label_trainer_explanation;
	public Transform _transform_btn_select;
	public Transform _transform_btn_on_employing;

	// not possessed
	public Transform _not_possessed_root;
	public UISprite _sprite_buying_means;
	public UILabel _label_price;
	
	public void Create(GameObject root_obj, TableTrainer table_trainer)
	{		
		_root_obj = root_obj;
		_table_trainer = table_trainer;
		
		UpdateTrainerComponent(table_trainer);
	}

	void UpdateTrainerComponent(TableTrainer table_trainer)
	{
		UpdateTrainerProfile(table_trainer);

		TrainerData data = UISupportAgent.GetTrainerData(table_trainer.trainer_id);
        bool is_possessed = UISupportAgent.IsThisTrainerOnEmploying(data);
		TogglePossessionOrNot(is_possessed);
		if(is_possessed)
		{
			UpdatePossessedSection(table_trainer, data);
		}
		else
		{
			UpdateNotPossessedSection(table_trainer);
		}		
	}	

	void UpdateTrainerProfile(TableTrainer table_trainer)
	{				
		_label_trainer_name.text = LocalizeAgent.instance.GetTextForTrainer(table_trainer.name_id);
		_texture_trainer.mainTexture = UISupportAgent.LoadTrainerIcon(table_trainer);
	}

	void TogglePossessionOrNot(bool possessed)
	{
		_possessed_root.gameObject.SetActive(possessed);
		_not_possessed_root.gameObject.SetActive(!possessed);
	}	
	
	void UpdatePossessedSection(TableTrainer table_trainer, TrainerData trainer_data)
	{
		UpdateTrainerExplanation(table_trainer, trainer_data.level);
		UpdateBtnSet(UISupportAgent.IsThisTrainerTeamEmploying(table_trainer.trainer_id));
		// Each call stops an earlier timer coroutine before starting a new one, so only one timer
		// writes the label.
		if(_timer_coroutine != null) StopCoroutine(_timer_coroutine);
		_timer_coroutine = StartCoroutine(ShowTimer());
	}
	
	void UpdateTrainerExplanation(TableTrainer table_trainer, int level = 1)
	{							
		// The tooltip text is used as a format string; its {0} receives the trainer's skill
		// increase value.
		_label_trainer_explanation.text = string.Format(LocalizeAgent.instance.GetTextForTrainer(table_trainer.tooltip_id), UISupportAgent.GetTrainerSkillIncreaseValue(table_trainer.trainer_id));
	}

	void UpdateBtnSet(bool on_employing)
	{
		_transform_btn_select.gameObject.SetActive(!on_employing);
		_transform_btn_on_employing.gameObject.SetActive(on_employing);
	}

	void UpdateNotPossessedSection(TableTrainer table_trainer)
	{		
		UpdateTrainerExplanation(table_trainer);
		UpdateBtnBuyTrainer(table_trainer);
	}	

	void UpdateBtnBuyTrainer(TableTrainer table_trainer)
	{
        _sprite_buying_means.spriteName = string.Empty;
		// Uses a fixed literal rather than a localized key, and leaves the buy sprite empty.
		_label_price.text = string.Format("광고보기");		
	}
	
	/// <summary>
	/// Same steps as OnActivatedThisTrainer: show the employed section and redraw it from fresh
	/// data, which restarts the countdown.
	/// </summary>
	public void OnBoughtThisTrainer()
	{
		TogglePossessionOrNot(true);

		TrainerData data = UISupportAgent.GetTrainerData(_table_trainer.trainer_id);
		UpdatePossessedSection(_table_trainer, data);
	}

	public void OnActivatedThisTrainer()
	{
		TogglePossessionOrNot(true);

		TrainerData data = UISupportAgent.GetTrainerData(_table_trainer.trainer_id);
		UpdatePossessedSection(_table_trainer, data);
	}

	public void OnDeactivatedThisTrainer()
	{
		TogglePossessionOrNot(false);
		// Only notifies the team when this trainer is the one it employs.
		if(UISupportAgent.IsThisTrainerTeamEmploying(_table_trainer.trainer_id) == true)
		{		
			UserDataManager.instance.ExpiredTrainerInTeam();
		}
	}	

	/// <summary>
	/// Expiry is the employ start time plus the staffing duration. Remaining time is recomputed
	/// from the clock after each wait, so a late tick does not make the count drift. For example,
	/// 3,725 seconds left shows "1:02:05". If the time has already run out at start, the loop is
	/// skipped and the trainer is deactivated at once.
	/// </summary>
	IEnumerator ShowTimer()
	{
		System.DateTime time_employing_started = UISupportAgent.GetTrainerData(_table_trainer.trainer_id).employ_start_time;
		System.DateTime time_expired = time_employing_started.AddSeconds(GameDefine.STAFF_EMPLOYING_TIME_ON_SECONDS);
		System.TimeSpan timer_time = time_expired - System.DateTime.Now;

		while(timer_time >= System.TimeSpan.Zero)
		{
			_label_timer.text = string.Format("{0:d1}:{1:d2}:{2:d2}", timer_time.Hours, timer_time.Minutes, timer_time.Seconds);
			// WaitForSeconds uses scaled time, so updates slow down if the time scale is lowered.
			yield return new WaitForSeconds(1);
			timer_time = time_expired - System.DateTime.Now;
		}

		OnDeactivatedThisTrainer();
		yield return null;
	}

	public void OnEmployedThisTrainer()
	{
		UpdateBtnSet(true);
	}

	public void OnDismissedThisTrainer()
	{
		UpdateBtnSet(false);
	}

	/// <summary>
	/// A level change alters the description, so the employed section is redrawn, which also
	/// restarts the countdown.
	/// </summary>
	public void OnLevelUpThisTrainer()
	{
		TrainerData data = UISupportAgent.GetTrainerData(_table_trainer.trainer_id);
		UpdatePossessedSection(_table_trainer, data);
	}
	
	// Use this for initialization
	void Start () 
	{		
	}
	
	// Update is called once per frame
	void Update () {
	
	}	

	void OnDisable()
	{
		// Also stops the countdown, so a card disabled mid-countdown will not deactivate itself.
		StopAllCoroutines();
	}
	
	public void OnClick_EmployThisTrainer()
	{		
		_root_obj.SendMessage("OnDemandEmployTrainer", _table_trainer);
	}

	public void OnClick_BtnBuyThisTrainer()
	{		
		_root_obj.SendMessage("OnDemandBuyTrainer", _table_trainer);
	}

	public void OnClick_BtnLevelUp()
	{
		// Does nothing when UISupportAgent reports that the trainer cannot level up.
		if(UISupportAgent.IsAbleToLevelUpTrainer(_table_trainer) == false) return;

		// The focused trainer is recorded first, so it is already in place when the level-up menu
		// opens.
		GlobalUIAgent.instance.SetTrainerFocused(_table_trainer.trainer_id);
		GlobalUIAgent.instance.OpenMenu(MenuType.Menu_TrainerLevelUp, MenuStyle.Floating);
	}

}
