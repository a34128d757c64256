/*
 * Shows a prompt offering to load an auto-saved game from a snapshot's metadata. The
 * "called_ask_loading_save_file" message supplies the metadata to Create, which fills in the
 * played time and starts downloading the cover image. Confirm starts the load behind a connecting
 * indicator, and Cancel records the refusal. Both buttons then close the menu.
 */
using UnityEngine;
using System.Collections;
using ZaltaRix;


public class Menu_LoadAutoSaveData : MonoBehaviour
{
    private GP_SnapshotMeta _save_data_meta;

    public UITexture _texture_screen_shot;
    public UILabel _label_time;

    void Awake()
    {
        // Subscribing in Awake and unsubscribing in OnDestroy keeps Create reachable for the whole
        // life of this object, including while it is inactive.
        Messenger<GP_SnapshotMeta>.AddListener("called_ask_loading_save_file", Create);
    }

    void OnDestroy()
    {
        Messenger<GP_SnapshotMeta>.RemoveListener("called_ask_loading_save_file", Create);
    }

    public void Create(GP_SnapshotMeta save_data_meta)
    {
        _save_data_meta = save_data_meta;

        // Days are folded into the hour field. For example, 1 day, 2 hours, 5 minutes and 7
        // seconds is shown as "26:05:07".
        var played_time = UISupportAgent.ConvertSecondsToDateTime(save_data_meta.TotalPlayedTime);
        _label_time.text = string.Format("{0}:{1:d2}:{2:d2}", played_time.Days * 24 + played_time.Hours, played_time.Minutes, played_time.Seconds);
        StartCoroutine(DrawSnapShotTexture(save_data_meta.CoverImageUrl));
    }

    IEnumerator DrawSnapShotTexture(string url)
    {
        // The coroutine yields until the download finishes, then applies the texture.
        var www = new WWW(url);
        yield return www;
        _texture_screen_shot.mainTexture = www.texture;
    }

    public void OnActivateMenu()
    {

    }

    public void OnCloseMenu()
    {

    }

    public void OnClick_BtnConfirm()
    {
        ProcessLoadAutoSaveGame();
        CloseMenu();
    }

    public void OnClick_BtnCancel()
    {
        DismissAutoSave();
        CloseMenu();
    }

    private void CloseMenu()
    {
        UISupportAgent.PlayNormalButtonSound();
        GlobalUIAgent.instance.CloseMenu(this.gameObject);
    }

    private void ProcessLoadAutoSaveGame()
    {
        GlobalUIAgent.instance.OnStartConnecting(false);
        // The callback ends the connecting indicator and flips the loading state whether or not
        // the load succeeded, because is_success is not checked.
        GooglePlayAgent.LoadAutoSaveGame((bool is_success) =>
        {
            GlobalUIAgent.instance.OnEndConnecting();
            GlobalUIAgent.instance.ToggleLoadingAutoSaveDataStateFromPopup(true);
        });
    }

    private void DismissAutoSave()
    {
        UISupportAgent.RecordRejectionToLoadAutoSaveFromBackupData();
    }

    void UpdateSaveDataSuccessfully()
    {
        GlobalUIAgent.instance.OpenMsgbox(delegate { }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(UIText.UI_TXT_SAVED_DATA_UPDATE_COMPLETED));
    }
}
