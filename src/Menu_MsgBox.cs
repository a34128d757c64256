/*
 * A one- or two-button message box. Create stores the callback and text, scales the panel in,
 * shows the button set matching the type and sets the label. Confirm runs the callback, if any,
 * before closing, while close and cancel close without running it.
 */
using UnityEngine;
using ZaltaRix;

public class Menu_MsgBox : MonoBehaviour {

    public TweenScale _tween_msgbox;

    public UILabel _label_context;
    public Transform _transform_btn_set_one;
    public Transform _transform_btn_set_two;

    private MsgboxCallback _call_back;
    private MsgboxType _msgbox_type;

    private string _msg_text = string.Empty;


    //---------------------------------------------
    // sys-call func(unity)
    //---------------------------------------------
    public void Create( MsgboxCallback callback, MsgboxType msgbox_type, string msgbox_text ) {

        _call_back = callback;

        _msgbox_type = msgbox_type;
        _msg_text = msgbox_text;

        PopUpPanel();
        ToggleBtnSet( msgbox_type );
        UpdateContext( msgbox_text );
    }

    void PopUpPanel() {

        _tween_msgbox.ResetToBeginning();
        _tween_msgbox.PlayForward();
    }

    /// <summary>
    /// A type other than OneBtn or TwoBtn shows neither button set.
    /// </summary>
    void ToggleBtnSet( MsgboxType msgbox_type ) {

        ( _transform_btn_set_one ).gameObject.SetActive( msgbox_type == MsgboxType.OneBtn );
        ( _transform_btn_set_two ).gameObject.SetActive( msgbox_type == MsgboxType.TwoBtn );
    }

    void UpdateContext( string msg_text ) {

        _label_context.text = msg_text;
    }

    public void OnActivateMenu() {
	    
	}

    //---------------------------------------------
    // implementation
    //---------------------------------------------


    /// <summary>
    /// 메뉴 닫기
    /// </summary>
    public void OnCloseMenu() {

        GlobalUIAgent.instance.on_msg_box = false;
    }


	// Use this for initialization
	void Start() {

	}
	
	// Update is called once per frame
	void Update() {
	
	}

    public void OnClick_BtnClose() {

        ClosePanel();
    }

    public void OnClick_BtnConfirm() {

        // The callback is optional; with none stored, confirm behaves like cancel.
        if ( _call_back != null ) {
            _call_back();
        }

        ClosePanel();
    }

    public void OnClick_BtnCanceal() {

        ClosePanel();
    }

    /// <summary>
    /// Every button ends here: the GlobalUIAgent msg box flag is cleared and the stored callback
    /// dropped before the menu closes.
    /// </summary>
    void ClosePanel() {

        UISupportAgent.PlayNormalButtonSound();

        GlobalUIAgent.instance.on_msg_box = false;

        _call_back = null;

        GlobalUIAgent.instance.CloseMenu( gameObject );
    }
}
