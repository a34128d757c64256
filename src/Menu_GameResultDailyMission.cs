/*
 * Shows the result screen after a daily mission game and runs the bookkeeping that follows it.
 * OnActivateMenu pushes the menu type and starts DelayedProcessGameResult, which reads the stage
 * and game record, shows the win or lose panel with its buttons hidden, then runs one step per
 * frame: analytics, mission clear count, the daily mission reward, achievements, stage data, the
 * stage reward and play time. Only after those steps does it fill the chosen panel. The win and
 * lose panels each have their own set of fields and fill methods. The three buttons close the
 * result panel, set which menu GlobalUIAgent should show next, and then leave through
 * InGameMain.Inst.GoToLobby.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using ZaltaRix.SoccerKingLeague.Common.TableObject.Content;

public class Menu_GameResultDailyMission : MonoBehaviour
{
	/// <summary>
	/// Fields up to the blank line belong to the win panel and are filled by UpdateWinPanel and the
	/// methods it calls.
	/// </summary>
	public Transform _transform_win_panel = null;
	public Transform _tranfsorm_win_label = null;
	public UILabel _label_condition_mission = null;
	public UILabel _label_coin_from_play = null;
	public UILabel _label_coin_from_win_reward = null;
	public UILabel _label_no_damage_bonus_title = null;
	public UILabel _label_no_damage_time_bonus = null;
	public Transform _transform_team_doctor_buff = null;
	public UILabel _label_reward_coin_count = null;
	public UITexture _texture_reward_item = null;
	public UILabel _label_reward_item_name = null;
	public UILabel _label_reward_item_count = null;
	public Transform _transform_btn_set = null;

	/// <summary>
	/// The lose panel has a matching set of fields, marked by the "_in_lose" suffix, which only the
	/// lose-side methods write.
	/// </summary>
	public Transform _transform_lose_panel = null;
	public Transform _transform_lose_label = null;
	public UILabel _label_condition_mission_in_lose = null;
	public UILabel _label_coin_from_play_in_lose = null;
	public UILabel _label_coin_from_win_reward_in_lose = null;
	public UILabel _label_no_damage_bonus_title_in_lose = null;
	public UILabel _label_no_damage_time_bonus_in_lose = null;
	public Transform _transform_team_doctor_buff_in_lose = null;
	public UILabel _label_reward_coin_count_in_lose = null;
	public UITexture _texture_reward_item_in_lose = null;
	public UILabel _label_reward_item_name_in_lose = null;
	public UILabel _label_reward_item_count_in_lose = null;
	public Transform _transform_btn_set_in_lose = null;

	MenuType _menu_type;

	/// <summary>
	/// The menu type is looked up once from the hierarchy and cached; Invalid doubles as "not
	/// looked up yet".
	/// </summary>
	MenuType GetCurrentMenuType()
	{
		if(_menu_type == MenuType.Invalid)
		{
			_menu_type = UISupportAgent.FindMenuType(transform);
		}

		return _menu_type;
	}

	void Awake()
	{
		// Registering here lets a broadcast take the same return-to-lobby path as the button.
		// OnDestroy removes the listener so a destroyed menu is not called.
		Messenger.AddListener("return_custom_mission_result_to_lobby", OnClick_BtnReturnToMain);
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener("return_custom_mission_result_to_lobby", OnClick_BtnReturnToMain);
	}
	
	void OnEnable()
	{
		// Both panels are hidden on enable so no earlier result shows before the coroutine picks
		// one.
		RemoveAllGamePanel();
	}
	
	public void OnActivateMenu()
	{
		GlobalUIAgent.instance.PushUIMenu(GetCurrentMenuType());
		
		StartCoroutine(DelayedProcessGameResult());
	}
	
	IEnumerator DelayedProcessGameResult()
	{
		UISupportAgent.ResetConsumableItemAfterGamePlay();
		
		UISupportAgent.UpdateFreeLeasePlayerConditionAtGameResult();
		
		TableStage table_stage = UISupportAgent.GetTableStage(GlobalUIAgent.instance.selected_stage_id);
		GameRecord game_record = UISupportAgent.GetGameRecordFromUserInfo();
		// This flag picks the panel, which button set is hidden, whether mission clear and daily
		// reward handling runs, and which fill path is used at the end.
		bool win_game = game_record.is_clear_game;
		
		ToggleGamePanel(win_game);
		
		// The buttons of the shown panel stay hidden while the steps below run. On a win they
		// return after the stamp animation, and on a loss at the end of UpdateLosePanel.
		DeactivateBtnSet(win_game);
		
		// Each WaitForEndOfFrame ends the current frame's work, so the following steps run in
		// successive frames rather than all in one.
		yield return new WaitForEndOfFrame();
		
		GoogleAnalytics.ActionGameResult(win_game, game_record.winning_point);
		
		yield return new WaitForEndOfFrame();
		
		if(win_game == true)
		{
			UserDataManager.instance.AddMissionClearCount(table_stage.stage_id);
			
			int index_difficulty = -1;
			// The daily reward block runs only when the helper returns true. The reward table is
			// found from index_difficulty, stored in GlobalUIAgent, added to user data, and then
			// that difficulty is marked as newly cleared.
			if(UISupportAgent.IsAllClearedDailyMissionAtThisDifficultyAtTodayFirst(table_stage.stage_id, out index_difficulty).Equals(true))
			{
				GlobalUIAgent.instance.OnCompletedNewlyDailyMission();
				TableMissionreward table_mission_reward = UISupportAgent.GetTableMissionReward(UISupportAgent.GetRewardMissionStageIdAsDifficultyIndex(index_difficulty));
				GlobalUIAgent.instance.UpdateTableMissionRewardNewlyCompleted(table_mission_reward);
				UISupportAgent.UpdateRewardForDailyMissionClearToUserData(table_mission_reward);
				
				UISupportAgent.UpdateNewDailyMissionClearAtIndexDifficulty(index_difficulty);
			}
		}
		
		// Achievement data is saved before completion is checked, and both happen before the lists
		// and increments are sent to Google Play.
		AchieveAgent.SaveGameDataForAchievementFromGameResult(table_stage, game_record, GlobalUIAgent.instance.on_mission_mode);
		
		yield return new WaitForEndOfFrame();
		
		AchieveAgent.CheckAchieveCompletionInGameResult();
		
		yield return new WaitForEndOfFrame();

		UISupportAgent.RecordStageDataToUserData(table_stage, game_record, GlobalUIAgent.instance.on_mission_mode);

		yield return new WaitForEndOfFrame();

		UISupportAgent.UpdateStageReward(table_stage, game_record, win_game, GlobalUIAgent.instance.on_mission_mode, false);

		yield return new WaitForEndOfFrame();
		
		AchieveAgent.SendListAchievementToGooglePlay();

		yield return new WaitForEndOfFrame();
		
		AchieveAgent.SendIncrementAchievementToGooglePlayInGameResult();

		yield return new WaitForEndOfFrame();

		UISupportAgent.UpdatePlayTime(game_record.clear_time);

		// The panel is filled last, after play time is recorded, using the same stage and record
		// read at the start.
		if(win_game.Equals(true))
		{
			UpdateWinPanel(table_stage, game_record);
		}
		else
		{
			UpdateLosePanel(table_stage, game_record);
		}
	}
	
	public void OnCloseMenu()
	{
		// An ad may be shown on close, but only for players for whom HavePaidInCash is false and
		// only when one is ready.
		if(!UISupportAgent.HavePaidInCash())
		{
			if(AdsAgent.instance.IsAdsReady(AdsPlace.OnNextStage).Equals(true))
			{
				AdsAgent.instance.TryShowAds(AdsPlace.OnNextStage);
			}
		}
	}

	void ToggleGamePanel(bool win_game)
	{
		// Exactly one of the two panels ends up active.
		_transform_win_panel.gameObject.SetActive(win_game);
		_transform_lose_panel.gameObject.SetActive(!win_game);
	}
	
	void RemoveAllGamePanel()
	{
		_transform_win_panel.gameObject.SetActive(false);
		_transform_lose_panel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Plays the crowd sound, fills the labels, then starts the stamp animation that finally brings
	/// back the buttons.
	/// </summary>
	void UpdateWinPanel(TableStage table_stage, GameRecord game_record, bool first_win = true)
	{
		UISupportAgent.PlayCrowdWinSound();

		UpdateWinPlaySummary(game_record);

		UpdateWinGameResult(table_stage, game_record, first_win);
		
		StartCoroutine(DoWinPanelAction());
	}

	IEnumerator DoWinPanelAction()
	{
		StampWinLabel();
		
		// After the stamp has played for 0.25 s, the label's scale is set to one and the buttons
		// appear. The label ends at full size whatever the tween's progress.
		yield return new WaitForSeconds(0.25f);
		
		AdjustWinLabelSize();
		
		ToggleWinPanelBtnSet(true);
	}

	void StampWinLabel()
	{
		_tranfsorm_win_label.gameObject.SetActive(true);
		TweenScale tween = _tranfsorm_win_label.GetComponent<TweenScale>();
		// Resetting before PlayForward makes the stamp replay from its start each time the panel
		// opens.
		tween.ResetToBeginning();
		tween.PlayForward();
	}

	void AdjustWinLabelSize()
	{
		_tranfsorm_win_label.localScale = Vector3.one;
	}

	void DisableAllWinPanelComponent()
	{
	}
	
	void UpdateWinPlaySummary(GameRecord game_record)
	{
	}
	
	/// <summary>
	/// Looks up the custom mission, gets the reward item id and count through out parameters, and
	/// loads that item's table. Its labels are filled from all three.
	/// </summary>
	void UpdateWinGameResult(TableStage table_stage, GameRecord game_record, bool first_win = true)
	{
		TableCustommission table_custom_mission = UISupportAgent.GetTableCustomMission(table_stage.custom_mission_id);
		int reward_item_id, reward_item_count;
		UISupportAgent.GetRewardItemForDailyMissionClear(table_stage, out reward_item_id, out reward_item_count);
		TableItem table_item = UISupportAgent.GetTableItem(reward_item_id);
		
		UpdateGameCondition(table_custom_mission);

		UpdateWinGameCoin(table_stage, game_record, true);
		UpdateGameReward(table_stage, game_record, table_item, reward_item_count);
	}
	
	void UpdateGameCondition(TableCustommission table_custom_mission)
	{
		// The localized mission text is used as a format string with the success count as {0}.
		// "n0" adds group separators, so 1500 becomes "1,500" under an English culture.
		_label_condition_mission.text = string.Format(LocalizeAgent.instance.GetTextForMission(table_custom_mission.ui_condition_name), table_custom_mission.succecss_condition_num.ToString("n0"));
	}
	
	void UpdateWinGameCoin(TableStage table_stage, GameRecord game_record, bool win_game)
	{
		TableReward table_reward = UISupportAgent.GetTableReward(table_stage.reward_id);
		_label_coin_from_play.text = GetTextAboutCoinReward(table_reward, game_record);
		_label_coin_from_win_reward.text = GetTextAboutCoinFromWinGameReward(table_reward, win_game);

		string no_damage_title_text, time_no_damage_dribble_text;
		// The helper returns both no-damage texts through out parameters, and they go straight to
		// the labels.
		UISupportAgent.GetNoDamageDribbleTimeRewardText(game_record, win_game, out no_damage_title_text, out time_no_damage_dribble_text);
		_label_no_damage_bonus_title.text = no_damage_title_text;
		_label_no_damage_time_bonus.text = time_no_damage_dribble_text;
	}
	
	string GetTextAboutCoinReward(TableReward table_reward, GameRecord game_record)
	{
		// The format gives, for example, a play reward of 1200 and get_coin_count of 35 as
		// "+1,200(35)".
		return string.Format("+{0:n0}({1})", UISupportAgent.GetCoinFromGamePlay(table_reward, game_record), game_record.get_coin_count);
	}
	
	string GetTextAboutCoinFromWinGameReward(TableReward table_reward, bool win_game)
	{
		// A win shows "+" with the win reward amount, and a loss shows "-".
		return (win_game.Equals(true)) ? string.Format("+{0:n0}", UISupportAgent.GetCoinRewardFromWinGame(table_reward)) : "-";
	}
	
	void UpdateGameReward(TableStage table_stage, GameRecord game_record, TableItem table_item, int reward_item_count)
	{
		_transform_team_doctor_buff.gameObject.SetActive(UISupportAgent.IsCoinBuffFromTeamDoctor());

		// The third argument is true here and false on the lose panel, so the total coin is asked
		// for as a win or as a loss.
		_label_reward_coin_count.text = UISupportAgent.GetTotalCoinFromGame(table_stage, game_record, true, false).ToString("n0");
		_texture_reward_item.mainTexture = UISupportAgent.LoadDisposableItemIcon(table_item);
		_label_reward_item_name.text = LocalizeAgent.instance.GetTextForItem(table_item.name_id);
		_label_reward_item_count.text = reward_item_count.ToString();
	}
	
	/// <summary>
	/// Hides only the button set of the panel about to be shown.
	/// </summary>
	void DeactivateBtnSet(bool win_game)
	{
		if(win_game.Equals(true))
		{
			ToggleWinPanelBtnSet(false);
		}
		else
		{
			ToggleLosePanelBtnSet(false);
		}
	}
	
	void ToggleWinPanelBtnSet(bool is_active)
	{
		_transform_btn_set.gameObject.SetActive(is_active);
	}
	
	void ToggleLosePanelBtnSet(bool is_active)
	{
		_transform_btn_set_in_lose.gameObject.SetActive(is_active);
	}
	
	void UpdateLosePanel(TableStage table_stage, GameRecord game_record)
	{
		
		UISupportAgent.PlayCrowdLoseSound();
		
		UpdateLosePlaySummary(game_record);
		
		UpdateLoseGameResult(table_stage, game_record);
		
		// Unlike the win side, the lose buttons appear right after the labels are filled, with no
		// animation delay.
		ToggleLosePanelBtnSet(true);
	}
	
	void UpdateLosePlaySummary(GameRecord game_record)
	{
	}
	
	void UpdateLoseGameResult(TableStage table_stage, GameRecord game_record)
	{
		TableCustommission table_custom_mission = UISupportAgent.GetTableCustomMission(table_stage.custom_mission_id);
		int reward_item_id, reward_item_count;
		UISupportAgent.GetRewardItemForDailyMissionClear(table_stage, out reward_item_id, out reward_item_count);
		TableItem table_item = UISupportAgent.GetTableItem(reward_item_id);

		UpdateGameConditionInLose(table_custom_mission);

		// Passing false makes the win reward label show "-" and the no-damage texts be asked for
		// as a loss.
		UpdateLoseGameCoin(table_stage, game_record, false);
		UpdateGameRewardInLose(table_stage, game_record, table_item, reward_item_count);
	}
	
	void UpdateGameConditionInLose(TableCustommission table_custom_mission)
	{
		_label_condition_mission_in_lose.text = string.Format(LocalizeAgent.instance.GetTextForMission(table_custom_mission.ui_condition_name), table_custom_mission.succecss_condition_num.ToString("n0"));
	}
	
	void UpdateLoseGameCoin(TableStage table_stage, GameRecord game_record, bool win_game)
	{
		TableReward table_reward = UISupportAgent.GetTableReward(table_stage.reward_id);
		_label_coin_from_play_in_lose.text = GetTextAboutCoinReward(table_reward, game_record);
		_label_coin_from_win_reward_in_lose.text = GetTextAboutCoinFromWinGameReward(table_reward, win_game);

		string no_damage_title_text, time_no_damage_dribble_text;
		UISupportAgent.GetNoDamageDribbleTimeRewardText(game_record, win_game, out no_damage_title_text, out time_no_damage_dribble_text);
		_label_no_damage_bonus_title_in_lose.text = no_damage_title_text;
		_label_no_damage_time_bonus_in_lose.text = time_no_damage_dribble_text;
	}
	
	void UpdateGameRewardInLose(TableStage table_stage, GameRecord game_record, TableItem table_item, int reward_item_count)
	{
		_transform_team_doctor_buff_in_lose.gameObject.SetActive(UISupportAgent.IsCoinBuffFromTeamDoctor());

		_label_reward_coin_count_in_lose.text = UISupportAgent.GetTotalCoinFromGame(table_stage, game_record, false, false).ToString("n0");
		_texture_reward_item_in_lose.mainTexture = UISupportAgent.LoadDisposableItemIcon(table_item);
		_label_reward_item_name_in_lose.text = LocalizeAgent.instance.GetTextForItem(table_item.name_id);
		// The lose panel shows the reward item's icon and name but "-" in place of its count.
		_label_reward_item_count_in_lose.text = "-";
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Plays the sound, shows the tip and ends mission mode if it is on. It then closes the result
	/// panel and sets the lobby as the next menu before leaving the game scene.
	/// </summary>
	public void OnClick_BtnReturnToMain()
	{
		UISupportAgent.PlayNextButtonSound();

		GlobalUIAgent.instance.OnShowGameTipForInGameToOutGame();

		if(GlobalUIAgent.instance.on_mission_mode.Equals(true))
		{
			// Only this button ends mission mode. Retry and Continue leave it as it is.
			GlobalUIAgent.instance.OnEndMissionMode();
		}

		GlobalUIAgent.instance.CloseResultPanel(gameObject);
		
		GlobalUIAgent.instance.SetMenuToLobby();
		InGameMain.Inst.GoToLobby();
	}
	
	public void OnClick_BtnRetry()
	{
		UISupportAgent.PlayNextButtonSound();

		GlobalUIAgent.instance.OnShowGameTipForInGameToOutGame();

		GlobalUIAgent.instance.CloseResultPanel(gameObject);
		
		// The locker room analytics event is sent from the selected stage before the menu is set
		// to game ready in mission.
		SendActionEnterLockerRoom();
		
		GlobalUIAgent.instance.SetMenuToGameReadyInMission();
		InGameMain.Inst.GoToLobby();
	}
	
	public void OnClick_BtnContinue()
	{
		UISupportAgent.PlayNextButtonSound();

		GlobalUIAgent.instance.OnShowGameTipForInGameToOutGame();

		GlobalUIAgent.instance.CloseResultPanel(gameObject);

		GlobalUIAgent.instance.SetMenuToDailyMission();
		InGameMain.Inst.GoToLobby();
	}
	
	void SendActionEnterLockerRoom()
	{
		TableStage table_stage = UISupportAgent.GetTableStage(GlobalUIAgent.instance.selected_stage_id);
		int league_index, stage_index;
		GetLeagueAndStageIndex(table_stage, out league_index, out stage_index);
		
		GoogleAnalytics.ActionEnterLockerRoom(GameUIAction.ClickEnterLockerRoom, league_index, stage_index);
	}

	/// <summary>
	/// For a normal stage, league_index is the league's sort_index and stage_index is the stage's
	/// sort_index modulo 100, so 305 gives 5. Any other stage gets league 0 and its full
	/// sort_index.
	/// </summary>
	void GetLeagueAndStageIndex(TableStage table_stage, out int league_index, out int stage_index)
	{
		if(UISupportAgent.IsThisStageNormalStage(table_stage).Equals(true))
		{
			TableLeague table_league = UISupportAgent.GetTableLeague(table_stage.league_id);
			
			league_index = table_league.sort_index;
			stage_index = table_stage.sort_index % 100;
		}
		else
		{
			league_index = 0;
			stage_index = table_stage.sort_index;
		}
	}
}
