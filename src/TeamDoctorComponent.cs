/*
 * Renders one team doctor card and keeps it in sync with employment events. Create draws the
 * profile and then one of two sections. When the doctor is employed, it shows a countdown and
 * either a select button or an in-use marker. When not employed, it shows a buy button. The On*
 * methods are called from outside to redraw parts of the card after a change. Button clicks are
 * forwarded to the parent object by SendMessage.
 */
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class TeamDoctorComponent : MonoBehaviour
{
	/// <summary>
	/// Parent that receives the employ and buy requests. Set in Create, so the click handlers need
	/// Create to have run first.
	/// </summary>
	GameObject _root_obj;
	TableDoctor _table_doctor;		

	public UILabel _label_doctor_name;
	public UITexture _texture_doctor;
	public UITexture _texture_doctor_bg;
	public UILabel _label_doctor_explanation;

	// possessed
	public Transform _possessed_root;
	public Transform _transform_btn_select;
	public Transform _transform_on_employing;
	public UILabel _label_timer;

		
	// not possessed
	public Transform _not_possessed_root;
	public UISprite _sprite_buying_means;
	public UILabel _label_price;

	

	public void Create(GameObject root_obj, TableDoctor table_doctor)
	{		
		_root_obj = root_obj;
		_table_doctor = table_doctor;
		
		UpdateTeamDoctorComponent(table_doctor);
	}

	void UpdateTeamDoctorComponent(TableDoctor table_doctor)
	{
		UpdateTeamDoctorProfile(table_doctor);

		TeamDoctorData data = UISupportAgent.GetTeamDoctorData(table_doctor.doctor_id);
        // Possession is decided by the stored employment data. Only one of the two sections is
        // filled afterwards.
        bool is_possessed = UISupportAgent.IsThisDoctorOnEmploying(data);
		TogglePossessionOrNot(is_possessed);
		if(is_possessed)
		{			
			UpdatePossessedSection(table_doctor, data);
		}
		else
		{
			UpdateNotPossessedSection(table_doctor);
		}		
	}	


	void UpdateTeamDoctorProfile(TableDoctor table_doctor)
	{				
		_label_doctor_name.text = LocalizeAgent.instance.GetTextForDoctor(table_doctor.name_id);
		_texture_doctor.mainTexture = UISupportAgent.LoadTeamDoctorIcon(table_doctor);
		_texture_doctor_bg.mainTexture = UISupportAgent.LoadTeamDoctorBgIcon(table_doctor);
		_label_doctor_explanation.text = LocalizeAgent.instance.GetTextForDoctor(table_doctor.tooltip_id);
        UISupportAgent.AdjstDoctorTextureSizeAtTeamDoctorComponent(_texture_doctor, table_doctor.doctor_id);
	}

	void TogglePossessionOrNot(bool possessed)
	{
		_possessed_root.gameObject.SetActive(possessed);
		_not_possessed_root.gameObject.SetActive(!possessed);
	}	
	
	void UpdatePossessedSection(TableDoctor table_doctor, TeamDoctorData doctor_data)
	{		
		UpdateTimer(table_doctor, doctor_data);
		UpdateBtnSet(UISupportAgent.IsThisDoctorTeamEmploying(table_doctor.doctor_id));
	}

	void UpdateTimer(TableDoctor table_doctor, TeamDoctorData doctor_data)
	{		
		// Free-use doctors show no countdown. Otherwise a UISupportAgent timer coroutine writes
		// the label and calls OnDeactivatedThisDoctor as its callback.
		if(doctor_data.free_use == true)
		{
			_label_timer.text = string.Empty;
		}
		else
		{
			StartCoroutine(UISupportAgent.ShowTimer(_label_timer, UISupportAgent.GetTeamDoctorData(_table_doctor.doctor_id).employ_start_time, OnDeactivatedThisDoctor));
		}
	}	

	void UpdateBtnSet(bool on_employing)
	{
		// The select button and the in-use marker are mutually exclusive.
		_transform_btn_select.gameObject.SetActive(!on_employing);
		_transform_on_employing.gameObject.SetActive(on_employing);
	}

	void UpdateNotPossessedSection(TableDoctor table_doctor)
	{		
		UpdateBtnBuyDoctor(table_doctor);
	}	

	void UpdateBtnBuyDoctor(TableDoctor table_doctor)
	{				
        // The sprite is cleared and the price label shows a fixed localized UI text instead of a
        // price.
        _sprite_buying_means.spriteName = string.Empty;
		_label_price.text = LocalizeAgent.instance.GetTextForUIText(2284);		
	}
	
	/// <summary>
	/// Re-reads the doctor's data so the section reflects the new employment, and may start a new
	/// countdown.
	/// </summary>
	public void OnActivatedThisDoctor()
	{		
		TogglePossessionOrNot(true);

		TeamDoctorData data = UISupportAgent.GetTeamDoctorData(_table_doctor.doctor_id);
		UpdatePossessedSection(_table_doctor, data);
	}

	public void OnDeactivatedThisDoctor()
	{
		TogglePossessionOrNot(false);
		// Broadcasts the expiry to other listeners before the team itself is told, which only
		// happens when this doctor is the one the team employs.
		ZaltaRix.Messenger<TableDoctor>.Broadcast("on_expired_doctor", _table_doctor);
		if(UISupportAgent.IsThisDoctorTeamEmploying(_table_doctor.doctor_id) == true)
		{		
			UserDataManager.instance.ExpiredTeamDoctorInTeam();
		}
	}		

	public void OnEmployedThisDoctor()
	{
		UpdateBtnSet(true);
	}

	public void OnDismissedThisDoctor()
	{
		UpdateBtnSet(false);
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
		// Stopping coroutines here ends the countdown. Re-enabling the object does not restart it;
		// that needs OnActivatedThisDoctor or Create again.
		StopAllCoroutines();
	}
	
	public void OnClick_EmployThisDoctor()
	{
		_root_obj.SendMessage("OnDemandEmployDoctor", _table_doctor);

		// Both click handlers report the same analytics action.
		GoogleAnalytics.SelectUIAction(GameUIAction.ClickSelectTeamDoctor);
	}

	public void OnClick_BtnBuyThisDoctor()
	{		
		_root_obj.SendMessage("OnDemandBuyTeamDoctor", _table_doctor);

		GoogleAnalytics.SelectUIAction(GameUIAction.ClickSelectTeamDoctor);
	}

}
