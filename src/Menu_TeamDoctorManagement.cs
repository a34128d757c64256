/*
 * Manages the team doctor list. It keeps three parallel lists of row GameObjects, their
 * TeamDoctorComponent scripts and doctor ids, so index i refers to the same row in each. On
 * activation it prepares ads, pushes its menu type and refreshes the rows from the doctor table,
 * reusing rows, instantiating new ones or hiding the extras. Messenger events, registered in Awake
 * and removed in OnDestroy, handle buying, employing and expiry. Each handler updates
 * UserDataManager and the matching row, found by its doctor id. The buy request hands the doctor
 * id to GlobalUIAgent and opens the purchase menu.
 */
using Syrorex.Common;

using System;
using System.Collections.Generic;

using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class Menu_TeamDoctorManagement : MonoBehaviour {
    public UIScrollView _scroll_view;
    public UIGrid _grid;

    private MenuType _menu_type;
    private List<GameObject> _list_doctor_comp = new List<GameObject>();
    private List<TeamDoctorComponent> _list_doctor_script = new List<TeamDoctorComponent>();
    /// <summary>
    /// Hidden rows keep their slot but their id is set to 0, so id lookups skip them.
    /// </summary>
    private List<int> _list_doctor_id = new List<int>();

    #region Member functions of MonoBehaviour
    // Use this for initialization
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
    }
    #endregion

    #region Functions for get and set
    /// <summary>
    /// The menu type is looked up from the transform only while the cached value is
    /// MenuType.Invalid; after that the cached value is reused.
    /// </summary>
    private MenuType GetCurrentMenuType() {
        if(_menu_type == MenuType.Invalid) {
            _menu_type = UISupportAgent.FindMenuType(this.transform);
        }

        return _menu_type;
    }
    #endregion

    #region Functions for Menu
    public void OnActivateMenu() {
		UISupportAgent.PrepareAdsForTeamDoctor();

		GlobalUIAgent.instance.PushUIMenu(GetCurrentMenuType());

        UpdateTeamDoctorComponents();
    }

    private void UpdateTeamDoctorComponents() {
        List<TableDoctor> list_table_doctor = UISupportAgent.GetListTableDoctor();
        List<TeamDoctorData> list_doctor_data = UISupportAgent.GetTeamDoctorData();

        int count_table_doctor = list_table_doctor.Count;
        int count_doctor_comp = _list_doctor_comp.Count;

        // For example, with 5 doctors and 3 rows, rows 0 to 2 are refilled and rows for doctors 3
        // and 4 are instantiated.
        if(count_table_doctor > count_doctor_comp) {
            for(int i = 0, max = _list_doctor_comp.Count; i < max; i++) {
                if(!_list_doctor_comp[i].activeSelf)
                    _list_doctor_comp[i].SetActive(true);

                _list_doctor_script[i].Create(this.gameObject, list_table_doctor[i]);
                _list_doctor_id[i] = list_table_doctor[i].doctor_id;
            }

            for(int i = _list_doctor_comp.Count, max = count_table_doctor; i < max; i++) {
                CreateDoctorComponent(list_table_doctor[i], _list_doctor_comp, _list_doctor_script, _list_doctor_id, _grid.transform);
            }
        } else {
            for(int i = 0, max = count_table_doctor; i < max; i++) {
                if(!_list_doctor_comp[i].activeSelf)
                    _list_doctor_comp[i].SetActive(true);

                _list_doctor_script[i].Create(this.gameObject, list_table_doctor[i]);
                _list_doctor_id[i] = list_table_doctor[i].doctor_id;
            }

            for(int i = count_table_doctor, max = _list_doctor_comp.Count; i < max; i++) {
                if(_list_doctor_comp[i].activeSelf)
                    _list_doctor_comp[i].SetActive(false);

                _list_doctor_id[i] = 0;
            }
        }

        // Repositioning after the activation changes keeps hidden rows from leaving gaps in the
        // grid; the scroll view then returns to its start.
        _grid.Reposition();
        _scroll_view.ResetPosition();
    }

    /// <summary>
    /// Instantiates the row prefab under t_root and sets its scale to one. It then appends to the
    /// three lists in the same order, which keeps their indices aligned.
    /// </summary>
    private void CreateDoctorComponent(TableDoctor table_doctor, List<GameObject> list_comp, List<TeamDoctorComponent> list_script, List<int> list_id, Transform t_root) {
        GameObject comp_go = GuUtil.InstantiateFromResource("01_ui/01_prefabs/team_doctor_component", "doctor_comp", Vector3.zero, Quaternion.identity, t_root);
        comp_go.transform.localScale = Vector3.one;

        list_comp.Add(comp_go);

        TeamDoctorComponent comp_script = comp_go.GetComponent<TeamDoctorComponent>();

        list_script.Add(comp_script);
        comp_script.Create(this.gameObject, table_doctor);

        list_id.Add(table_doctor.doctor_id);
    }

    /// <summary>
    /// A linear search that returns the first matching index, or -1 when the id is not listed.
    /// Callers index the script list with the result directly, so the id must be present.
    /// </summary>
    private int GetIndexFromListTeamDoctorId(int doctor_id) {
        for(int i = 0, max = _list_doctor_id.Count; i < max; i++) {
            if(_list_doctor_id[i] == doctor_id) {
                return i;
            }
        }

        return -1;
    }

    public void OnCloseMenu() {

    }

    /// <summary>
    /// The listeners are added in Awake and removed in OnDestroy with the same delegates, so they
    /// stay active while this object exists, even when the menu is closed.
    /// </summary>
    private void Awake() {
        Messenger<TableDoctor>.AddListener("on_buying_doctor", OnBuyingThisDoctor);
        Messenger<TableDoctor>.AddListener("doctor_entering_to_team", OnDemandEmployDoctor);
        Messenger<TableDoctor>.AddListener("on_expired_doctor", OnEndedEmployingThisDoctor);
    }

    private void OnDestroy() {
        Messenger<TableDoctor>.RemoveListener("on_buying_doctor", OnBuyingThisDoctor);
        Messenger<TableDoctor>.RemoveListener("doctor_entering_to_team", OnDemandEmployDoctor);
        Messenger<TableDoctor>.RemoveListener("on_expired_doctor", OnEndedEmployingThisDoctor);
    }
    #endregion

    #region Public Functions
    public void OnClick_BtnBack() {
		CloseMenu();

		UISupportAgent.ReturnPreviousMenu(GetCurrentMenuType());
	}

	private void CloseMenu() {
		UISupportAgent.PlayNormalButtonSound();
		GlobalUIAgent.instance.CloseMenu(this.gameObject);
	}

	/// <summary>
	/// Stores the member type and doctor id on GlobalUIAgent before opening Menu_BuyTeamMember,
	/// then reports the doctor's localized name to analytics.
	/// </summary>
	public void OnDemandBuyTeamDoctor(TableDoctor table_doctor) {
		UISupportAgent.PlayNormalButtonSound();

		GlobalUIAgent.instance.SetTeamMemberTypeToBuy(TeamMemeberType.Doctor);
		GlobalUIAgent.instance.SetTeamMemberIdToBuy(table_doctor.doctor_id);
		GlobalUIAgent.instance.OpenMenu(MenuType.Menu_BuyTeamMember, MenuStyle.Floating);

		GoogleAnalytics.SelectTeamDoctor(LocalizeAgent.instance.GetTextForDoctor(table_doctor.name_id) );
	}

    /// <summary>
    /// Returns true only when the price is in coins and the player has enough. A coin shortfall
    /// shows a one-button message box with UI text 2223 and returns false; cash prices also return
    /// false.
    /// </summary>
    private bool CanBuyThisDoctor(TableDoctor table_doctor) {
        bool is_coin, is_cash;
		int price = 0;

        UISupportAgent.GetTeamDoctorBuyingCondition(table_doctor, out is_coin, out is_cash, out price);

        if(is_coin) {
            if(UISupportAgent.IsCoinEnough(price)) {
                return true;
            } else {
                GlobalUIAgent.instance.OpenMsgbox(() => {}, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2223));
            }
        } else if(is_cash) {
        }

        return false;
    }

    /// <summary>
    /// After a purchase, marks the doctor's state true, updates its row, prepares ads again and
    /// reports the doctor's name.
    /// </summary>
    private void OnBuyingThisDoctor(TableDoctor table_doctor) {
        UISupportAgent.PlayGetCharacterButtonSound();

        UserDataManager.instance.UpdateTeamDoctorState(table_doctor.doctor_id, true);
        OnActivatedDoctorComponent(table_doctor.doctor_id);
		UISupportAgent.PrepareAdsForTeamDoctor();
		GoogleAnalytics.LeaseTeamDoctor(LocalizeAgent.instance.GetTextForDoctor(table_doctor.name_id) );
	}

    /// <summary>
    /// On expiry, sets the doctor's state to false and then calls ExpiredTeamDoctorInTeam; no row
    /// is updated here.
    /// </summary>
    private void OnEndedEmployingThisDoctor(TableDoctor table_doctor) {
        UserDataManager.instance.UpdateTeamDoctorState(table_doctor.doctor_id, false);
		UserDataManager.instance.ExpiredTeamDoctorInTeam();
	}

    private void OnActivatedDoctorComponent(int doctor_id) {
        int index = GetIndexFromListTeamDoctorId(doctor_id);
        _list_doctor_script[index].OnActivatedThisDoctor();
    }

    /// <summary>
    /// The coin and cash flags are checked separately, so each set flag deducts the price in that
    /// currency. Each deduction broadcasts its own update event.
    /// </summary>
    private void PayCharacterPrice(TableDoctor table_doctor) {
        bool is_coin, is_cash;
        int price = 0;

        UISupportAgent.GetTeamDoctorBuyingCondition(table_doctor, out is_coin, out is_cash, out price);

        if(is_coin) {
            UserDataManager.instance.RemoveCoin(price);
            Messenger.Broadcast("update_coin");
        }

        if(is_cash) {
            UserDataManager.instance.RemoveCash(price);
            Messenger.Broadcast("update_cash");
        }
    }

    /// <summary>
    /// The rows are updated before SetTeamDoctorInTeam because OnEmployedTeamDoctorComponent reads
    /// current_team.doctor_id to find the previous doctor. In the other order it would read the new
    /// id and leave the old row marked as employed.
    /// </summary>
    public void OnDemandEmployDoctor(TableDoctor table_doctor) {
        UISupportAgent.PlayNormalButtonSound();
        OnEmployedTeamDoctorComponent(table_doctor.doctor_id);
        UserDataManager.instance.SetTeamDoctorInTeam(table_doctor.doctor_id);
    }

    private void OnEmployedTeamDoctorComponent(int doctor_id) {
        int previous_doctor_id = (int)UserDataManager.instance.current_team.doctor_id;

        // A doctor_id of 0 is treated as no doctor in the team, so there is no previous row to
        // dismiss.
        if(previous_doctor_id != 0) {
            int prev_index = GetIndexFromListTeamDoctorId(previous_doctor_id);
            _list_doctor_script[prev_index].OnDismissedThisDoctor();
        }

        int index = GetIndexFromListTeamDoctorId(doctor_id);
        _list_doctor_script[index].OnEmployedThisDoctor();
    }
    #endregion
}
