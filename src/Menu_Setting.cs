/*
 * Drives a settings popup. On activation it replays the panel tween and redraws each toggle from
 * UserDataManager's stored game settings. Each tap handler flips one setting through
 * UserDataManager, then redraws that toggle from the stored value. Google Play save and load go
 * through GooglePlayAgent callbacks, while GlobalUIAgent holds the shared connecting flags that
 * block the save button and mark progress. Message listeners are added in Awake and removed in
 * OnDestroy, so they last for the object's whole lifetime, not only while the menu is shown.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ZaltaRix;

/// <summary>
/// Public fields are scene references. Each overlay transform is shown when its setting is on, and
/// the label beside it shows the matching text.
/// </summary>
public class Menu_Setting : MonoBehaviour
{
    public TweenScale _tween_panel;
    
    public Transform _transform_graphic_overlay;
    public UILabel _label_graphic_state;
    
    public Transform _transform_bgm_overlay;
    public UILabel _label_bgm_state;
    
    public Transform _transform_effect_sound_overlay;
    public UILabel _label_effect_sound_state;
    
    public Transform _transform_alarm_overlay;
    public UILabel _label_alarm_state;
    
    public Transform _transform_vibration_overlay;
    public UILabel _label_vibration_state;    

    public UILabel _label_save_data;
    public Transform _transform_btn_save_data;
    public Transform _transform_btn_save_disabled;

    MenuType _menu_type;
    /// <summary>
    /// Looks up the menu type once and caches it; MenuType.Invalid means it has not been looked up
    /// yet.
    /// </summary>
    private MenuType GetCurrentMenuType() { if (_menu_type == MenuType.Invalid) { _menu_type = UISupportAgent.FindMenuType(transform); } return _menu_type; }

    private void Awake()
    {
        Messenger.AddListener("android_google_play_sign_in_canceled", OnAndroidGooglePlaySignInCanceled);
        Messenger.AddListener("android_google_play_sign_in_complete", OnAndroidGooglePlaySignInComplete);
        // Each AddListener here has a matching RemoveListener in OnDestroy with the same event
        // name and handler, so the delegates leave Messenger when this object is destroyed.
        Messenger.AddListener("update_save_data_finished", UpdateSaveDataSuccessfully);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("android_google_play_sign_in_canceled", OnAndroidGooglePlaySignInCanceled);
        Messenger.RemoveListener("android_google_play_sign_in_complete", OnAndroidGooglePlaySignInComplete);
        Messenger.RemoveListener("update_save_data_finished", UpdateSaveDataSuccessfully);
    }

    /// <summary>
    /// The tween is reset before the panel is redrawn, so every open animates from the tween's
    /// start, even if an earlier open left it finished or mid-way.
    /// </summary>
    public void OnActivateMenu()
    {
        PopUpPanel();
        UpdatePanelState();
    }

    private void LoadSettingValue()
    {
    }

    private void PopUpPanel()
    {
        _tween_panel.ResetToBeginning();
        _tween_panel.PlayForward();
    }

    private void UpdatePanelState()
    {
        // The shared settings object is read each time the menu opens, so changes made elsewhere
        // show up. Graphic quality uses its own HIGH/LOW helper, while the four on/off settings
        // share ToggleButtonTap.
        var gamesetting = UserDataManager.instance.user_game_setting;
        ToggleGraphicTap(gamesetting._graphic_high);
        ToggleButtonTap(_transform_bgm_overlay, _label_bgm_state, gamesetting._bgm_on);
        ToggleButtonTap(_transform_effect_sound_overlay, _label_effect_sound_state, gamesetting._effect_sound_on);
        ToggleButtonTap(_transform_alarm_overlay, _label_alarm_state, gamesetting._alarm_on);
        ToggleButtonTap(_transform_vibration_overlay, _label_vibration_state, gamesetting._vibration_on);
        // The save-blocking overlay is restored from GlobalUIAgent's flag, so if a save is still
        // running when the menu reopens, the button stays blocked.
        ToggleSaveButtonBlock(GlobalUIAgent.instance.on_connecting_for_save_to_google);
    }

    public void OnCloseMenu()
    {

    }

    /// <summary>
    /// The overlay's visibility and the ON/OFF text both come from the single btn_on argument, so
    /// the two always agree.
    /// </summary>
    private void ToggleButtonTap(Transform transform_btn_overlay, UILabel label_comp, bool btn_on)
    {
        transform_btn_overlay.gameObject.SetActive(btn_on);
        label_comp.text = btn_on ? "ON" : "OFF";
    }

    private void ToggleGraphicTap(bool btn_on)
    {
        _transform_graphic_overlay.gameObject.SetActive(btn_on);
        _label_graphic_state.text = btn_on ? "HIGH" : "LOW";
    }

    /// <summary>
    /// The save button is shown only when both the internet check and the Google Play check pass.
    /// The label is rewritten only while the button is active, so a hidden button keeps its last
    /// text. The text is one of two localized strings, chosen by whether the saved game is synched.
    /// DelayedBtnUpdate calls this.
    /// </summary>
    private void UpdateBtnSaveDataLabel()
    {
        _transform_btn_save_data.gameObject.SetActive(GooglePlayAgent.IsInternetConnected() && GooglePlayAgent.IsConnectedToGooglePlay());
        if(_transform_btn_save_data.gameObject.activeSelf)
        {
            _label_save_data.text = GooglePlayAgent.IsSynchedWithGooglePlaySavedGame() ? LocalizeAgent.instance.GetTextForUIText(2293) : LocalizeAgent.instance.GetTextForUIText(2292);
        }
    }

    /// <summary>
    /// Shows the disabled cover over the save button while is_active is true, and hides it
    /// otherwise.
    /// </summary>
    private void ToggleSaveButtonBlock(bool is_active)
    {
        _transform_btn_save_disabled.gameObject.SetActive(is_active);
    }

    public void OnClick_BtnConfirm()
    {
        CloseMenu();
    }

    /// <summary>
    /// Plays the click sound, then asks GlobalUIAgent to close this menu's object. OnClick_BtnClose
    /// repeats these same two steps.
    /// </summary>
    private void CloseMenu()
    {
        UISupportAgent.PlayNormalButtonSound();
        GlobalUIAgent.instance.CloseMenu(gameObject);
    }

    public void OnTap_GraphicQuality()
    {
        UISupportAgent.PlayNormalButtonSound();

        // The new value is the negation of the stored one. The label is then redrawn from what
        // UserDataManager holds after the change, not from the local negation. The other tap
        // handlers below follow the same pattern.
        UserDataManager.instance.OnChangeSettingGraphicHigh(!UserDataManager.instance.user_game_setting._graphic_high);

        ToggleGraphicTap(UserDataManager.instance.user_game_setting._graphic_high);
    }

    public void OnTap_Bgm()
    {
        UISupportAgent.PlayNormalButtonSound();

        UserDataManager.instance.OnChangeSettingBgmOn(!UserDataManager.instance.user_game_setting._bgm_on);
        // Music starts or stops by the value read back after the change. Turning it on always
        // plays the lobby_bgm track.
        if(UserDataManager.instance.user_game_setting._bgm_on)
        {
            UISupportAgent.PlayBGM("lobby_bgm");
        }
        else
        {
            AudioController.StopMusic();
        }

        ToggleButtonTap(_transform_bgm_overlay, _label_bgm_state, UserDataManager.instance.user_game_setting._bgm_on);
    }

    public void OnTap_EffectSound()
    {
        UISupportAgent.PlayNormalButtonSound();

        UserDataManager.instance.OnChangeSettingEffectSoundOn(!UserDataManager.instance.user_game_setting._effect_sound_on);

        ToggleButtonTap(_transform_effect_sound_overlay, _label_effect_sound_state, UserDataManager.instance.user_game_setting._effect_sound_on);
    }

    public void OnTap_Alarm()
    {
        UISupportAgent.PlayNormalButtonSound();

        UserDataManager.instance.OnChangeSettingAlarmOn(!UserDataManager.instance.user_game_setting._alarm_on);

        ToggleButtonTap(_transform_alarm_overlay, _label_alarm_state, UserDataManager.instance.user_game_setting._alarm_on);
    }

    public void OnTap_Vibration()
    {
        UISupportAgent.PlayNormalButtonSound();

        UserDataManager.instance.OnChangeSettingVibrationOn(!UserDataManager.instance.user_game_setting._vibration_on);

        ToggleButtonTap(_transform_vibration_overlay, _label_vibration_state, UserDataManager.instance.user_game_setting._vibration_on);
    }

    public void OnClick_BtnSignOut()
    {
    }

    public void OnClick_BtnSaveToGoogle()
    {
        // Without a Google Play connection, a one-button message box with an empty callback is
        // shown and nothing is saved. When connected, the save starts directly, without the
        // confirmation panel that OnClick_SaveData uses.
        if(!GooglePlayAgent.IsConnectedToGooglePlay())
        {
            GlobalUIAgent.instance.OpenMsgbox(delegate { return; }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2455));
            return;
        }
        ProcessSaveCurrentGame();
    }

    public void OnClick_BtnRecoverFromGoogle()
    {
        // Mirrors the save button: if not connected, a message box is shown. Otherwise the
        // auto-save is loaded straight away, with no confirmation step.
        if(!GooglePlayAgent.IsConnectedToGooglePlay())
        {
            GlobalUIAgent.instance.OpenMsgbox(delegate { return; }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2456));
            return;
        }
        ProcessLoadAutoSaveGame();
    }

    public void OnClick_SaveData()
    {
        UISupportAgent.PlayNormalButtonSound();

        // When not connected, a tap starts sign-in and returns. If the user had canceled sign-in
        // before, the tap falls through to the save/load choice instead of prompting again.
        if(!GooglePlayAgent.IsConnectedToGooglePlay() && !GooglePlayAgent.IsUserCanceled())
        {
            GooglePlayAgent.SignIn();
            return;
        }

        // The synch state picks the confirmation: when synched, the panel offers loading the
        // auto-save; otherwise it offers saving the current game.
        if(GooglePlayAgent.IsSynchedWithGooglePlaySavedGame())
        {
            AskPanelDoSomething intent = new AskPanelDoSomething();
            intent.title_name = LocalizeAgent.instance.GetTextForUIText(2293);
            intent.text_description = string.Format("{0} {1}", LocalizeAgent.instance.GetTextForUIText(2305), LocalizeAgent.instance.GetTextForUIText(2306));
            intent.action_funtion = ProcessLoadAutoSaveGame;
            // The ask panel is opened before the intent is broadcast, so its listener can receive
            // the title, the description and the action_funtion to run.
            GlobalUIAgent.instance.OpenMenu(MenuType.Menu_AskPanel, MenuStyle.Floating);
            Messenger<AskPanelDoSomething>.Broadcast("ask_doing_something", intent);
        }
        else
        {
            // This call is made only on the save branch, before the save confirmation is offered.
            GlobalUIAgent.instance.UpdateAppPlayedTime();
            
            AskPanelDoSomething intent = new AskPanelDoSomething();
            intent.title_name = LocalizeAgent.instance.GetTextForUIText(2292);
            intent.text_description = string.Format("{0} {1}", LocalizeAgent.instance.GetTextForUIText(2307), LocalizeAgent.instance.GetTextForUIText(2308));
            intent.action_funtion = ProcessSaveCurrentGame;
            GlobalUIAgent.instance.OpenMenu(MenuType.Menu_AskPanel, MenuStyle.Floating);
            Messenger<AskPanelDoSomething>.Broadcast("ask_doing_something", intent);
        }

    }

    /// <summary>
    /// Sets the shared connecting state before the asynchronous load, and ends it first in the
    /// callback whatever the outcome. On success the menu closes and mission data is reset. On
    /// failure a localized message box is shown and the menu stays open.
    /// </summary>
    private void ProcessLoadAutoSaveGame()
    {
        GlobalUIAgent.instance.OnStartConnectingFromLoadAutoSave();
        GooglePlayAgent.LoadAutoSaveGame(delegate (bool is_success)
        {
            GlobalUIAgent.instance.OnEndConnecting();
            
            if (is_success)
            {
                GlobalUIAgent.instance.RefreshMaxLeagueAndStage();
                GlobalUIAgent.instance.CloseMenu(gameObject);
                GlobalUIAgent.instance.ToggleLoadingAutoSaveDataStateFromMenuSetting(true);                

                // The mission played time is set to one day before now before the mission data and
                // clear flag are reset. For example, a load at noon records noon of the previous
                // day.
                UserDataManager.instance.UpdateMissionPlayedTime(DateTime.Now.AddDays(-1));
                UserDataManager.instance.ResetMissionData();
                UserDataManager.instance.ResetClearMissionFlag();

                return;
            }
            
            GlobalUIAgent.instance.OpenMsgbox(delegate { return; }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2668));
        });
    }
    
    /// <summary>
    /// Listener for update_save_data_finished. It only shows a one-button message box and changes
    /// no state here.
    /// </summary>
    private void UpdateSaveDataSuccessfully()
    {
        GlobalUIAgent.instance.OpenMsgbox(delegate { return; }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2304));
    }

    private void ProcessSaveCurrentGame()
    {
        // The save block starts before the asynchronous save and is cleared in the callback on
        // both outcomes; the overlay is redrawn from the shared flag each time.
        GlobalUIAgent.instance.OnStartConnectingForSaveToGoogle();
        ToggleSaveButtonBlock(GlobalUIAgent.instance.on_connecting_for_save_to_google);
        GooglePlayAgent.AutoSaveGame(delegate (bool is_success)
        {
            if (is_success)
            {
                GlobalUIAgent.instance.OpenMsgbox(delegate { return; }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2309));
            }
            else
            {
                GlobalUIAgent.instance.OpenMsgbox(delegate { return; }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2669));
            }
            GlobalUIAgent.instance.OnEndConnectingForSaveToGoogle();            
            ToggleSaveButtonBlock(GlobalUIAgent.instance.on_connecting_for_save_to_google);
        });
    }

    public void OnClick_BtnClose()
    {
        UISupportAgent.PlayNormalButtonSound();
        GlobalUIAgent.instance.CloseMenu(gameObject);
    }

    private void OnAndroidGooglePlaySignInCanceled()
    {

    }

    private void OnAndroidGooglePlaySignInComplete()
    {
    }

    /// <summary>
    /// Waits until the current frame has finished rendering, then refreshes the save button and its
    /// label.
    /// </summary>
    IEnumerator DelayedBtnUpdate()
    {
        yield return new WaitForEndOfFrame();
        UpdateBtnSaveDataLabel();
    }
    
    /// <summary>
    /// Plays the click sound and opens the coupon menu in Floating style. This menu is not closed
    /// here.
    /// </summary>
    public void OnClick_BtnInputCoupon()
    {
        UISupportAgent.PlayNormalButtonSound();
        GlobalUIAgent.instance.OpenMenu(MenuType.Menu_CouponEvent, MenuStyle.Floating);
    }
}
