/*
 * Runs the mail box as a small state machine over three panels: the message list, a plain message
 * popup and a reward popup. Exactly one of them is active at a time. OnActivateMenu starts in the
 * list state. Selecting a message stores it and switches to the reward popup if it carries any
 * reward, otherwise to the plain popup. Confirming returns to the list; for a reward message it
 * first grants every attached reward, removes the message and rebuilds the list. List rows are
 * pooled prefab instances reused across refreshes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using Syrorex.Common;

public class Menu_MailBox : MonoBehaviour {

    /// <summary>
    /// The current state decides which panel TogglePanelAsSelectedState shows and which content
    /// UpdatePanelAsSelectedstate fills.
    /// </summary>
    private enum MailBox_PanelState {

        Main,
        MsgPopup,

        RewardPopup,
    }

    public Transform _panel_main;

    public Transform _panel_msg_popup;
    public TweenScale _tween_msg_popup;

    public UIScrollView _scroll_view;
    public UIGrid _grid;

    public UIScrollView _scrorll_view_msg_popup;
    public UILabel _label_msg_title;
    public UILabel _label_msg_context;


    /// <summary>
    /// Set by OnSelectMessage and read by both popups and by the confirm button, so popup content
    /// depends on a selection having been made first.
    /// </summary>
    private MessageData _msg_data_selected;


    public Transform _transform_no_message_sign;



    public Transform _panel_reward;
    public TweenScale _tween_reward_panel;

    public UIScrollView _scroll_view_reward_panel;

    public UILabel _label_reward_title;

    public Transform _transform_reward_root;

    public Transform _transform_coin_reward;
    public UILabel _label_coin_reward_count;

    public Transform _transform_ticket_reward;
    public UILabel _label_ticket_reward_count;

    public Transform _transform_energy_reward;
    public UILabel _label_energy_reward_count;

    public Transform _transform_item_reward;
    public UITexture _texture_item_reward_count;
    public UILabel _label_item_reward_count;
    public UILabel _label_item_reward_name;

    public Transform _transform_char_reward;
    public Transform _transform_free_team_doctor_ticket_reward;
    public UITexture _texture_char_reward;
    public UILabel _label_char_name;




    /// <summary>
    /// OnClick_ConfirmMessagePopUp reads this to decide whether rewards are granted before
    /// returning to the list.
    /// </summary>
    private MailBox_PanelState _current_panel_state;


    /// <summary>
    /// Row pool: the two lists are parallel, with each row's MailComponent at the same index as its
    /// GameObject. CreateMailComponent adds to both together.
    /// </summary>
    private List<GameObject> _list_mail_comp = new List<GameObject>();
    private List<MailComponent> _list_mail_script = new List<MailComponent>();



    //--------------------------------------------
    // sys-call func(unity)
    //--------------------------------------------
    void Awake() {
        // A no-op listener registered here and removed in OnDestroy, so the subscription lasts
        // exactly as long as this object.
        Messenger.AddListener( "update_item_consumable", UpdateItemConsumableDummy );
    }

    void OnDestroy() {
        Messenger.RemoveListener( "update_item_consumable", UpdateItemConsumableDummy );
    }

    void UpdateItemConsumableDummy() {
        // nothing to do
    }

    public void OnActivateMenu() {

        InitializePanelState();

        TogglePanelAsSelectedState( _current_panel_state );
        UpdatePanelAsSelectedstate( _current_panel_state );
    }

    void InitializePanelState() {

        _current_panel_state = MailBox_PanelState.Main;
    }

    /// <summary>
    /// Activates exactly one panel by comparing each one to the state; entering either popup also
    /// restarts that popup's scale tween in a coroutine.
    /// </summary>
    void TogglePanelAsSelectedState( MailBox_PanelState current_state ) {

        ( _panel_main ).gameObject.SetActive( current_state == MailBox_PanelState.Main );
        ( _panel_msg_popup ).gameObject.SetActive( current_state == MailBox_PanelState.MsgPopup );
        ( _panel_reward ).gameObject.SetActive( current_state == MailBox_PanelState.RewardPopup );


        if ( current_state == MailBox_PanelState.MsgPopup ) {

            StartCoroutine( ActivateTweenScale( _tween_msg_popup ) );
        }
        else if ( current_state == MailBox_PanelState.RewardPopup ) {

            StartCoroutine( ActivateTweenScale( _tween_reward_panel ) );
        }
    }

    IEnumerator ActivateTweenScale( TweenScale tween_scale ) {

        // Resetting before playing makes the popup scale in from the start each time, even if an
        // earlier run had finished or was midway.
        tween_scale.ResetToBeginning();
        tween_scale.PlayForward();

        yield return new WaitForSeconds( tween_scale.delay + tween_scale.duration );
        ( tween_scale ).transform.localPosition = Vector3.one;
    }   

    void UpdatePanelAsSelectedstate( MailBox_PanelState current_state ) {

        switch ( current_state ) {


            case MailBox_PanelState.Main:
                UpdateMailComponent();
                break;


            case MailBox_PanelState.MsgPopup:
                UpdateMsgContext( _msg_data_selected );
                break;
            

            case MailBox_PanelState.RewardPopup:
                UpdateRewardContext( _msg_data_selected );
                break;
        }
    }

    void UpdateMailComponent() {

        // Expired messages are cleared before the list is read, so they get no row.
        UISupportAgent.ClearExpiredMessage();

        List<MessageData> message_data_list = UISupportAgent.GetMessageDataList();

        int count = message_data_list.Count;

        // Rows are reused in order. With more messages than pooled rows, every pooled row is
        // refilled and new rows are created for the rest. Otherwise the first count rows are
        // refilled and the surplus is hidden. For example, 5 rows and 7 messages reuse 5 and
        // create 2, while 5 rows and 3 messages refill 3 and hide 2.
        if ( count > _list_mail_comp.Count ) {

            for ( int i = 0, max = _list_mail_comp.Count; i < max; i++ ) {

                if ( !_list_mail_comp[i].activeSelf ) {

                    _list_mail_comp[i].SetActive( true );
                }

                _list_mail_script[i].Create( gameObject, message_data_list[i] );
            }

            for ( int i = _list_mail_comp.Count; i < count; i++ ) {

                CreateMailComponent( message_data_list[i], _list_mail_comp, _list_mail_script, _grid.transform );
            }
        }
        else {

            for ( int i = 0; i < count; i++ ) {

                if ( !_list_mail_comp[i].activeSelf ) {

                    _list_mail_comp[i].SetActive( true );
                }

                _list_mail_script[i].Create( gameObject, message_data_list[i] );
            }


            // Surplus rows are only deactivated, so they stay in the pool for later refreshes.
            for ( int i = count, len = _list_mail_comp.Count; i < len; i++ )
            {

                if ( _list_mail_comp[i].activeSelf )
                {

                    _list_mail_comp[i].SetActive( false );
                }
            }
        }


        // With zero messages every row is hidden and the empty sign is shown instead.
        ToggleNoMessageSign( count == 0 );


        // The grid is laid out after every row is set, then the scroll view returns to its start
        // position.
        _grid.Reposition();
        _scroll_view.ResetPosition();
    }

    void CreateMailComponent( MessageData msg_data, List<GameObject> list_comp, List<MailComponent> list_script, Transform t_root ) {

        // The new row is parented under the grid root, and its local scale is then set to one.
        GameObject mail_comp = GuUtil.InstantiateFromResource( "01_ui/01_prefabs/mail_component", "mail_comp", Vector3.zero, Quaternion.identity, t_root );
        mail_comp.transform.localScale = Vector3.one;

        list_comp.Add( mail_comp );

        MailComponent mail_comp_script = mail_comp.GetComponent<MailComponent>();
        list_script.Add( mail_comp_script );


        mail_comp_script.Create( gameObject, msg_data );
    }

    public void ToggleNoMessageSign( bool is_active ) {

        ( _transform_no_message_sign ).gameObject.SetActive( is_active );
    }



    /// <summary>
    /// Opening a plain message marks it read in the user data.
    /// </summary>
    void UpdateMsgContext( MessageData msg_data ) {

        _label_msg_title.text = msg_data.subject;
        _label_msg_context.text = msg_data.context;

        UserDataManager.instance.ChangeMessageStateToRead( msg_data );
    }

    void RefreshMsgContextPosition() {

        _scrorll_view_msg_popup.ResetPosition();
    }

    void LocateRewardPosition() {

    }

    /// <summary>
    /// Each reward row is shown only when the message has that reward, but the count labels are
    /// written either way. The n0 format adds culture group separators, so 1500 shows as X 1,500
    /// under a comma-grouping culture.
    /// </summary>
    void UpdateRewardContext( MessageData msg_data ) {


        _label_reward_title.text = msg_data.subject;

        RefreshRewardContextPosition();



        ( _transform_coin_reward ).gameObject.SetActive( UISupportAgent.IsCoinRewardInMessageData( msg_data ) );

        _label_coin_reward_count.text = string.Format( "X {0:n0}", msg_data.coin_reward );



        ( _transform_ticket_reward ).gameObject.SetActive( UISupportAgent.IsEnergyCustomItemInMessageData( msg_data ) );
        
        _label_ticket_reward_count.text = string.Format( "X {0:n0}", msg_data.energy_custom_item );



        ( _transform_energy_reward ).gameObject.SetActive( UISupportAgent.IsEnergyInMessageData( msg_data ) );

        _label_energy_reward_count.text = string.Format( "X {0:n0}", msg_data.energy );



        ( _transform_item_reward ).gameObject.SetActive( UISupportAgent.IsAttachmentItemInMessageData( msg_data ) );

        // The item table is looked up only when the row was just activated, meaning the message
        // carries an item; the character block below follows the same pattern.
        if ( ( _transform_item_reward ).gameObject.activeSelf ) {

            TableItem table_item = UISupportAgent.GetTableItem( msg_data.attachment_item_id );

            _texture_item_reward_count.mainTexture = UISupportAgent.LoadDisposableItemIcon( table_item );

            _label_item_reward_count.text = string.Format( "X {0:n0}", msg_data.attachment_item_count );

            _label_item_reward_name.text = LocalizeAgent.instance.GetTextForItem( table_item.name_id );
        }



        ( _transform_char_reward ).gameObject.SetActive( UISupportAgent.IsAttachmentCharacterInMessageData( msg_data ) );

        if ( ( _transform_char_reward ).gameObject.activeSelf ) {

            TablePlayer table_player = UISupportAgent.GetTablePlayer( msg_data.attachment_char_id );

            _texture_char_reward.mainTexture = UISupportAgent.LoadCharacterGameIcon( table_player );

            _label_char_name.text = LocalizeAgent.instance.GetTextForPlayer( table_player.name_id );
        }


        ( _transform_free_team_doctor_ticket_reward ).gameObject.SetActive( UISupportAgent.IsAttachmentTeamDoctorFreeUseTicketInMessageData( msg_data ) );


        LocateRewardPosition();
    }

    void RefreshRewardContextPosition() {

        _scroll_view_reward_panel.ResetPosition();
    }

    /// <summary>
    /// close menu
    /// </summary>
    public void OnCloseMenu() {

        // Listeners of update_mail_notification are told on every close, whether or not any mail
        // was read or claimed.
        Messenger.Broadcast( "update_mail_notification" );
    }

    void ToggleMsgPopUp( bool is_activated ) {

        ( _panel_msg_popup ).gameObject.SetActive( is_activated );

        if ( is_activated ) {
            _tween_msg_popup.ResetToBeginning();
            _tween_msg_popup.PlayForward();
        }
    }




    // Use this for initialization
    void Start() {
	
	}
	
	// Update is called once per frame
	void Update() {
	
	}

    public void OnClick_BtnBack() {

        CloseMenu();
    }

    void CloseMenu() {

        UISupportAgent.PlayNormalButtonSound();

        GlobalUIAgent.instance.CloseMenu( gameObject );
    }


    /// <summary>
    /// select message in scroll_view component
    /// </summary>
    public void OnSelectMessage( MessageData msg_data ) {

        UISupportAgent.PlayNormalButtonSound();


        _msg_data_selected = msg_data;


        // Any reward sends the selection to the reward popup; a message with no reward goes to the
        // plain popup and is marked read there.
        bool is_reward_activated = UISupportAgent.IsRewardInMessageData( msg_data );


        _current_panel_state = is_reward_activated ? MailBox_PanelState.RewardPopup : MailBox_PanelState.MsgPopup;

        TogglePanelAsSelectedState( _current_panel_state );
        UpdatePanelAsSelectedstate( _current_panel_state );
    }

    public void OnClick_ConfirmMessagePopUp() {

        // Rewards are granted, the message removed and the list rebuilt only when confirming from
        // the reward popup; the plain popup just returns to the list.
        if ( _current_panel_state == MailBox_PanelState.RewardPopup ) {
            ProcessGetReward( _msg_data_selected );

            RemoveMessageFromList( _msg_data_selected );

            UpdateMailComponent();
        }

        UISupportAgent.PlayNormalButtonSound();

        // Switching to Main also runs UpdateMailComponent through UpdatePanelAsSelectedstate, so
        // the list is refreshed on every confirm.
        _current_panel_state = MailBox_PanelState.Main;

        TogglePanelAsSelectedState( _current_panel_state );
        UpdatePanelAsSelectedstate( _current_panel_state );
    }

    /// <summary>
    /// Each reward kind is checked and granted on its own, so one message can give several. Coin,
    /// mission energy, energy and item grants each broadcast an update event; character and team
    /// doctor ticket grants do not.
    /// </summary>
    void ProcessGetReward( MessageData msg_data ) {

        if ( UISupportAgent.IsCoinRewardInMessageData( msg_data ) ) {
            UserDataManager.instance.AddCoin( msg_data.coin_reward );
            Messenger.Broadcast( "update_coin" );
        }

        if ( UISupportAgent.IsEnergyCustomItemInMessageData( msg_data ) ) {
            UserDataManager.instance.AddEnergyCustomMission( msg_data.energy_custom_item );
            Messenger.Broadcast( "update_energy_custom_mission" );
        }

        if ( UISupportAgent.IsEnergyInMessageData( msg_data ) ) {

            UserDataManager.instance.AddEnergy( msg_data.energy );
            Messenger.Broadcast( "update_energy" );
        }

        if ( UISupportAgent.IsAttachmentItemInMessageData( msg_data ) ) {
            UserDataManager.instance.AddConsumableItemToStorage( msg_data.attachment_item_id, msg_data.attachment_item_count );

            Messenger.Broadcast( "update_item_consumable" );
        }

        if ( UISupportAgent.IsAttachmentCharacterInMessageData( msg_data ) ) {

            // For this one player id, the free lease purchase is recorded before the player is
            // added.
            if ( msg_data.attachment_char_id == (int)KeyTableEnum.PLAYER_GRIMBOY ) {

                UserDataManager.instance.OnBuyFreeLeasePlayer();
            }

            UserDataManager.instance.AddNewPlayer( msg_data.attachment_char_id );
        }


        if ( UISupportAgent.IsAttachmentTeamDoctorFreeUseTicketInMessageData( msg_data ) ) {
            UserDataManager.instance.UpdateBuyingTeamDoctorFreeUsingPass( msg_data.team_doctor_free_use_ticket );
        }
    }

    void RemoveMessageFromList( MessageData msg_data ) {

        UserDataManager.instance.RemoveMessageFromMessageDataList( msg_data );
    }
}
