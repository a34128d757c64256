/*
 * Collects a coupon code typed into three NGUI inputs, joins and upper-cases the parts, and sends
 * a 12-character result to the server as a promo code. The input handlers only store the current
 * text. The send button checks the length, starts the request and closes the menu at once. The
 * server reply later turns rewards into mail messages or shows an error message box. Opening the
 * menu clears both the stored text and the labels.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

using ZaltaRix;

public class Menu_CouponEvent : MonoBehaviour 
{
    #region [[ inspector fields ]]
    /// <summary>
    /// Labels cleared on open; the typed text itself is kept in the private fields below by the
    /// OnChange handlers.
    /// </summary>
    public UILabel _first_input_comp;
    public UILabel _second_input_comp;
    public UILabel _third_input_comp;
    #endregion [[ inspector fields ]]
    #region [[ private fields ]]
    private string _first_user_input = string.Empty;
    private string _second_user_input = string.Empty;
    private string _third_user_input = string.Empty;
    #endregion [[ private fields ]]


    public Menu_CouponEvent()
    {
    }

    public void OnActivateMenu()
    {
        // Clears any code left over from an earlier opening.
        ResetAllCodeAsDefault();
    }

    public void OnCloseMenu()
    {

    }

	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    #region [[ Ui Comps ]]
    private void ResetAllCodeAsDefault()
    {
        _first_user_input = string.Empty;
        _second_user_input = string.Empty;
        _third_user_input = string.Empty;

        _first_input_comp.text = string.Empty;
        _second_input_comp.text = string.Empty;
        _third_input_comp.text = string.Empty;
    }

    /// <summary>
    /// Called by NGUI when an input changes, where UIInput.current is the input that fired; each
    /// handler stores one of the three parts.
    /// </summary>
    public void OnChangeFirstCode()
    {
        _first_user_input = UIInput.current.value;
    }

    public void OnChangeSecondCode()
    {
        _second_user_input = UIInput.current.value;
    }

    public void OnChangeThirdCode()
    {
        _third_user_input = UIInput.current.value;
    }

    public void OnClick_BtnSendCouponCode()
    {
        string full_coupon_code = GetAllCouponCode();
        // Logs the joined code and its length before validation.
        Debug.Log(string.Format("full_coupon_code : {0}, length : {1}", full_coupon_code, full_coupon_code.Length));

        if (!IsValidCodeLength(full_coupon_code))
        {
            return;
        }

        PromoCode(full_coupon_code);
        // The menu closes right after the request starts, so the reply is handled by the callback
        // without using this menu's fields.
        CloseMenu();
    }

    private string GetAllCouponCode()
    {
        StringBuilder sbr = new StringBuilder();        
        sbr.Append(_first_user_input);
        sbr.Append(_second_user_input);
        sbr.Append(_third_user_input);

        // Parts are joined with no separator and upper-cased, e.g. abcd, efgh and ijkl become
        // ABCDEFGHIJKL.
        return sbr.ToString().ToUpper();
    }

    private bool IsValidCodeLength(string full_coupon_code)
    {
        // Exactly 12 characters pass. Totals of 11 or 13 show message 2655 and keep the menu open.
        if (full_coupon_code.Length == 12)
        {
            return true;
        }
        else
        {
            GlobalUIAgent.instance.OpenMsgbox(() => { },
                                              MsgboxType.OneBtn,
                                              LocalizeAgent.instance.GetTextForUIText(2655));
            return false;
        }
    }
    #endregion [[ Ui Comps ]]

    #region [[ send to server ]]
    private void PromoCode(string code)
    {
        GlobalUIAgent.instance.OnStartConnecting(false);

        // Strips every hyphen from the code before it is sent.
        code = code.Replace("-", string.Empty);

        // A new GameObject hosts the PacketPromoCode component that performs the send.
        GameObject obj = new GameObject();
        PacketPromoCode packet = (PacketPromoCode)obj.AddComponent(typeof(PacketPromoCode));
        packet.Send(code, (int error_code, List<KeyValuePair<string, int>> reward_list) =>
            {
                // The connecting overlay ends before any result handling, on success and on error
                // alike.
                GlobalUIAgent.instance.OnEndConnecting();
                if (error_code == 0)
                {
                    List<MessageData> message_list = new List<MessageData>();
                    foreach (KeyValuePair<string, int> pair in reward_list)
                    {
                        // Rewards with a null key are skipped, as are those
                        // GetMessageDataFromPromotionEvent turns into null.
                        if (pair.Key == null) { continue; }

                        MessageData msg = UISupportAgent.GetMessageDataFromPromotionEvent(pair.Key, pair.Value);
                        if (msg != null)
                        {
                            message_list.Add(msg);
                        }
                    }

                    // Enrolled even when empty; the success box and the mail notification appear
                    // only if at least one message was made.
                    UserDataManager.instance.EnrollNewMessageDataList(message_list);
                    if (message_list.Count > 0)
                    {
                        GlobalUIAgent.instance.OpenMsgbox(() => { },
                                                          MsgboxType.OneBtn,
                                                          LocalizeAgent.instance.GetTextForUIText(2659));
                        Messenger.Broadcast("update_mail_notification");
                    }
                }
                else
                {
                    // Codes -1 and 9 have their own texts, 10 and 11 share one, and any other code
                    // shows nothing.
                    switch (error_code)
                    {
                        case -1:
                            GlobalUIAgent.instance.OpenMsgbox(() => { },
                                                              MsgboxType.OneBtn,
                                                              LocalizeAgent.instance.GetTextForUIText(2652));
                            break;
                        case 9:
                            GlobalUIAgent.instance.OpenMsgbox(() => { },
                                                              MsgboxType.OneBtn,
                                                              LocalizeAgent.instance.GetTextForUIText(2653));
                            break;
                        case 10:
                            GlobalUIAgent.instance.OpenMsgbox(() => { },
                                                              MsgboxType.OneBtn,
                                                              LocalizeAgent.instance.GetTextForUIText(2654));
                            break;
                        case 11:
                            GlobalUIAgent.instance.OpenMsgbox(() => { },
                                                              MsgboxType.OneBtn,
                                                              LocalizeAgent.instance.GetTextForUIText(2654));
                            break;
                        default:
                            break;
                    }
                }
            });
    }
    #endregion [[ send to server ]]


    #region [[ coupon use ]]
    public void OnClick_BtnCancel()
    {
        CloseMenu();
    }

    /// <summary>
    /// Shared by cancel and send: plays the button sound, then asks GlobalUIAgent to close this
    /// menu.
    /// </summary>
    private void CloseMenu()
    {
        UISupportAgent.PlayNormalButtonSound();
        GlobalUIAgent.instance.CloseMenu(gameObject);
    }
    #endregion [[ coupon use ]]
}
