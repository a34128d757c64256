/*
 * Shows one character card in a player list. Create stores the root object and the table row, then
 * fills the icon, background sprite, tint, team mark, selection mark and lock mark from
 * UISupportAgent and GlobalUIAgent state. The public toggles let the root change those marks later
 * without rebuilding the card. A click reports the card's player id back to the root.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using ZaltaRix;

public class CharIconComponent : MonoBehaviour {


	GameObject _root_obj;
	int _char_table_id;
	TablePlayer _table_player;

	public UITexture _texture_char;
	public UISprite _sprite_char_bg;

	public Transform _transform_block_curtain;
	public Transform _transform_selected_obj;
	public Transform _transform_selected_bg;

	public Transform _transform_locked;
	public Transform _transform_current_team;

	public void Create(GameObject root_obj, TablePlayer table_player){

		_root_obj = root_obj;
		_table_player = table_player;

		UpdatCharIconComponent (table_player);
	}



	void UpdatCharIconComponent(TablePlayer table_player){

		FieldPlayerData field_player_data = UISupportAgent.GetFieldPlayerData (table_player.player_id);
		// A player counts as owned exactly when field player data exists for its id.
		bool have_this_player = field_player_data == null ? false : true;
		bool is_this_team_player = UISupportAgent.IsThisPlayerTeamPlayer (table_player.player_id);


		_texture_char.mainTexture = UISupportAgent.LoadCharacterGameIcon (table_player);

		// The "active" background marks owned players; ChangeCardBgForSelected sets the same
		// sprite later.
		_sprite_char_bg.spriteName = have_this_player ? "player_card_bg_active" : "player_card_bg";


		ShowCharacterTeamSelcted ();

		// The selection mark follows the player id remembered globally for the player-management
		// menu.
		ToggleCharacterSelected (table_player.player_id == GlobalUIAgent.instance.char_selected_in_menu_player_management);

		// The lock mark is shown whenever UISupportAgent reports that the player cannot be
		// unlocked.
		ToggleCharacterLocked (!UISupportAgent.IsAbleToUnlockPlayer(table_player.player_id));




	}




	public void ShowCharacterSelectedMark(){
		ToggleCharacterSelected (true);
	}
	
	public void RemoveCharacterSelectedMark(){
		ToggleCharacterSelected (false);
	}


	public void ShowCharacterTeamSelcted(){
		FieldPlayerData field_player_data = UISupportAgent.GetFieldPlayerData (_table_player.player_id);
		bool have_this_player = field_player_data == null ? false : true;
		_sprite_char_bg.color = GetColorForCardBg (have_this_player);
		ToggleCurrentTeamMember (UISupportAgent.IsThisPlayerTeamPlayer (_table_player.player_id));
	}
	
	/// <summary>
	/// Tint rules: an owned team member gets (0.8, 1, 1), an owned player outside the team gets (1,
	/// 0.6, 1), and an unowned player stays white.
	/// </summary>
	public Color GetColorForCardBg(bool have_this_player){
		if(have_this_player){
			if(UISupportAgent.IsThisPlayerTeamPlayer(_table_player.player_id)){
				return new Color(0.8f, 1.0f, 1.0f);
			}else{
				return new Color(1.0f, 0.6f, 1.0f);
			}
		}else{
			return Color.white;
		}
		
	}



	void ToggleCharacterSelected(bool is_selected){
		_transform_selected_obj.gameObject.SetActive (is_selected);
		_transform_selected_bg.gameObject.SetActive (is_selected);
	}

	public void ShowCharacterLockedMark(){
		ToggleCharacterLocked (true);
	}
	
	public void RemoveCharacterLockedMark(){
		ToggleCharacterLocked (false);
	}

	void ToggleCharacterLocked(bool is_locked){
		_transform_locked.gameObject.SetActive (is_locked);
	}


	public void RemoveBlockCurtanin(){
	}

	public void ChangeCardBgForSelected(){
		_sprite_char_bg.spriteName = "player_card_bg_active";
	}

	/// <summary>
	/// Treats the player as owned, so the tint then depends only on team membership.
	/// </summary>
	public void ChangeCardBgColorForUnlocked(){
		_sprite_char_bg.color = GetColorForCardBg (true);
	}




	public void ToggleCurrentTeamMember(bool is_active){
		_transform_current_team.gameObject.SetActive (is_active);
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// SendMessage with the default options expects the root to have an OnSelect_ThisCharacter(int)
	/// receiver.
	/// </summary>
	public void OnClick_ThisCharacteer(){
		_root_obj.SendMessage ("OnSelect_ThisCharacter", _table_player.player_id);
	}
}
