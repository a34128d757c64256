/*
 * Runs the stage-selection menu for one league. On activation it registers its menu type and waits
 * until GlobalUIAgent reports no connection in progress. It then plays the header and stage-info
 * slide-in tweens, fills the league title and shows or hides pooled stage and road objects to
 * match the league's stage list. Finally it scrolls the view to the selected stage. _list_stage_id
 * mirrors the order of the pooled slots so a stage id can be turned into an index into
 * _list_stage_comp and _list_stage_script, and id 0 means no selection throughout. While the panel
 * tween runs, detail text is cleared and its typing is reserved in _action_typing_reserved, which
 * OnFinishedPanelTweenAction runs later; when a move-next-stage action is pending,
 * DoActionForOpenNewStage plays the scroll-and-effect sequence instead of a plain scroll.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common.Utility;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class Menu_SelectStage : MonoBehaviour
{
		#region Field of transition action
		/// <summary>
		/// Deferred UpdateStageInfo call. It is set while the panel tween runs, invoked by
		/// OnFinishedPanelTweenAction, and cleared by UpdateStageInfo itself.
		/// </summary>
		LetterTypingActionInSelectStage _action_typing_reserved;
		/// <summary>
		/// Raised by DoActionWhilePanelActivating and lowered by OnFinishedPanelTweenAction;
		/// UpdateSelectedStage reads it to decide whether details are typed now or deferred.
		/// </summary>
		bool _is_panel_on_tween_action;
		#endregion

		#region Field
		public UIScrollView _scroll_view;
		/// <summary>
		/// GetTargetPosition chooses between the forward, center and backward anchors by slot
		/// index, and DoActionForOpenNewStage uses only the center one.
		/// </summary>
		public Transform _transform_focusing_target_forward;
		public Transform _transform_focusing_target_center;
		public Transform _transform_focusing_target_backward;
		public Transform _transform_header;
		public UILabel _label_league_title;
		/// <summary>
		/// Pooled stage slots in display order. Slot i here, entry i of _list_stage_script and
		/// entry i of _list_stage_id all describe the same stage.
		/// </summary>
		public List<GameObject> _list_stage_comp;
		/// <summary>
		/// Road i-1 sits between stage slot i-1 and slot i, so it is toggled together with stage
		/// slot i.
		/// </summary>
		public List<GameObject> _list_road_comp;
		/// <summary>
		/// Stage ids of the shown league in slot order. Slots beyond the league's size are padded
		/// with 0, and the list never shrinks.
		/// </summary>
		private List<int> _list_stage_id = new List<int> ();
		private List<StageComponent> _list_stage_script = new List<StageComponent> ();
		#endregion

		#region Field UI
		MenuType _menu_type;
		public Transform _transform_stage_info;
		public UITexture _texture_stage_emblem;
		public UITexture _texture_national_emblem;
		public UILabel _label_stage_name;
		public Transform _transform_clear_info;
		/// <summary>
		/// UpdateStageClearState activates the first clear_rank stars and hides the rest.
		/// </summary>
		public Transform[] _transform_clear_star;
		public UILabel _label_clear_stage;
		public UILabel _label_stage_index;
		public UILabel _label_stage_type;
		public UILabel _label_winning_condition;
		public UILabel _label_time_limit;
		public UILabel _label_stage_record;
		public UILabel _label_stage_record_value;
		public UISprite _sprite_btn_game_ready;
		#endregion

		#region Local Method
		MenuType GetCurrentMenuType ()
		{
			// Resolved lazily on first use and cached, since Invalid is the only value that triggers
			// a lookup.
			if (_menu_type == MenuType.Invalid) {
				_menu_type = UISupportAgent.FindMenuType (transform);
			}
			return _menu_type;
		}
		#endregion
    
	#region Menu Control
		/// <summary>
		/// Sets the analytics view, pushes this menu on GlobalUIAgent, then leaves the rest to a
		/// coroutine so it can wait for any connection to finish.
		/// </summary>
		public void OnActivateMenu ()
		{
				// Analytics - GA
				GoogleAnalytics.SetView (GameView.SelectStage);

				GlobalUIAgent.instance.PushUIMenu (GetCurrentMenuType ());
				StartCoroutine (OnDelayedActivationMenu ());
		}

		IEnumerator OnDelayedActivationMenu ()
		{
				// Polls once per frame, so nothing below runs while GlobalUIAgent reports a
				// connection in progress.
				while (GlobalUIAgent.instance.on_connecting) {
						yield return new WaitForEndOfFrame ();
				}

				// 화면 전환 이후 실행되어야 함 => 트위닝과의 시간차 보정 로직 필요
				StartCoroutine (DoActionWhilePanelActivating (0.1f));

				// The tween coroutine yields one frame before raising _is_panel_on_tween_action,
				// so this call runs before that flag is raised by this activation.
				UpdateSelectStagePanelAsDefault ();
		}

		/// <summary>
		/// Staggers the two slide tweens: the header starts, the stage-info panel starts
		/// time_interval later (0.1 s from the caller), and after a further 0.2 s the tween phase
		/// is declared over. That is about 0.3 s plus one frame in total.
		/// </summary>
		IEnumerator DoActionWhilePanelActivating (float time_interval)
		{
				yield return null;

				// tween component
				TweenPosition header_tween = _transform_header.GetComponent<TweenPosition> ();
				// tween component
				TweenPosition stage_info_tween = _transform_stage_info.GetComponent<TweenPosition> ();

				_is_panel_on_tween_action = true;

				// 트위닝 처음 상태로 리셋
				header_tween.ResetToBeginning ();
				// 트위닝 처음 상태로 리셋
				stage_info_tween.ResetToBeginning ();

				// 트위닝 1
				header_tween.PlayForward ();
				yield return new WaitForSeconds (time_interval);

				// 트위닝 2
				stage_info_tween.PlayForward ();
				yield return new WaitForSeconds (0.2f);

				OnFinishedPanelTweenAction ();
		}

		/// <summary>
		/// Lowers the tween flag and runs any reserved detail typing. The reserved call gets the
		/// table row and save data of the stage selected at this moment, not at the time of
		/// reservation.
		/// </summary>
		public void OnFinishedPanelTweenAction ()
		{
				_is_panel_on_tween_action = false;

				// 메뉴 전환 후 스테이지 기본 정보 노출 전에 창을 전환한 경우,
				// 마지막 시점에 기본 정보 표시를 처리하기 위함
				if (_action_typing_reserved != null) {
						int selected_stage_id = GlobalUIAgent.instance.selected_stage_id;
						TableStage table_stage = UISupportAgent.GetTableStage (selected_stage_id);
						StageData stage_data = UISupportAgent.GetStageData (selected_stage_id);

						_action_typing_reserved (table_stage, stage_data);
				}
		}
		#endregion

		// default => condition for showing menu.
		void UpdateSelectStagePanelAsDefault ()
		{
				// 앞서 선택했던 리그가 있으면 해당 리그를 업데이트
				int current_league_id = GlobalUIAgent.instance.selected_league_id;
				// The stage components are refreshed before any index lookup below, because that
				// refresh rewrites _list_stage_id.
				UpdateLeagueTitle (current_league_id);
				UpdateStageComponents (current_league_id);

				int current_stage_id = GlobalUIAgent.instance.selected_stage_id;
				// When this flag is set, the highest playable stage of the league replaces the
				// selection and is written back, so later reads of selected_stage_id agree with
				// it.
				if (GlobalUIAgent.instance.select_stage_playable_max) {
						current_stage_id = UISupportAgent.GetMaxPlayableStageAtSelectedLeague (current_league_id);
						GlobalUIAgent.instance.SetSelectedStage (current_stage_id);
				}
				// 이벤트 처리로 스테이지 하이라이팅을 넘긴 경우 예약
				if (!GlobalUIAgent.instance.on_action_to_move_next_stage) {
						// 현재 interval이 선택된 Stage를 가리키도록 처리
						ToggleStageSelectedMark (current_stage_id, true);
				}

				// 이벤트 처리로 스테이지 중심 이동이 필요한 상황
				if (GlobalUIAgent.instance.on_action_to_move_next_stage) {
						// The open-new-stage sequence does its own scrolling and highlights the
						// selected stage at its end, which is why the highlight above is skipped
						// in this case.
						StartCoroutine (DoActionForOpenNewStage ());
				} else {
						// Skipped when no stage is selected (id 0), which would give -1 or an
						// unused zero slot in GetVectorForSelectedStageComponent.
						if (!IsStageEmpty (current_stage_id)) {
								int stage_index = GetStageIndexFromStageList (current_stage_id);
								MoveScrollViewToTargetFocusing (GetVectorForSelectedStageComponent (stage_index), stage_index);
						}
				}

				// 상세 정보 업데이트
				UpdateSelectedStage (current_stage_id);
				// The start button tint follows whether GlobalUIAgent holds a non-zero stage id.
				RefreshStartButton (IsStageSelected ());
		}

		void ReserveStageInfoShowing ()
		{
				// Stored as a method group; OnFinishedPanelTweenAction supplies the arguments when
				// it runs it.
				_action_typing_reserved = UpdateStageInfo;
		}

		void UpdateLeagueTitle (int league_id)
		{
				TableLeague table_league = UISupportAgent.GetTableLeague (league_id);
				_label_league_title.text = LocalizeAgent.instance.GetTextForLeague (table_league.name_id);
		}

		// 이전에 스테이지 보유 중이었으면 재사용
		void UpdateStageComponents (int league_id)
		{
				List<TableStage> list_table_stage = UISupportAgent.GetListTableStageForLeague (league_id);
				// The ids are rewritten first so that the slot order matches the loop below.
				UpdateStageIdList (list_table_stage);

				int comp_cnt = _list_stage_comp.Count;
				int stage_cnt = list_table_stage.Count;
				// Requires the league to have no more stages than pooled slots. Each stage
				// activates its slot and, from i = 1 on, the road leading into it. It then binds
				// the table row to that slot's StageComponent, passing this menu's GameObject.
				for (int i = 0; i < stage_cnt; i++) {
						if (!_list_stage_comp [i].activeSelf) {
								_list_stage_comp [i].SetActive (true);
						}
						if (i != 0 && !_list_road_comp [i - 1].activeSelf) {
								_list_road_comp [i - 1].SetActive (true);
						}
						_list_stage_script [i].Create (gameObject, list_table_stage [i]);
				}

				// Leftover slots are hidden with their incoming roads. For example, with 10 slots
				// and 7 stages, slots 7-9 and roads 6-8 are hidden.
				for (int i = stage_cnt; i < comp_cnt; i++) {
						if (_list_stage_comp [i].activeSelf) {
								_list_stage_comp [i].SetActive (false);
						}
						if (i != 0 && _list_road_comp [i - 1].activeSelf) {
								_list_road_comp [i - 1].SetActive (false);
						}
				}
		}

		/// <summary>
		/// Updates the list in place so that its length only grows. A longer table overwrites the
		/// existing entries and appends the rest. A shorter table overwrites the first table_size
		/// entries and zeroes the tail; for example, a list of 10 with a table of 7 leaves entries
		/// 7-9 at 0.
		/// </summary>
		void UpdateStageIdList (List<TableStage> list_table_stage)
		{
				int list_size = _list_stage_id.Count;
				int table_size = list_table_stage.Count;
				if (table_size > list_size) {
						for (int i = 0; i < list_size; i++)
								_list_stage_id [i] = list_table_stage [i].stage_id;
						for (int i = list_size; i < table_size; i++)
								_list_stage_id.Add (list_table_stage [i].stage_id);
				} else {
						for (int i = 0; i < table_size; i++)
								_list_stage_id [i] = list_table_stage [i].stage_id;
						for (int i = table_size; i < list_size; i++)
								_list_stage_id [i] = 0;
				}
		}

		void UpdateSelectedStage (int stage_id)
		{
				// Id 0 means nothing is selected, so there is nothing to look up.
				if (stage_id == 0)
						return;
				
				TableStage table_stage = UISupportAgent.GetTableStage (stage_id);
				StageData stage_data = UISupportAgent.GetStageData (stage_id);

				UpdateTeamEmblemAndName (table_stage);
				StartCoroutine (ShowClearInfo (table_stage, stage_data, 0.15f));
				// The emblem, name and clear blink update at once. Only the typed detail text is
				// held back while the panel tween runs: the labels are emptied and the typing is
				// reserved for OnFinishedPanelTweenAction.
				if (!_is_panel_on_tween_action) {
						// if clear info updated during on action, bypass
						UpdateStageInfo (table_stage, stage_data);
				} else {
						RefeshStageInfo ();
						ReserveStageInfoShowing ();
				}
		}

		void UpdateTeamEmblemAndName (TableStage table_stage)
		{
				this._texture_stage_emblem.mainTexture = UISupportAgent.LoadStageEmblem (table_stage);
				this._texture_national_emblem.mainTexture = UISupportAgent.LoadNationalEmblem (table_stage);
				this._label_stage_name.text = LocalizeAgent.instance.GetTextForStage (table_stage.name_id);
		}

		/// <summary>
		/// Refreshes the stars and label, then blinks the clear info: forward, reverse, forward,
		/// reverse, then a final forward. Steps are time_tweening apart (0.15 s from
		/// UpdateSelectedStage), so the final forward starts after about 0.6 s.
		/// </summary>
		public IEnumerator ShowClearInfo (TableStage table_stage, StageData stage_data, float time_tweening)
		{
				UpdateStageClearState (table_stage, stage_data);
		
				TweenAlpha tween_clear_info = _transform_clear_info.GetComponent<TweenAlpha> ();
				tween_clear_info.ResetToBeginning ();

				tween_clear_info.PlayForward ();
				yield return new WaitForSeconds (time_tweening);
				tween_clear_info.PlayReverse ();
				yield return new WaitForSeconds (time_tweening);

				tween_clear_info.ResetToBeginning ();
				tween_clear_info.PlayForward ();
				yield return new WaitForSeconds (time_tweening);
				tween_clear_info.PlayReverse ();
				yield return new WaitForSeconds (time_tweening);

				tween_clear_info.ResetToBeginning ();
				tween_clear_info.PlayForward ();
		}
	
		void UpdateStageClearState (TableStage table_stage, StageData stage_data)
		{
				// A stage counts as cleared only when save data exists and its clear_rank is above
				// 0; missing data counts as not cleared.
				bool is_cleared = (stage_data != null) && (stage_data.clear_rank > 0);
				for (int i = 0; i < _transform_clear_star.Length; i++) {
						_transform_clear_star [i].gameObject.SetActive (is_cleared ? (i < stage_data.clear_rank) : false);
				}

				// One of two UI text ids is chosen by clear state.
				_label_clear_stage.text = is_cleared ? LocalizeAgent.instance.GetTextForUIText(2287) : LocalizeAgent.instance.GetTextForUIText(2288);
				_label_clear_stage.color = is_cleared ? new Color (1.000f, 0.078f, 0.027f) : Color.gray;
				// The label is reset to x = -21 first so repeated updates do not accumulate. When
				// cleared, it moves right by 44 per star plus a 4 gap; for example, clear_rank 3
				// gives -21 + 132 + 4 = 115.
				_label_clear_stage.transform.localPosition = new Vector3 (-21f, 0, 0);
				if (is_cleared) {
						float label_gap_x = 4;
						_label_clear_stage.transform.localPosition += new Vector3 (44 * stage_data.clear_rank + label_gap_x, 0, 0);
				}
		}

		// 화면이 넘어가는 과정에선 빈 데이터만 보여주고 화면 전환 후 내용 표시(LetterTypingActionInSelectStage(UpdateStageInfo)에서 지연 처리)
		void RefeshStageInfo ()
		{
				// 창이 전환 중이면 이전 내용을 지워준다
				this._label_stage_index.text = string.Empty;	
				this._label_stage_type.text = string.Empty;
				this._label_winning_condition.text = string.Empty;
				this._label_time_limit.text = string.Empty;
				this._label_stage_record.text = string.Empty;
				this._label_stage_record_value.text = string.Empty;
		}

		/// <summary>
		/// Starts five typing coroutines that run concurrently, all with the same character height
		/// and 0.05 s step. The stage label reads "STAGE a-b", with a from the league's sort_index
		/// and b from the stage's sort_index mod 100. The record value shows "-" when there is no
		/// save data or max_point is 0, and otherwise shows the number with group separators.
		/// </summary>
		void UpdateStageInfo (TableStage table_stage, StageData stage_data)
		{
				// 폰트 변경 멘트
				float char_height_size = 180f;
				float time_interval = 0.05f;

				// 에피소드 - 스테이지 인덱스
				StartCoroutine (UISupportAgent.WriteStringWithTypingStyle (_label_stage_index, 
				                                                           string.Format ("STAGE {0}-{1}", 
						GetLeagueIndex (table_stage.league_id), 
						GetStageIndex (table_stage.stage_id)), 
				                                                                 char_height_size, time_interval));

				// 승리 조건
				StartCoroutine (UISupportAgent.WriteStringWithTypingStyle (_label_winning_condition, 
				                                                           string.Format (LocalizeAgent.instance.GetTextForUIText (2134), 
						table_stage.clear_goal_score), 
				                                                                 char_height_size, 
						                                                         time_interval));

				// 타임 리미트
				int limit_min, limit_sec;
				GetStageLimitTimeWithTimerClockStyle (table_stage.stage_time, out limit_min, out limit_sec);
				StartCoroutine (UISupportAgent.WriteStringWithTypingStyle (_label_time_limit, 
				                                                           string.Format (LocalizeAgent.instance.GetTextForUIText (2135), limit_min, limit_sec), 
				                                                                 char_height_size, 
						                                                         time_interval));

				// 플레이 기록
				StartCoroutine (UISupportAgent.WriteStringWithTypingStyle (_label_stage_record, 
						LocalizeAgent.instance.GetTextForUIText (2129), 
						                                                         char_height_size, time_interval));

				StartCoroutine (UISupportAgent.WriteStringWithTypingStyle (_label_stage_record_value, 
						stage_data == null ? "-" : stage_data.max_point == 0 ? "-" : string.Format ("{0:n0}", stage_data.max_point), 
						                                                           char_height_size, time_interval));
				// Clearing here makes a reservation run at most once, and it also drops a pending
				// reservation when the details are typed directly.
				_action_typing_reserved = null;
		}

		/// <summary>
		/// Splits a count of seconds into minutes and remainder; for example, 125 gives 2 and 5.
		/// </summary>
		void GetStageLimitTimeWithTimerClockStyle (int limit_time, out int min, out int sec)
		{
				int minutes = 0;
				int seconds = 0;
				minutes = Mathf.FloorToInt (limit_time / 60f);
				seconds = limit_time - minutes * 60;

				min = minutes;
				sec = seconds;
		}

		// Sort_index를 기준으로 에피소드, 스테이지 분류
		int GetLeagueIndex (int league_id)
		{
				TableLeague table_league = UISupportAgent.GetTableLeague (league_id);
				return table_league.sort_index;
		}

		int GetStageIndex (int stage_id)
		{
				TableStage table_stage = UISupportAgent.GetTableStage (stage_id);
				// Keeps the last two decimal digits of sort_index; for example, 305 gives 5.
				return table_stage.sort_index % 100;
		}
    
		void RefreshStartButton (bool is_active)
		{
				// The tint is only a visual cue, and OnClick_BtnGoToPlayReady still checks the
				// selection itself.
				_sprite_btn_game_ready.color = is_active ? Color.white : Color.black;
		}

		/// <summary>
		/// Stops every coroutine on this component, including the tweens, the clear blink, the
		/// typing and the open-new-stage sequence. A pending move-next action is then reported to
		/// GlobalUIAgent as ended.
		/// </summary>
		public void OnCloseMenu ()
		{
				// 스테이지 이동 액션 진행중 닫으면 강제 컨티뉴
				StopAllCoroutines ();
				if (GlobalUIAgent.instance.on_action_to_move_next_stage) {
						GlobalUIAgent.instance.OnEndedActionToMoveNextStage ();
				}
		}

		void Awake ()
		{
				UpdateStageScript ();
		}

		/// <summary>
		/// Reads from the serialized list so that inactive slots are cached too. Each call appends,
		/// so it is meant to run once, from Awake.
		/// </summary>
		void UpdateStageScript ()
		{
				// 비활성 상태인 객체도 배열을 통한 참조
				int stage_cnt = _list_stage_comp.Count;
				for (int i = 0; i < stage_cnt; i++) {
						StageComponent stageScript = _list_stage_comp [i].GetComponent<StageComponent> ();
						_list_stage_script.Add (stageScript);
				}
		}

		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{

		}

		// Called by BtnBack at Menu_SelectStage Prefab
		public void OnClick_BtnBack ()
		{
				// This menu is closed before UISupportAgent is asked to return to the previous
				// menu for this menu type.
				CloseMenu ();
				UISupportAgent.ReturnPreviousMenu (GetCurrentMenuType ());
		}

		void CloseMenu ()
		{
				UISupportAgent.PlayNormalButtonSound ();
				GlobalUIAgent.instance.CloseMenu (gameObject);
		}

		// Called by BtnGoToPlayReady at Menu_SelectStage Prefab
		public void OnClick_BtnGoToPlayReady ()
		{
				// With id 0 the button does nothing.
				if (!IsStageSelected ()) {
						return;
				}
				// The selection is committed first, because SendActionEnterLockerRoom then reads
				// selected_stage_id for analytics. Both the next-button sound and the normal
				// button sound are played before the swap to the game-ready menu.
				GlobalUIAgent.instance.SelectStageSelectedByUser ();

				SendActionEnterLockerRoom ();
				UISupportAgent.PlayNormalButtonSound ();
				GlobalUIAgent.instance.CloseMenu (gameObject);
				GlobalUIAgent.instance.OpenMenu (MenuType.Menu_GameReady, MenuStyle.Exclusive);
		}

		void SendActionEnterLockerRoom ()
		{
				TableStage table_stage = UISupportAgent.GetTableStage (GlobalUIAgent.instance.selected_stage_id);

				int league_index;
				int stage_index;
				GetLeagueAndStageIndex (table_stage, out league_index, out stage_index);

				UISupportAgent.PlayNextButtonSound ();
				GoogleAnalytics.ActionEnterLockerRoom (GameUIAction.ClickEnterLockerRoom, league_index, stage_index);
		}

		/// <summary>
		/// Normal stages report the league's sort_index and the stage's sort_index mod 100, the
		/// same numbers as the STAGE label. Other stages report league 0 and the stage's full
		/// sort_index.
		/// </summary>
		void GetLeagueAndStageIndex (TableStage table_stage, out int league_index, out int stage_index)
		{
				if (UISupportAgent.IsThisStageNormalStage (table_stage)) {
						TableLeague table_league = UISupportAgent.GetTableLeague (table_stage.league_id);
            
						league_index = table_league.sort_index;
						stage_index = table_stage.sort_index % 100;
				} else {
						league_index = 0;
						stage_index = table_stage.sort_index;
				}
		}

		// Called by SendMessage from StageComponent.OnClick_ThisStage on Resources/Prefab/Stage_Component
		public void OnSelectStageComponent (int stage_id)
		{
				// 이전에 하이라이팅 되었던 스테이지 하이라이팅 해제
				ToggleStageSelectedMark (GlobalUIAgent.instance.selected_stage_id, false);

				// 새로운 하이라이팅 스테이지 업데이트
				GlobalUIAgent.instance.SetSelectedStage (stage_id);
				// The previous highlight was cleared using the id GlobalUIAgent held before
				// SetSelectedStage replaced it. Only after that are the details refreshed for the
				// new id.
				UpdateSelectedStage (stage_id);
				RefreshStartButton (IsStageSelected ());

				UISupportAgent.PlayNormalButtonSound ();

				// 클릭한 스테이지 하이라이팅
				ToggleStageSelectedMark (stage_id, true);
		}

		// NOTE stage_id가 0 일 때 stage_index == -1
		void ToggleStageSelectedMark (int stage_id, bool is_active)
		{
				// Id 0 is skipped, because looking it up could match a zero padding slot or return
				// -1.
				if (IsStageEmpty (stage_id)) {
						return;
				}

				int stage_index = GetStageIndexFromStageList (stage_id);
				_list_stage_script [stage_index].ToggleSelectedMark (is_active);
		}

		bool IsStageEmpty (int stage_id)
		{
				return stage_id == 0 ? true : false;
		}

		/// <summary>
		/// Linear search that returns the first matching slot, or -1 when there is no match. Zero
		/// padding means id 0 can match an unused slot, which is why callers filter out 0 first.
		/// </summary>
		int GetStageIndexFromStageList (int stage_id)
		{
				for (int i = 0, size = _list_stage_id.Count; i < size; ++i) {
						if (_list_stage_id [i] == stage_id) {
								return i;
						}
				}

				return -1;
		}
		bool IsStageSelected ()
		{
				// Same rule as IsStageEmpty, applied to GlobalUIAgent's current selection.
				if (GlobalUIAgent.instance.selected_stage_id == 0) {
						return false;
				} else {
						return true;
				}
		}
	
		// Called by UpdateSelectStagePanelAsDefault
		public void MoveScrollViewToTargetFocusing (Vector3 posGameObject, int stage_index)
		{
				// 스프링 패널의 리소스 셋업 정보
				Transform panel = _scroll_view.panel.cachedTransform;

				// 스프링 패널이 위치해야하는 기준점(화면 기준)
				Vector3 posCenteringTarget = panel.InverseTransformPoint (GetTargetPosition (stage_index));
		
				// The selected stage's position in the panel's local space
				Vector3 posSrcTarget = panel.InverseTransformPoint (posGameObject);
		
				// Both points are in the panel's local space, and only the x difference is kept.
				// The panel springs to its position minus that difference at strength 7.5; for
				// example, a stage at x 800 with an anchor at 200 moves the panel 600 to the left.
				Vector3 moveVector = posSrcTarget - posCenteringTarget;
				moveVector.y = 0;
				moveVector.z = 0;
		
				SpringPanel.Begin (_scroll_view.panel.cachedGameObject, panel.localPosition - moveVector, 7.5f);
		}
		/// <summary>
		/// Snaps quickly (strength 75) so that the starting stage sits on the center anchor, then
		/// waits 0.1 s. It fires the effect at the screen point of center-x and starting-stage-y,
		/// waits 0.6 s, then springs slowly (7.5) by the x distance from the starting stage to the
		/// selected stage. After a further 0.2 s it highlights the selection.
		/// </summary>
		IEnumerator DoActionForOpenNewStage ()
		{
				Transform panel_trans = _scroll_view.panel.cachedTransform;

				// Both ids must be found in _list_stage_id, since the resulting indices go
				// straight into _list_stage_comp.
				int starting_stage_index = GetStageIndexFromStageList (GlobalUIAgent.instance.starting_point_stage_id);
				int target_stage_index = GetStageIndexFromStageList (GlobalUIAgent.instance.selected_stage_id);
		
				Vector3 pos_destination = panel_trans.InverseTransformPoint (_transform_focusing_target_center.position);		// 이동 목표 지점
				Vector3 pos_starting_stage = panel_trans.InverseTransformPoint (_list_stage_comp [starting_stage_index].transform.position);		// Episode 첫번째 스테이지 포지션
				Vector3 pos_target_stage = panel_trans.InverseTransformPoint (_list_stage_comp [target_stage_index].transform.position);			// 해금된 스테이지 포지션
		
				Vector3 pos_for_starting_adjusting = pos_starting_stage - pos_destination;
				pos_for_starting_adjusting.y = 0;
				pos_for_starting_adjusting.z = 0;
		
				// Built in world space rather than panel space, because it is passed to
				// WorldToScreenPoint.
				Vector3 pos_stage_stopped = new Vector3 (_transform_focusing_target_center.position.x, _list_stage_comp [starting_stage_index].transform.position.y, 0);

				SpringPanel.Begin (_scroll_view.panel.cachedGameObject, panel_trans.localPosition - pos_for_starting_adjusting, 75f);
				yield return new WaitForSeconds (0.1f);		// panle이 포커스 중심으로 이동하고, 화면에 포커스 중심 위치가 노출될 때까지 딜레이
		
				// Call OpenggEffectObj
				Camera ui_camera = GlobalUIAgent.instance.ui_camera;
				Vector3 screen_pos = ui_camera.WorldToScreenPoint (pos_stage_stopped);
		
				yield return new WaitForEndOfFrame ();
				OutGameEffectObj.instance.OnActionBeatStage (screen_pos);
				yield return new WaitForSeconds (0.6f);		// 이펙트 출력 후, 이동 액션 전 딜레이

				Vector3 moving_offset = pos_target_stage - pos_starting_stage;
				moving_offset.y = 0;
				moving_offset.z = 0;
		
				// The offsets were measured before any movement, but localPosition is read now,
				// after the first spring has run for about 0.7 s.
				SpringPanel.Begin (_scroll_view.panel.cachedGameObject, panel_trans.localPosition - moving_offset, 7.5f);
				yield return new WaitForSeconds (0.2f);

				ToggleStageSelectedMark (GlobalUIAgent.instance.selected_stage_id, true);
		}

		/// <summary>
		/// Indices 0-3 use the forward anchor, indices from Count-3 upward use the backward anchor,
		/// and all others use the center. Count includes zero padding; for example, with Count 10,
		/// indices 7-9 use the backward anchor. When the ranges overlap (Count 7 or less), the
		/// forward check wins.
		/// </summary>
		Vector3 GetTargetPosition (int comp_index)
		{
				if (comp_index <= 3) {
						return _transform_focusing_target_forward.position;
				} else if (comp_index >= _list_stage_id.Count - 3) {
						return _transform_focusing_target_backward.position;
				} else {
						return _transform_focusing_target_center.position;
				}
		}

		/// <summary>
		/// World position of pooled slot stage_index; the caller converts it to panel space.
		/// </summary>
		public Vector3 GetVectorForSelectedStageComponent (int stage_index)
		{
				return _list_stage_comp [stage_index].transform.position;
		}
}
