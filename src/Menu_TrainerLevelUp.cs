/*
 * Runs the trainer level-up dialog, which has an ask panel and a success panel, one active at a
 * time. On activation it shows the ask panel with a scale tween and fills it from the trainer
 * whose id is stored as trainer_focused on GlobalUIAgent. Confirming levels up the trainer,
 * deducts the price and switches to the success panel. It then broadcasts success_trainer_levelup
 * with the trainer id. The cancel and close buttons both close the menu.
 */
using UnityEngine;

public class Menu_TrainerLevelUp : MonoBehaviour {
    public TweenScale _tween_ask_level_up_panel;
    public Transform _transform_levelup_panel;
    public UILabel _label_sub_title;
    public UITexture _texture_trainer_image;
    public UILabel _label_current_ability;
    public UILabel _label_next_ability;
    public UISprite _sprite_buying_means;
    public UILabel _label_price;

    public Transform _transform_success_levelup_panel;
    public UILabel _label_sub_title_at_success_panel;
    public UITexture _texture_trainer_image_at_success_panel;
    public UILabel _label_ability_at_success_panel;

    #region Member functions of MonoBehaviour
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
    }
    #endregion

    #region Functions for Menu
    public void OnActivateMenu() {
        ToggleTrainerLevelUpPanel(true);

        PopUpAskTrainerLevelUpPanel();
        UpdateTrainerLevelUpPanel();
    }

    /// <summary>
    /// Activates one panel and deactivates the other: true shows the ask panel, false shows the
    /// success panel.
    /// </summary>
    private void ToggleTrainerLevelUpPanel(bool is_asking_levelup) {
        _transform_levelup_panel.gameObject.SetActive(is_asking_levelup);
        _transform_success_levelup_panel.gameObject.SetActive(!is_asking_levelup);
    }

    private void PopUpAskTrainerLevelUpPanel() {
        // Resetting before PlayForward makes the scale tween replay from its start each time the
        // menu opens.
        _tween_ask_level_up_panel.ResetToBeginning();
        _tween_ask_level_up_panel.PlayForward();
    }

    private void UpdateTrainerLevelUpPanel() {
        // The trainer's table row and the player's trainer data are both looked up by the focused
        // id.
        int trainer_id = GlobalUIAgent.instance.trainer_focused;
        ZaltaRix.SoccerKingLeague.Common.TableObject.TableTrainer table_trainer = ZaltaRix.UISupportAgent.GetTableTrainer(trainer_id);
        ZaltaRix.TrainerData trainer_data = ZaltaRix.UISupportAgent.GetTrainerData(trainer_id);

        UpdateTrainerBasicInfo(table_trainer);
        UpdateTrainerLevelUpState(table_trainer, trainer_data);
    }

    private void UpdateTrainerBasicInfo(ZaltaRix.SoccerKingLeague.Common.TableObject.TableTrainer table_trainer) {
        // UI text 2132 is used as a format string, with the trainer's localized name filling {0}.
        _label_sub_title.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2132), LocalizeAgent.instance.GetTextForTrainer(table_trainer.name_id));
        _texture_trainer_image.mainTexture = ZaltaRix.UISupportAgent.LoadTrainerIcon(table_trainer);
    }

    private void UpdateTrainerLevelUpState(ZaltaRix.SoccerKingLeague.Common.TableObject.TableTrainer table_trainer, ZaltaRix.TrainerData trainer_data) {
        _label_current_ability.text = string.Empty;
        _label_next_ability.text = string.Empty;

        _sprite_buying_means.spriteName = "btn_icon_coin";
        _label_price.text = "0";
    }

    private bool IsEnoughForLevelUp() {
        return true;
    }

    /// <summary>
    /// Levels up the trainer data first, then deducts the price. Because is_coin is true, only the
    /// coin branch runs and broadcasts update_coin.
    /// </summary>
    private void OnDemandLevelUpTrainer(ZaltaRix.SoccerKingLeague.Common.TableObject.TableTrainer table_trainer, ZaltaRix.TrainerData trainer_data) {
        ZaltaRix.UISupportAgent.LevelUpTrainerData(table_trainer, trainer_data);

        bool is_coin = true;
        bool is_cash = false;
        int price = 0;

        if(is_coin) {
            UserDataManager.instance.RemoveCoin(price);
            ZaltaRix.Messenger.Broadcast("update_coin");
        } else if(is_cash) {
            UserDataManager.instance.RemoveCash(price);
            ZaltaRix.Messenger.Broadcast("update_cash");
        }
    }

    private void UpdateSuccessLevelUpPanel(ZaltaRix.SoccerKingLeague.Common.TableObject.TableTrainer table_trainer) {
        _label_sub_title_at_success_panel.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2132), LocalizeAgent.instance.GetTextForTrainer(table_trainer.name_id));
        _texture_trainer_image_at_success_panel.mainTexture = ZaltaRix.UISupportAgent.LoadTrainerIcon(table_trainer);
        _label_ability_at_success_panel.text = string.Empty;
    }

    public void OnCloseMenu() {

    }
    #endregion

    #region Public functions
    public void OnClick_BtnCancealLevelUp() {
        CloseThisPanel();
    }

    /// <summary>
    /// Fetches the table row and trainer data again by the focused id, so the values match what the
    /// ask panel showed. It then levels up and pays, switches to the success panel, fills it, and
    /// broadcasts.
    /// </summary>
    public void OnClick_BtnConfirmLevelUp() {
        if(!IsEnoughForLevelUp()) {
            return;
        }

        int trainer_id = GlobalUIAgent.instance.trainer_focused;
        ZaltaRix.SoccerKingLeague.Common.TableObject.TableTrainer table_trainer = ZaltaRix.UISupportAgent.GetTableTrainer(trainer_id);
        ZaltaRix.TrainerData trainer_data = ZaltaRix.UISupportAgent.GetTrainerData(trainer_id);

        OnDemandLevelUpTrainer(table_trainer, trainer_data);
        ToggleTrainerLevelUpPanel(false);

        UpdateSuccessLevelUpPanel( table_trainer );
        // The broadcast carries the focused trainer id as an int.
        ZaltaRix.Messenger<int>.Broadcast("success_trainer_levelup", GlobalUIAgent.instance.trainer_focused);
    }

    public void OnClick_ClosePanel() {
        CloseThisPanel();
    }

    /// <summary>
    /// Both the cancel and close buttons end here.
    /// </summary>
    private void CloseThisPanel() {
        GlobalUIAgent.instance.CloseMenu(this.gameObject);
    }
    #endregion
}
