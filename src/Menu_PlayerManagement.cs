/*
 * Runs a player-management menu that lists selectable players as a grid of pooled icons, shows the
 * current two-player team, and animates a profile panel for whichever player is selected. On
 * activation it registers the menu, decides the selected player id (kept in GlobalUIAgent, not
 * here), rebuilds the icon pool and scrolls the grid so that player's icon lands on a focus
 * anchor. Button handlers change team slots or start a purchase. Purchases complete when the
 * "on_buying_player" message arrives, which pays, adds the player and saves. Three parallel lists
 * share indices and are the only map from player id to icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Syrorex.Common;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class Menu_PlayerManagement : MonoBehaviour
{
	/// <summary>
	/// Reset and played first when the panel activates; the selected-character tween follows 0.15
	/// seconds later.
	/// </summary>
	[SerializeField]
	public TweenPosition _tween_team_section;

	[SerializeField]
	public UILabel _label_first_player_name;

	[SerializeField]
	public Transform _tr_lease_board_first_player;

	[SerializeField]
	public UILabel _label_lease_board_first_player;

	[SerializeField]
	public UILabel _label_second_player_name;

	[SerializeField]
	public Transform _tr_lease_board_second_player;

	[SerializeField]
	public UILabel _label_lease_board_second_player;



	[SerializeField]
	public TweenPosition _tween_selected_char_section;

	[SerializeField]
	public UILabel _label_selected_char_name;

	[SerializeField]
	public UILabel _Label_selected_char_hp;

	/// <summary>
	/// Icons are revealed from index 0 upward by UpdateCharacterAbility: with five hearts and
	/// max_hp 3, the first three are shown and the last two hidden.
	/// </summary>
	[SerializeField]
	public Transform[] _transform_char_hp_heart;

	[SerializeField]
	public UILabel _Label_selected_char_shooting_power;

	[SerializeField]
	public Transform[] _transform_shooting_power_star;

	[SerializeField]
	public UILabel _Label_selected_char_spped;

	[SerializeField]
	public Transform[] _transform_char_speed_star;

	[SerializeField]
	public UILabel _label_selected_char_explanation;






	[SerializeField]
	public Transform _tr_possessed_char;

	[SerializeField]
	public UILabel _label_btn_sub_pos;

	[SerializeField]
	public Transform _tr_btn_buy_lease_player;

	[SerializeField]
	public UISprite _sprite_buying_means_buy_lease_player;

	[SerializeField]
	public UILabel _label_price_buy_lease_player;

	[SerializeField]
	public UILabel _label_price_dc_buy_lease_player;

	[SerializeField]
	public Transform _tr_sale_mark_lease_player;


	[SerializeField]
	public Transform _tr_btn_shop_possessed_for_lease;

	[SerializeField]
	public Transform _tr_not_possessed_char;

	[SerializeField]
	public Transform _tr_able_to_buy;

	[SerializeField]
	public UISprite _sprite_buying_means_able_to_buy;

	[SerializeField]
	public UILabel _label_price_able_to_buy;

	[SerializeField]
	public UILabel _label_price_dc_able_to_buy;

	[SerializeField]
	public Transform _tr_sale_mark;

	[SerializeField]
	public Transform _tr_disable_to_buy;

	[SerializeField]
	public UISprite _sprite_buying_means_disable_to_buy;

	[SerializeField]
	public UILabel _label_price_disable_to_buy;

	[SerializeField]
	public UILabel _label_price_dc_disable_to_buy;

	[SerializeField]
	public UILabel _label_unlock_condition;



	[SerializeField]
	public UIScrollView _scroll_view;

	[SerializeField]
	public UIGrid _grid;



	/// <summary>
	/// GetTargetPosition picks one of these three anchors by icon index, and the scroll view is
	/// moved so the icon's x matches the anchor's x.
	/// </summary>
	[SerializeField]
	public Transform _transform_focusing_target_forward;

	[SerializeField]
	public Transform _transform_focusing_target_center;

	[SerializeField]
	public Transform _transform_focusing_target_backward;



	/// <summary>
	/// Cache filled lazily by GetCurrentMenuType.
	/// </summary>
	private MenuType _menu_type = MenuType.Invalid;

	/// <summary>
	/// These three lists are index-aligned: entry i of each describes the same icon. They only
	/// grow; surplus entries are hidden and get id 0 instead of being removed.
	/// </summary>
	private List<GameObject> _list_field_player_comp = new List<GameObject>();
	private List<CharIconComponent> _list_field_player_script = new List<CharIconComponent>();
	private List<int> _list_field_player_id = new List<int>();
	/// <summary>
	/// Set when a focus request or a shop trip should keep GlobalUIAgent's selected player. The
	/// next OnActivateMenu reads it and then clears it, so otherwise the selection falls back to
	/// the team's first player.
	/// </summary>
	private bool _recorded_player_focused = false;



	/// <summary>
	/// The menu type is looked up once from the hierarchy and then cached. Invalid means it has not
	/// been resolved yet.
	/// </summary>
	private MenuType GetCurrentMenuType()
	{
		if (_menu_type == MenuType.Invalid) {
			_menu_type = UISupportAgent.FindMenuType (transform);
		}
		return _menu_type;
	}

	public void OnActivateMenu()
	{
		GlobalUIAgent.instance.PushUIMenu (GetCurrentMenuType ());

		// Unless the shop is showing a just-obtained player, the selection becomes either the
		// recorded one or the team's first player.
		if (false == GlobalUIAgent.instance.on_show_char_possessed) {
			GlobalUIAgent.instance.SetCharSelectedInMenuPlayerManagement (_recorded_player_focused ? GlobalUIAgent.instance.char_selected_in_menu_player_management : (int)UserDataManager.instance.current_team.player_1_id);
		}

		OutGameModelObj.instance.ToggleOutGameModelObj (true);

		// StartCoroutine runs the coroutine up to its first yield at once, so the team labels are
		// filled and the profile cleared before the pool is rebuilt below.
		StartCoroutine (DoActionWhilePanelActivating ());

		UpdatePlayerPool ();

		// Must come after UpdatePlayerPool, because the index is looked up in the id list that the
		// pool rebuild fills.
		int char_index = GetPlayerIndexFromFieldPlayerList (GlobalUIAgent.instance.char_selected_in_menu_player_management);
		MoveScrollViewToTargetFocusing (GetVectorForSelectedFieldPlayerComponent (char_index), char_index);

		_recorded_player_focused = false;
	}




	/// <summary>
	/// Clears the profile, waits one frame, then restarts both slide-in tweens, staggering the
	/// second by 0.15 seconds before starting the typing animation for the selected player.
	/// </summary>
	public IEnumerator DoActionWhilePanelActivating()
	{
		UpdateTeamSection ();

		ResetSelecteCharSection ();

		yield return null;

		_tween_team_section.ResetToBeginning ();
		_tween_selected_char_section.ResetToBeginning ();



		_tween_team_section.PlayForward ();

		yield return new WaitForSeconds (0.15f);

		_tween_selected_char_section.PlayForward ();



		StartCoroutine (UpdateSelectedCharSectionWithTypingAction (GlobalUIAgent.instance.char_selected_in_menu_player_management));
	}

	private void UpdateTeamSection()
	{
		UpdateTeamFirstPlayerLabel ((int)UserDataManager.instance.current_team.player_1_id);

		UpdateTeamSecondPlayerLabel ((int)UserDataManager.instance.current_team.player_2_id);


	}

	/// <summary>
	/// Shows the player's localized name, or blank when there is no table row. The lease board
	/// appears only for a leased player and formats UI text 2439 with the remaining playable game
	/// count.
	/// </summary>
	private void UpdateTeamFirstPlayerLabel(int char_id)
	{
		TablePlayer table_player = ExcelAgent.GetTablePlayer (char_id);

		_label_first_player_name.text = table_player == null ? string.Empty : LocalizeAgent.instance.GetTextForPlayer (table_player.name_id);

		if (UISupportAgent.IsThisPlayerOnLease (char_id)) {
			_tr_lease_board_first_player.gameObject.SetActive (true);
			_label_lease_board_first_player.text = string.Format (LocalizeAgent.instance.GetTextForUIText (2439), UISupportAgent.GetPlayableGameCountForLeasePlayer ());
		} else {
			_tr_lease_board_first_player.gameObject.SetActive (false);
		}
	}

	private void UpdateTeamSecondPlayerLabel(int char_id)
	{
		TablePlayer table_player = ExcelAgent.GetTablePlayer (char_id);

		_label_second_player_name.text = table_player == null ? string.Empty : LocalizeAgent.instance.GetTextForPlayer (table_player.name_id);

		if (UISupportAgent.IsThisPlayerOnLease (char_id)) {
			_tr_lease_board_second_player.gameObject.SetActive (true);
			_label_lease_board_second_player.text = string.Format (LocalizeAgent.instance.GetTextForUIText (2439), UISupportAgent.GetPlayableGameCountForLeasePlayer ());
		} else {
			_tr_lease_board_second_player.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Asks every pooled icon, hidden ones included, to redraw its team-membership look. It is
	/// called after team slots change.
	/// </summary>
	private void UpdatePlayerTeamBgChange()
	{
		for (int i = 0, j = _list_field_player_script.Count; i < j; i++) {
			_list_field_player_script [i].ShowCharacterTeamSelcted ();
		}
	}

	/// <summary>
	/// Empties every profile label and hides all ability icons, so the typing and reveal animations
	/// start from a blank panel.
	/// </summary>
	private void ResetSelecteCharSection()
	{
		_label_selected_char_name.text = string.Empty;



		_Label_selected_char_hp.text = string.Empty;

		RefreshCharacterAbilityImage (_transform_char_hp_heart);



		_Label_selected_char_shooting_power.text = string.Empty;

		RefreshCharacterAbilityImage (_transform_shooting_power_star);



		_Label_selected_char_spped.text = string.Empty;

		RefreshCharacterAbilityImage (_transform_char_speed_star);



		_label_selected_char_explanation.text = string.Empty;


	}

	private void RefreshCharacterAbilityImage(Transform[] transform_image)
	{
		for (int i = 0, j = transform_image.Length; i < j; i++) {
			transform_image [i].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Reveals one icon every 0.05 seconds. Icon i is shown only when i &lt; value, so a value of 0
	/// hides all icons and a value at or above the array length shows all; five icons take 0.25
	/// seconds.
	/// </summary>
	private IEnumerator UpdateCharacterAbility(Transform[] transform_image, int value)
	{
		for (int i = 0, j = transform_image.Length; i < j; i++) {
			transform_image [i].gameObject.SetActive (i < value);
			yield return new WaitForSeconds (0.05f);
		}
	}







	/// <summary>
	/// The name, its tween and the possession or buy panels are set immediately. After 0.2 seconds,
	/// label typing and icon reveals are started alternately 0.1 seconds apart as separate
	/// coroutines, so they overlap; the explanation starts typing 0.8 seconds in.
	/// </summary>
	private IEnumerator UpdateSelectedCharSectionWithTypingAction(int char_id)
	{
		TablePlayer table_player = UISupportAgent.GetTablePlayer (char_id);

		_label_selected_char_name.text = table_player == null ? string.Empty : LocalizeAgent.instance.GetTextForPlayer (table_player.name_id);
		TweenPosition tween_char_name = _label_selected_char_name.transform.GetComponent<TweenPosition> ();
		tween_char_name.ResetToBeginning ();
		tween_char_name.PlayForward ();

		bool is_possessed = UISupportAgent.IsThisPlayerPossessed (char_id);

		ToggleSelectedCharacterPossessionState (is_possessed);

		if (is_possessed) {
			UpdatePossedCharBtnCondition (table_player);

			ToggleBtnBuySetForLeasePlayer (table_player);

		} else {
			UpdateNotPossessedCharCondition (table_player);
		}

		yield return new WaitForSeconds (0.2f);

		// Passed unchanged to every WriteStringWithTypingStyle call below.
		float typing_speed = 180.0f;	// 글자수
		float typing_showing_interaval = 0.05f;	// 글자 간격

		float paragraph_interval = 0.1f;





		_Label_selected_char_hp.text = string.Empty;

		StartCoroutine (UISupportAgent.WriteStringWithTypingStyle(_Label_selected_char_hp, LocalizeAgent.instance.GetTextForUIText (2126), typing_speed, typing_showing_interaval));

		yield return new WaitForSeconds (paragraph_interval);

		StartCoroutine (UpdateCharacterAbility(_transform_char_hp_heart, table_player.max_hp));

		yield return new WaitForSeconds (paragraph_interval);

		StartCoroutine (UISupportAgent.WriteStringWithTypingStyle(_Label_selected_char_shooting_power, LocalizeAgent.instance.GetTextForUIText (2127), typing_speed, typing_showing_interaval));

		yield return new WaitForSeconds (paragraph_interval);

		StartCoroutine (UpdateCharacterAbility(_transform_shooting_power_star, table_player.shoot_power_ui));

		yield return new WaitForSeconds (paragraph_interval);

		StartCoroutine (UISupportAgent.WriteStringWithTypingStyle(_Label_selected_char_spped, LocalizeAgent.instance.GetTextForUIText (2128), typing_speed, typing_showing_interaval));

		yield return new WaitForSeconds (paragraph_interval);

		// Speed stars come from f_side_speed scaled by 0.1 and rounded: 52 gives 5.2, which rounds
		// to 5. Halves round to even, so 45 gives 4 and 35 gives 4.
		StartCoroutine (UpdateCharacterAbility(_transform_char_speed_star, Mathf.RoundToInt(table_player.f_side_speed * 0.1f)));

		yield return new WaitForSeconds (paragraph_interval);

		StartCoroutine (UISupportAgent.WriteStringWithTypingStyle(_label_selected_char_explanation, LocalizeAgent.instance.GetTextForPlayer( table_player.tooltip_id), typing_speed, typing_showing_interaval));
	}

	/// <summary>
	/// A non-animated refresh used after a purchase. It does not clear the panel or rewrite the HP,
	/// shooting or speed labels; only the name, icons, explanation and possession panels change.
	/// </summary>
	private void UpdateSelectedCharSection(int char_id)
	{
		TablePlayer table_player = ExcelAgent.GetTablePlayer (char_id);

		UpdateSelectedCharProfield (table_player);

		bool is_possessed = UISupportAgent.IsThisPlayerPossessed (char_id);

		ToggleSelectedCharacterPossessionState (is_possessed);

		if (is_possessed) {
			UpdatePossedCharBtnCondition (table_player);

			ToggleBtnBuySetForLeasePlayer (table_player);

		} else {
			UpdateNotPossessedCharCondition (table_player);
		}
	}

	private void UpdateSelectedCharProfield(TablePlayer table_player)
	{
		_label_selected_char_name.text = table_player == null ? string.Empty : LocalizeAgent.instance.GetTextForPlayer (table_player.name_id);



		StartCoroutine (UpdateCharacterAbility(_transform_char_hp_heart, table_player.max_hp));

		StartCoroutine (UpdateCharacterAbility(_transform_shooting_power_star, table_player.shoot_power_ui));

		StartCoroutine (UpdateCharacterAbility(_transform_char_speed_star, Mathf.RoundToInt(table_player.f_side_speed * 0.1f)));

		// Written in one step, not typed like in the animated version.
		_label_selected_char_explanation.text = LocalizeAgent.instance.GetTextForPlayer (table_player.tooltip_id);
	}

	/// <summary>
	/// Returns count copies of the heart symbol, so a count of 0 or less yields an empty string.
	/// </summary>
	private string GetHeartString(int count)
	{
		StringBuilder builder = new StringBuilder ();

		for (int i = 0; i < count; i++) {
			builder.Append ("♥");
		}

		return builder.ToString ();
	}

	/// <summary>
	/// Same pattern as GetHeartString, using a star symbol.
	/// </summary>
	private string GetStarString(int count)
	{
		StringBuilder builder = new StringBuilder ();

		for (int i = 0; i < count; i++) {
			builder.Append ("★");
		}

		return builder.ToString ();
	}










	/// <summary>
	/// Exactly one of the possessed and not-possessed panels is visible at a time.
	/// </summary>
	private void ToggleSelectedCharacterPossessionState(bool is_possessed)
	{
		_tr_possessed_char.gameObject.SetActive (is_possessed);
		_tr_not_possessed_char.gameObject.SetActive (!is_possessed);
	}



	private void UpdatePossedCharBtnCondition(TablePlayer table_player)
	{
		// Shows UI text 2270 when this player already fills the second slot and 2269 otherwise,
		// labelling the button that toggles the second slot.
		_label_btn_sub_pos.text = UISupportAgent.IsThisPlayerTeamSecondPlayer (table_player.player_id) ? LocalizeAgent.instance.GetTextForUIText (2270) : LocalizeAgent.instance.GetTextForUIText (2269);
	}

	private void ToggleBtnBuySetForLeasePlayer(TablePlayer table_player)
	{
		bool on_lease = UISupportAgent.IsThisPlayerOnLease (table_player.player_id);

		// The lease-buy button is always hidden here; for a leased player only the shop shortcut
		// is shown.
		_tr_btn_buy_lease_player.gameObject.SetActive (false);
		_tr_btn_shop_possessed_for_lease.gameObject.SetActive (on_lease);
	}



	/// <summary>
	/// Chooses the buy or unlock panel, and fills text only in the can't-buy case, where the unlock
	/// condition label is set.
	/// </summary>
	private void UpdateNotPossessedCharCondition(TablePlayer table_player)
	{
		bool able_to_buy = UISupportAgent.IsAbleToUnlockPlayer (table_player.player_id);

		ToggleBuyOrNot (able_to_buy);

		if (!able_to_buy) {
			UpdateDisbleToBuySection (table_player);
		}
	}

	private void ToggleBuyOrNot(bool able_to_buy)
	{
		_tr_able_to_buy.gameObject.SetActive (able_to_buy);
		_tr_disable_to_buy.gameObject.SetActive (!able_to_buy);
	}

	/// <summary>
	/// A discount applies only to cash purchases while the discount condition holds. The discounted
	/// price is half, using integer division, so 1099 becomes 549. Korean shows the raw amount;
	/// other languages scale it by 0.01, so 549 shows as 5.49.
	/// </summary>
	private void UpdateAbleToBuySection(TablePlayer table_player)
	{
		bool buy_coin;
		bool buy_cash;
		int price;

		UISupportAgent.GetFieldPlayerBuyingCondition (table_player, out buy_coin, out buy_cash, out price);

		bool is_dc_condition = buy_cash && UISupportAgent.IsBuyingPlayerDCCondition ();

		int price_dc = 0;

		if (is_dc_condition) {
			price_dc = price / 2;
		}



		_sprite_buying_means_able_to_buy.spriteName = UISupportAgent.GetSpriteNameForBuyingMeans (buy_coin, buy_cash);
		_label_price_able_to_buy.text = GetTextForPriceButton (price, buy_cash, is_dc_condition);
		_label_price_dc_able_to_buy.text = is_dc_condition ? LocalizeAgent.instance.GetCurrencyForGlobalization (LocalizeAgent.instance._current_language_type == SystemLanguage.Korean ? price_dc : price_dc * 0.01f) : string.Empty;
		_tr_sale_mark.gameObject.SetActive (is_dc_condition);
	}

	private void UpdateDisbleToBuySection(TablePlayer table_player)
	{
		_label_unlock_condition.text = LocalizeAgent.instance.GetTextForPlayer (table_player.unlock_text_id);
	}



	/// <summary>
	/// Cash prices are formatted as localized currency and wrapped in [s]...[/s] strike-through
	/// markup when discounted. Coin prices use "n0" grouping, so 12000 becomes "12,000" under a
	/// comma-grouping culture. Either result is inserted into UI text 2133.
	/// </summary>
	private string GetTextForPriceButton(int price, bool buy_cash, bool is_dc_condition)
	{
		string string_for_price;

		if (buy_cash) {
			bool is_korean = LocalizeAgent.instance._current_language_type == SystemLanguage.Korean;

			string_for_price = is_dc_condition ? string.Format ("[s]{0}[/s]", LocalizeAgent.instance.GetCurrencyForGlobalization(is_korean ? price : price * 0.01f)) : LocalizeAgent.instance.GetCurrencyForGlobalization(is_korean ? price : price * 0.01f);
		} else {
			string_for_price = price.ToString ("n0");
		}

		return string.Format(LocalizeAgent.instance.GetTextForUIText(2133), string_for_price);
	}



	/// <summary>
	/// Reuses pooled icons before creating new ones. For example, with 8 pooled icons and 5 table
	/// players, icons 0 to 4 are refreshed and 5 to 7 hidden with id 0; with 5 pooled icons and 8
	/// players, all 5 are refreshed and 3 are instantiated.
	/// </summary>
	private void UpdatePlayerPool()
	{
		// 테이블 DB에서 출전 가능한 선수들 리스트를 확보
		List<TablePlayer> table_field_player_list = UISupportAgent.GetTableFieldPlayerListForPlayerManager();


		// 소유(혹은 대여)하고 있는 선수들 리스트를 확보
		List<FieldPlayerData> player_list = UserDataManager.instance.player_list;



		if (table_field_player_list.Count > _list_field_player_comp.Count) {

			for (int i = 0, j = _list_field_player_comp.Count; i < j; i++) {
				if (false == _list_field_player_comp [i].activeSelf) {
					_list_field_player_comp [i].SetActive (true);
				}

				_list_field_player_script [i].Create(gameObject, table_field_player_list [i]);

				_list_field_player_id[i] = table_field_player_list[i].player_id;
			}
			
			for (int i = _list_field_player_comp.Count, j = table_field_player_list.Count; i < j; i++) {
				CreateCharacterComponent (table_field_player_list[i], _list_field_player_comp, _list_field_player_script, _list_field_player_id, _grid.transform);
			}

		} else {
			for (int i = 0, j = table_field_player_list.Count; i < j; i++) {
				if (false == _list_field_player_comp [i].activeSelf) {
					_list_field_player_comp [i].SetActive (true);
				}

				_list_field_player_script [i].Create(gameObject, table_field_player_list [i]);

				_list_field_player_id[i] = table_field_player_list[i].player_id;
			}
			
			for (int i = table_field_player_list.Count, j = _list_field_player_comp.Count; i < j; i++) {
				if (_list_field_player_comp [i].activeSelf) {
					_list_field_player_comp [i].SetActive (false);
				}

				_list_field_player_id[i] = 0;
			}
		}

		// Grid layout and scroll position are reset after visibility changes, so the focus scroll
		// in OnActivateMenu works from a fresh layout.
		_grid.Reposition ();
		_scroll_view.ResetPosition ();
	}

	/// <summary>
	/// Instantiates the icon prefab under the grid, resets its scale, and appends to the three
	/// lists in the same order to keep their indices aligned.
	/// </summary>
	private void CreateCharacterComponent(TablePlayer table_player, List<GameObject> list_comp, List<CharIconComponent> list_script, List<int> list_id, Transform t_root)
	{
		GameObject comp = GuUtil.InstantiateFromResource ("01_ui/01_prefabs/char_icon_component", "char_comp", Vector3.zero, Quaternion.identity, t_root);
		comp.transform.localScale = Vector3.one;

		list_comp.Add (comp);

		CharIconComponent script = comp.GetComponent<CharIconComponent> ();
		list_script.Add (script);

		script.Create (gameObject, table_player);

		list_id.Add (table_player.player_id);
	}



	/// <summary>
	/// Analytics are sent first, then the preview model is hidden and GlobalUIAgent is told which
	/// special entry modes are ending.
	/// </summary>
	public void OnCloseMenu()
	{
		SendPlayerSelectedState ();

		OutGameModelObj.instance.ToggleOutGameModelObj (false);

		if (GlobalUIAgent.instance.moved_to_player_managing_panel) {
			GlobalUIAgent.instance.OnExitFromPlayerManagingPanel ();
		}

		if (GlobalUIAgent.instance.on_show_char_possessed) {
			GlobalUIAgent.instance.OnEndedShowCharPossessedFromShop ();
		}
	}

	/// <summary>
	/// Reports the team's names. The second name is empty when that slot has no table row, while
	/// the first player's row is dereferenced without a check.
	/// </summary>
	private void SendPlayerSelectedState()
	{
		TablePlayer table_first_player = UISupportAgent.GetTablePlayer ((int)UserDataManager.instance.current_team.player_1_id);
		TablePlayer table_second_player = UISupportAgent.GetTablePlayer ((int)UserDataManager.instance.current_team.player_2_id);

		GoogleAnalytics.SelectPlayer (LocalizeAgent.instance.GetTextForPlayer (table_first_player.name_id), table_second_player == null ? string.Empty : LocalizeAgent.instance.GetTextForPlayer (table_second_player.name_id));
	}



	/// <summary>
	/// Listeners live from Awake to OnDestroy, so they keep firing while the menu is inactive; that
	/// is why OnBuyingThisCharacter checks activeSelf.
	/// </summary>
	private void Awake()
	{
		Messenger<TablePlayer>.AddListener ("on_buying_player", OnBuyingThisCharacter);
		Messenger<int>.AddListener ("focus_player_in_menu_player_management", FocusPlayerInMenuPlayerManagement);
	}

	private void OnDestroy()
	{
		Messenger<TablePlayer>.RemoveListener ("on_buying_player", OnBuyingThisCharacter);
		Messenger<int>.RemoveListener ("focus_player_in_menu_player_management", FocusPlayerInMenuPlayerManagement);
	}

	/// <summary>
	/// Only records the id and sets the flag; the grid and profile update on the next
	/// OnActivateMenu.
	/// </summary>
	private void FocusPlayerInMenuPlayerManagement(int player_id)
	{
		_recorded_player_focused = true;
		GlobalUIAgent.instance.SetCharSelectedInMenuPlayerManagement (player_id);
	}





	void Start ()
	{
		
	}
	
	void Update ()
	{

	}



	/// <summary>
	/// Closing first and then returning uses the cached menu type to find the previous menu.
	/// </summary>
	public void OnClick_BtnBack()
	{
		CloseMenu ();

		UISupportAgent.ReturnPreviousMenu (GetCurrentMenuType ());
	}

	private void CloseMenu()
	{
		UISupportAgent.PlayNormalButtonSound ();

		GlobalUIAgent.instance.CloseMenu (gameObject);
	}



	/// <summary>
	/// Does nothing if the selected player is already first. If it is the second player, the two
	/// slots swap; otherwise it replaces the first player and the second slot is kept.
	/// </summary>
	public void OnClick_BtnLocateFirstPlayer()
	{
		int char_id = GlobalUIAgent.instance.char_selected_in_menu_player_management;

		bool is_already_first_player = UISupportAgent.IsThisPlayerTeamFirstPlayer(char_id);

		if (is_already_first_player) {
			return;
		}

		UISupportAgent.PlayNormalButtonSound ();

		bool is_second_player = UISupportAgent.IsThisPlayerTeamSecondPlayer (char_id);

		if (is_second_player) {
			// After the swap the selected player is now first, so the team labels and this
			// player's buttons are redrawn.
			UserDataManager.instance.SwapFieldPlayer ();

			OutGameModelObj.instance.OnSwapTeamPcModeling ();

			UpdateTeamSection ();

			TablePlayer table_player = UISupportAgent.GetTablePlayer (char_id);

			UpdatePossedCharBtnCondition (table_player);

			ToggleBtnBuySetForLeasePlayer (table_player);


		} else {
			// 현재 대표로 등록되어 있는 멤버를 갱신
			UserDataManager.instance.SetFirstPlayerInTeam (char_id);

			OutGameModelObj.instance.OnChangeTeamFirstPcModel (char_id);

			UpdateTeamFirstPlayerLabel (char_id);

			UpdatePlayerTeamBgChange ();
		}
	}

	/// <summary>
	/// When the selected player is first and a second exists, the slots swap. When it is not first,
	/// the button toggles: it removes the player if it is the second, or otherwise assigns it as
	/// second. Mission restrictions block both swap and assignment, showing UI text 2286.
	/// </summary>
	public void OnClick_BtnLocateSecondPlayer()
	{
		int char_id = GlobalUIAgent.instance.char_selected_in_menu_player_management;

		bool is_already_first_player = UISupportAgent.IsThisPlayerTeamFirstPlayer(char_id);

		if (is_already_first_player) {
			// 후보멤버가 등록되어 있지 않은 상태

			if (UserDataManager.instance.current_team.player_2_id == 0) {
				// 선택한 캐릭터를 지금 비워두면 아무 일도 일어나지 않는 것이므로 불가능한 상황으로 처리

				return;
			}

			if (IsDisableToInsertSubPlayer ()) {
				GlobalUIAgent.instance.OpenMsgbox ( () => {}, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2286));
				return;
			}

			UISupportAgent.PlayNormalButtonSound ();


			UserDataManager.instance.SwapFieldPlayer ();

			OutGameModelObj.instance.OnSwapTeamPcModeling ();

			UpdateTeamSection ();

			TablePlayer table_player = UISupportAgent.GetTablePlayer (char_id);

			UpdatePossedCharBtnCondition (table_player);

			ToggleBtnBuySetForLeasePlayer (table_player);


		} else {
			// 후보멤버가 등록되어 있는 상황에서 후보멤버 등록 해지

			if (IsDisableToInsertSubPlayer ()) {
				GlobalUIAgent.instance.OpenMsgbox ( () => {}, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2286));
				return;
			}

			UISupportAgent.PlayNormalButtonSound ();

			bool is_second_player = UISupportAgent.IsThisPlayerTeamSecondPlayer (char_id);

			if (is_second_player) {
				// 후보멤버를 해지하고 화면상 대표멤버로 캐릭터를 변경


				UserDataManager.instance.RemoveSecondPlayerInTeam ();

				OutGameModelObj.instance.OnRemoveTeamSecondPcModel ();

				// Passing id 0 redraws the second slot in its emptied state.
				UpdateTeamSecondPlayerLabel (0);


				// The mark must be removed before the selection id changes, because removal looks
				// up the icon by id.
				RemoveSelectMark (char_id);

				int first_player_id = (int)UserDataManager.instance.current_team.player_1_id; 

				GlobalUIAgent.instance.SetCharSelectedInMenuPlayerManagement (first_player_id);

				OutGameModelObj.instance.OnChangeSelectPcModel (first_player_id);

				ResetSelecteCharSection ();

				StartCoroutine (UpdateSelectedCharSectionWithTypingAction (first_player_id));

				ShowSelectMark (first_player_id);

				TablePlayer table_player = UISupportAgent.GetTablePlayer (first_player_id);

				UpdatePossedCharBtnCondition (table_player);

				ToggleBtnBuySetForLeasePlayer (table_player);

				UpdatePlayerTeamBgChange ();
				
			} else {
				UserDataManager.instance.SetSecondPlayerInTeam(char_id);

				OutGameModelObj.instance.OnChangeTeamSecondPcModel (char_id);

				UpdateTeamSecondPlayerLabel (char_id);

				TablePlayer table_player = UISupportAgent.GetTablePlayer (char_id);

				UpdatePossedCharBtnCondition (table_player);

				ToggleBtnBuySetForLeasePlayer (table_player);

				UpdatePlayerTeamBgChange ();
			}
		}
	}

	/// <summary>
	/// Outside mission mode this always returns false. Inside it, the check follows the selected
	/// stage to its custom mission and asks whether that mission restricts a second player.
	/// </summary>
	private bool IsDisableToInsertSubPlayer()
	{
		if (false == GlobalUIAgent.instance.on_mission_mode) {
			return false;
		}

		TableStage table_stage = UISupportAgent.GetTableStage(GlobalUIAgent.instance.selected_stage_id);

		TableCustommission table_mission = UISupportAgent.GetTableCustomMission(table_stage.custom_mission_id);

		return UISupportAgent.IsRestrictionForSubPlayer(table_mission);
	}



	public void OnSelect_ThisCharacter(int char_id)
	{
		int recorded_char_id = GlobalUIAgent.instance.char_selected_in_menu_player_management;

		if (recorded_char_id == char_id) {
			// 기존에 선택되어 있던 캐릭터와 동일하여 말풍선 오브젝트를 출력할 필요가 없다.
			// 그러므로 갱신 과정을 건너뜀
			return;
		}


		UISupportAgent.PlayNormalButtonSound ();


		// 기존의 말풍선을 제거
		RemoveSelectMark (recorded_char_id);

		// 선택된 캐릭터 아이디를 갱신
		GlobalUIAgent.instance.SetCharSelectedInMenuPlayerManagement(char_id);

		// 캐릭터 프리뷰에 표시될 캐릭터를 변경
		OutGameModelObj.instance.OnChangeSelectPcModel (char_id);

		// 선택 캐릭터 프로필 항목을 변경
		ResetSelecteCharSection ();

		StartCoroutine ( UpdateSelectedCharSectionWithTypingAction (char_id) );

		// 말풍선 표시를 활성화
		ShowSelectMark (char_id);
	}

	/// <summary>
	/// The index comes from the id list. An id that is not in the list gives -1.
	/// </summary>
	private void RemoveSelectMark(int char_id)
	{
		int char_index = GetIndexFromListCharacterId (char_id);

		_list_field_player_script [char_index].RemoveCharacterSelectedMark ();
	}

	private void ShowSelectMark(int char_id)
	{
		int char_index = GetIndexFromListCharacterId (char_id);

		_list_field_player_script [char_index].ShowCharacterSelectedMark ();
	}

	/// <summary>
	/// A linear search that returns the first matching index or -1. Hidden pool slots hold id 0, so
	/// they can match a search for 0.
	/// </summary>
	private int GetIndexFromListCharacterId(int char_id)
	{
		for (int i = 0, j = _list_field_player_id.Count; i < j; i++) {
			if (_list_field_player_id [i] == char_id) {
				return i;
			}
		}

		return -1;
	}



	/// <summary>
	/// After validation, stores the member type and id in GlobalUIAgent and opens the floating buy
	/// menu. Payment and the grant happen later in OnBuyingThisCharacter, when "on_buying_player"
	/// is broadcast.
	/// </summary>
	public void OnClickBtnBuyThisPlayer()
	{
		TablePlayer table_player = ExcelAgent.GetTablePlayer (GlobalUIAgent.instance.char_selected_in_menu_player_management);

		if (false == CanBuyThisPlayer (table_player)) {
			return;
		}


		// 캐릭터를 구매치는 액션을 시작


		UISupportAgent.PlayNormalButtonSound ();


		bool buy_coin;
		bool buy_cash;
		int price;

		UISupportAgent.GetFieldPlayerBuyingCondition (table_player, out buy_coin, out buy_cash, out price);

		GlobalUIAgent.instance.SetTeamMemberTypeToBuy (TeamMemeberType.Player);
		GlobalUIAgent.instance.SetTeamMemberIdToBuy (table_player.player_id);

		GlobalUIAgent.instance.OpenMenu (MenuType.Menu_BuyTeamMember, MenuStyle.Floating);
	}

	/// <summary>
	/// A locked player shows UI text 2222 and fails. A coin purchase succeeds only with enough
	/// coins, otherwise it shows 2223. A cash purchase always passes here, and a player with
	/// neither means fails.
	/// </summary>
	private bool CanBuyThisPlayer(TablePlayer table_player)
	{
		if(UISupportAgent.IsThisPlayerLocked(table_player)) {
			GlobalUIAgent.instance.OpenMsgbox ( () => {return ;}, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2222));
			return false;
		}




		bool buy_coin;
		bool buy_cash;
		int price = 0;

		UISupportAgent.GetFieldPlayerBuyingCondition (table_player, out buy_coin, out buy_cash, out price);

		if (buy_coin) {
			if (UISupportAgent.IsCoinEnough (price)) {
				return true;
			}

			GlobalUIAgent.instance.OpenMsgbox (() => {
				return;
			}, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText (2223));

			return false;
		} else if(buy_cash) {
			return true;
		}



		return false;
	}



	/// <summary>
	/// Handled only while this menu is active. It pays, adds the player only if not already
	/// possessed, refreshes the profile and icon, then saves. The connecting indicator ends and the
	/// analytics and achievement calls run in the save callback whatever is_success is.
	/// </summary>
	private void OnBuyingThisCharacter(TablePlayer table_player)
	{
		if (false == gameObject.activeSelf) {
			return;
		}

		// 비용 지불
		PayCharacterPrice (table_player);

		// 캐릭터를 획득 처리
		int char_id = table_player.player_id;

		if (false == UISupportAgent.IsThisPlayerPossessed (char_id)) {
			UserDataManager.instance.AddNewPlayer (char_id);
		}

		// 캐릭터 획득 UI 반영
		UpdateSelectedCharSection (char_id);

		UnlockCharIconComponent (char_id);

		UISupportAgent.PlayGetCharacterButtonSound ();


		// 캐릭터 획득 조건이 발생했기 때문에 저장을 수행
		GlobalUIAgent.instance.UpdateAppPlayedTime ();

		GlobalUIAgent.instance.OnStartConnecting (false);
		GooglePlayAgent.AutoSaveGame ( (bool is_success) => {
			GlobalUIAgent.instance.OnEndConnecting ();


			// 획득에 대한 최초 로직을 실행하는 액션에서 통계 처리도 함께 실행
			GoogleAnalytics.BuyPlayer (LocalizeAgent.instance.GetTextForPlayer (table_player.name_id));


			AchieveAgent.SaveGameDataRelatedToAchieveFromBuyPlayer ();
			AchieveAgent.SendIncrementAchievementToGooglePlayInBuyingPlayer ();
		});
	}

	/// <summary>
	/// Only coin prices are deducted here, followed by an "update_coin" broadcast; cash purchases
	/// change nothing in this method.
	/// </summary>
	private void PayCharacterPrice(TablePlayer table_player)
	{
		bool buy_coin;
		bool buy_cash;
		int price = 0;

		UISupportAgent.GetFieldPlayerBuyingCondition (table_player, out buy_coin, out buy_cash, out price);

		if (buy_coin) {
			UserDataManager.instance.RemoveCoin (price);

			Messenger.Broadcast ("update_coin");
		}
	}

	/// <summary>
	/// Removes the lock curtain and switches the icon's card background to its selected and
	/// unlocked looks.
	/// </summary>
	private void UnlockCharIconComponent(int char_id)
	{
		int char_index = GetIndexFromListCharacterId (char_id);

		_list_field_player_script [char_index].RemoveBlockCurtanin ();

		_list_field_player_script[char_index].ChangeCardBgForSelected ();

		_list_field_player_script [char_index].ChangeCardBgColorForUnlocked ();
	}



	/// <summary>
	/// Converts both points into the panel's local space and keeps only the x difference. If the
	/// icon is at x 300 and the anchor at x 100, the offset is 200 and the panel springs 200 left
	/// so the icon lands on the anchor; 7.5 is the spring strength.
	/// </summary>
	public void MoveScrollViewToTargetFocusing(Vector3 posGameObject, int char_index)
	{
		Transform t_scroll_view = _scroll_view.panel.cachedTransform;

		Vector3 targetPos = t_scroll_view.InverseTransformPoint(GetTargetPosition(char_index));

		Vector3 gameobjectPos = t_scroll_view.InverseTransformPoint(posGameObject);



		Vector3 offset = gameobjectPos - targetPos;

		offset.y = 0;
		offset.z = 0;

		SpringPanel.Begin(_scroll_view.panel.cachedGameObject, t_scroll_view.localPosition - offset, 7.5f);
	}

	/// <summary>
	/// Indices up to 3 use the forward anchor, and the forward check wins over the backward one.
	/// With 10 icons, indices 0 to 3 go forward, 4 to 6 center and 7 to 9 backward; an index of -1
	/// also goes forward.
	/// </summary>
	private Vector3 GetTargetPosition(int comp_index)
	{
		if (comp_index <= 3) {
			return _transform_focusing_target_forward.position;
		} else if(comp_index >= _list_field_player_comp.Count - 3) {
			return _transform_focusing_target_backward.position;
		} else {
			return _transform_focusing_target_center.position;
		}
	}

	private int GetPlayerIndexFromFieldPlayerList(int player_id)
	{
		for (int i = 0, j = _list_field_player_id.Count; i < j; i++) {
			if (_list_field_player_id [i] == player_id) {
				return i;
			}
		}

		return -1;
	}

	public Vector3 GetVectorForSelectedFieldPlayerComponent(int player_index)
	{
		// The world position of the pooled icon at that index, which is compared with an anchor in
		// MoveScrollViewToTargetFocusing.
		return _list_field_player_comp [player_index].transform.position;
	}

	public void OnClick_FirstTeamPlayer()
	{
		OnSelect_ThisCharacter ((int)UserDataManager.instance.current_team.player_1_id);
	}
		

	public void OnClick_SecondTeamPlayer()
	{
		int second_player = (int)UserDataManager.instance.current_team.player_2_id;

		// Id 0 means no second player, so there is nothing to select.
		if (second_player == 0) {
			return;
		}

		OnSelect_ThisCharacter (second_player);
	}

	public void OnClick_BtnGoToShop()
	{
		GlobalUIAgent.instance.ShopOpened (ShopType.Player);

		GlobalUIAgent.instance.OnCalledShopFromPlayerManagerPanel ();

		// Set so that when this menu is activated again it keeps the current selection instead of
		// resetting to the first player.
		_recorded_player_focused = true;

		UISupportAgent.PlayNormalButtonSound ();


		// 겹쳐서 보여줘야하므로, 기존 스텍을 남긴채로 팝업
		MenuType recorded_menu_type = GlobalUIAgent.instance.GetStackedUIMenu_WithoutRemoving();

		// The top menu is read without popping it, then closed before the shop opens as exclusive.
		GlobalUIAgent.instance.CloseMenu (recorded_menu_type);


		GlobalUIAgent.instance.OpenMenu (MenuType.Menu_Shop, MenuStyle.Exclusive);
	}

}
