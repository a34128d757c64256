/*
 * Runs a loading board that has two modes: a "connecting" view with a spinning ball sprite, and a
 * game-tip view with animated loading dots. Awake builds the sprite frame names and subscribes to
 * four Messenger events, and OnDestroy removes the same four. The update_connecting_label event
 * clears _condition_to_show_game_tip so Update cycles the spinner. The two game-tip events set
 * that flag, which freezes the spinner, and start the dot coroutine. Coroutines started here keep
 * running until end_show_connecting calls StopAllCoroutines.
 */
using UnityEngine;
using System.Collections;
using ZaltaRix;

public class BoardOnConnecting : MonoBehaviour {

	public UISprite _sprite_image;
	public UILabel _label_connecting;
	public Transform _transform_connection_root;


	public Transform _transform_loading_frame;
	public Transform[] _transform_loading_dot;
	public Transform[] _transform_game_tip;
	public Transform _transform_loading_start_game;
	public UILabel _label_loading_tip_at_loading_start_game;



	public UILabel _label_game_tip_0;
	public Transform _transform_loading_ninja_image_2nd;
    public UILabel _label_game_tip_1;


    public UILabel _label_how_to_get;
    public UILabel _label_no_damage;
    public UILabel _label_no_damage_content;
    public UILabel _label_perfect_shoot;
    public UILabel _label_perfect_shoot_content;
    public UILabel _label_suhorez_tip;


    public UILabel _label_game_tip_2;






	/// <summary>
	/// Position in _sprite_name of the frame now shown; it wraps to 0 after the last frame.
	/// </summary>
	int index;
	string[] _sprite_name;

	/// <summary>
	/// While true, ProcessSpriteAnimation returns at once, so the spinner stays on its last frame.
	/// </summary>
	bool _condition_to_show_game_tip;

	float _elapsed_time;
	/// <summary>
	/// Seconds that must pass before the spinner advances one frame.
	/// </summary>
	float _time_interval = 0.05f;

	/// <summary>
	/// The frame names are built before any message can arrive, because Update reads _sprite_name
	/// on every frame.
	/// </summary>
	void Awake(){

		InsertSpriteName ();

		Messenger<string>.AddListener ("update_connecting_label", UpdateConnectingLabel);
		Messenger.AddListener ("update_game_tip_ingame_to_outgame", UpdateShowGameTipWhenInGameToOutGame);
		Messenger.AddListener ("update_game_tip_outgame_to_ingame", UpdateShowGameTipWhenOutGameToInGame);
		Messenger.AddListener ("end_show_connecting", EndShowConnecting);
    }



	// Use this for initialization
	void Start () {
        // Fills the static tip labels from the loading text table; the last tip label joins two
        // texts with a newline.
        _label_game_tip_0.text = LocalizeAgent.instance.GetTextForLoading(2464);
        _label_game_tip_1.text = LocalizeAgent.instance.GetTextForLoading(2465);
        _label_how_to_get.text = LocalizeAgent.instance.GetTextForLoading(2568);
        _label_no_damage.text = LocalizeAgent.instance.GetTextForLoading(2569);
        _label_no_damage_content.text = LocalizeAgent.instance.GetTextForLoading(2570);
        _label_perfect_shoot.text = LocalizeAgent.instance.GetTextForLoading(2571);
        _label_perfect_shoot_content.text = LocalizeAgent.instance.GetTextForLoading(2572);
        _label_suhorez_tip.text = string.Format("{0}\n{1}", LocalizeAgent.instance.GetTextForLoading(2573), LocalizeAgent.instance.GetTextForLoading(2574));
        _label_game_tip_2.text = LocalizeAgent.instance.GetTextForLoading(2466);
    }
	
	/// <summary>
	/// Unsubscribes the same handlers added in Awake, so the messenger does not call into a
	/// destroyed board.
	/// </summary>
	void OnDestroy () {
		Messenger<string>.RemoveListener ("update_connecting_label", UpdateConnectingLabel);
		Messenger.RemoveListener ("update_game_tip_ingame_to_outgame", UpdateShowGameTipWhenInGameToOutGame);
		Messenger.RemoveListener ("update_game_tip_outgame_to_ingame", UpdateShowGameTipWhenOutGameToInGame);
		Messenger.RemoveListener ("end_show_connecting", EndShowConnecting);
	}



	void InsertSpriteName(){
		// Ten frames are named "ball_rotate_0000" to "ball_rotate_0009"; the fixed "000" prefix
		// assumes a single-digit index.
		_sprite_name = new string[10];

		for (int i = 0, icount = _sprite_name.Length; i < icount; i++) {
			_sprite_name [i] = string.Format("ball_rotate_000{0}", i);
		}

	}

	/// <summary>
	/// tip_index chooses the single tip transform left active, and -1 hides them all. Each call
	/// starts another dot coroutine next to any still running.
	/// </summary>
	void UpdateGameTip(int tip_index){

		StartCoroutine (ProcessGameLoadingDotAction ());
		_transform_loading_start_game.gameObject.SetActive (false);

		for (int j = 0, jcount = _transform_game_tip.Length; j < jcount; j++) {
			_transform_game_tip[j].gameObject.SetActive(j == tip_index);
		}

		// The frame is shown only for tips 0, 1 and 2, so any other index, including -1, hides it.
		_transform_loading_frame.gameObject.SetActive ((tip_index == 0) || (tip_index == 1) || (tip_index == 2));

		// Only tip 0 has an extra animation, the blinking second ninja image.
		switch (tip_index) {
		case 0 :
			StartCoroutine (ProcessForGameTip_0 ());
			break;
		case 1:
			break;
		case 2 :
			break;
		}

	}

	/// <summary>
	/// Switches to the connecting view: the spinner resumes, all tips and the frame are hidden
	/// through index -1, and the label shows the given text.
	/// </summary>
	void UpdateConnectingLabel(string context){
		_condition_to_show_game_tip = false;
		_transform_connection_root.gameObject.SetActive (true);
		UpdateGameTip (-1);
		_label_connecting.text = context;
	}

	void InsertLabelConnecting(){
		_label_connecting.text = LocalizeAgent.instance.GetTextForUIText (2330);
	}

	void UpdateShowGameTipWhenInGameToOutGame(){
		_condition_to_show_game_tip = true;
		_transform_connection_root.gameObject.SetActive (false);
		// Random.Range with int arguments excludes the maximum, so this picks an index from 0 to
		// Length-1. For example, with four tips, index 3 shows its tip without the frame.
		UpdateGameTip (Random.Range (0, _transform_game_tip.Length));

	}

	void UpdateShowGameTipWhenOutGameToInGame(){

		_condition_to_show_game_tip = true;
		_transform_connection_root.gameObject.SetActive (false);

		UpdateGameTipForLoadingStart ();
	}

	/// <summary>
	/// Loading-start variant: the frame is shown, every regular tip is hidden, and the start-game
	/// panel shows a tip chosen by UISupportAgent.
	/// </summary>
	void UpdateGameTipForLoadingStart(){
		_transform_loading_frame.gameObject.SetActive (true);
		StartCoroutine (ProcessGameLoadingDotAction ());
		for (int j = 0, jcount = _transform_game_tip.Length; j < jcount; j++) {
			_transform_game_tip[j].gameObject.SetActive(false);
		}
		_transform_loading_start_game.gameObject.SetActive (true);
		_label_loading_tip_at_loading_start_game.text = UISupportAgent.GetGameTipForLoadingGameStart ();
	}

	/// <summary>
	/// Stops the dot and ninja coroutines; the objects they toggled keep whatever active state they
	/// last had.
	/// </summary>
	void EndShowConnecting(){
		StopAllCoroutines ();
	}




	// Update is called once per frame
	void Update () {


		ProcessSpriteAnimation ();

	}



	/// <summary>
	/// Adds frame time until it passes _time_interval, then advances one sprite frame and wraps
	/// from 9 back to 0.
	/// </summary>
	void ProcessSpriteAnimation(){

		if (_condition_to_show_game_tip) {
			return;
		}

		_elapsed_time += Time.deltaTime;


		if (_elapsed_time > _time_interval) {

			index++;

			if (index >= _sprite_name.Length) {
				index = 0;
			}


			_sprite_image.spriteName = _sprite_name [index];
			// The count resets to zero instead of subtracting the interval, so any time past 0.05
			// s is dropped.
			_elapsed_time = 0.0f;
		}


	}





	/// <summary>
	/// Lights dots one by one every 0.2 s. With 3 dots the lit count steps 0,1,2,3 and then resets
	/// to 0, giving a 0.8 s cycle. The loop is capped at 1000 steps, about 200 s.
	/// </summary>
	IEnumerator ProcessGameLoadingDotAction(){

		int dot_count = _transform_loading_dot.Length;

		int lit_dot_count = 0;

		int count = 0;
		int max_count = 1000;

		while (count < max_count) {

			for (int i = 0; i < dot_count; i++) {

				_transform_loading_dot[i].gameObject.SetActive(i < lit_dot_count);

			}

			count++;
			lit_dot_count++;
			yield return new WaitForSeconds(0.2f);
			// The check runs after the yield, so the "all lit" state (lit == dot_count) is shown
			// for a full step before the reset.
			if(lit_dot_count > dot_count){
				lit_dot_count = 0;
			}

		}
	}


	/// <summary>
	/// Blinks the second ninja image every 0.6 s, starting hidden, for at most 1000 steps, about
	/// 600 s.
	/// </summary>
	IEnumerator ProcessForGameTip_0(){

		int count = 0;
		int max_count = 1000;
		bool is_active = false;

		while (count < max_count) {
			_transform_loading_ninja_image_2nd.gameObject.SetActive(is_active);
			is_active = !is_active;
			count++;
			yield return new WaitForSeconds(0.6f);
		}

	}

}
