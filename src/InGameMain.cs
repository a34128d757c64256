/*
 * Runs one in-game session as a scene singleton. Awake registers Inst, runs the InGameCalc stage
 * setup and collects the components this class ticks by hand, and Start launches a loading
 * coroutine. That coroutine loads a random stadium scene additively and starts the shadow, NPC and
 * item loaders. It spawns the keeper and one or two players, then waits until all three loaders
 * report done before it builds the state table and enters INIT. Once isReady is set, Update and
 * LateUpdate tick the current state and each operating manual behaviour; strings on the "control"
 * channel reach On_PC_Control, and GoToLobby ends the session.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Syrorex.Common;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

public class InGameMain : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null outside this component's lifetime;
	/// static helpers such as ToggleMissionUI reach the session through it.
	/// </summary>
	public static InGameMain Inst { get; protected set; }	


	public Transform debug_transform;
	public Transform backgroundTm;
	public Transform playerTm;
	
	public InGameCamera IngameCamera;
	
	public UICamera UICamera;
	
	public DevInspector DevInspector;
	
	public SpawnObjectAgent SpawnObjectAgent;
	
	public GoalPost GoalPost;
	
	public ShootIndicator ShootIndicator;
	
	public FlyingBall FlyigBall;

	public PlayerLines playerLines;
	
	public KeeperBlock KeeperBlock;
	
	public CustomMission CustomMission;
	
	public string debug_game_state = string.Empty;
	
	public SoccerPlayer PC1 { get; protected set; }
	
	/// <summary>
	/// Stays null when no second player asset is found, which is why GoToLobby checks it before
	/// use.
	/// </summary>
	public SoccerPlayer PC2 { get; protected set; }
	
	/// <summary>
	/// Starts as PC1 after loading and is replaced only through ChangePlayer.
	/// </summary>
	public SoccerPlayer CurPC { get; protected set; }
	
	public Keeper Keeper { get; protected set; }
	
	/// <summary>
	/// Null until SettingGame calls ChangeState(INIT) for the first time.
	/// </summary>
	public GameStateBase CurGameState { get { return curGameState; } }
	
	/// <summary>
	/// False until the loading coroutine finishes; Update and LateUpdate do nothing while it is
	/// false.
	/// </summary>
	public bool IsReady { get { return isReady; } }
	
	/// <summary>
	/// Cleared when loading completes and set when GoToLobby starts leaving the session.
	/// </summary>
	public bool IsIngameExit { get; set; }

	
	private GameStateBase curGameState;
	
	private bool isReady = false;
	
#region ==================== Game State ====================
	public GameStateInit gsInit;
	public GameStateIntro gsIntro;
	public GameStateTurnStart gsTurnStart;
	public GameStateRun gsRun;
	public GameStateShoot gsShoot;
	public GameStatePilsalShoot gsPilsalShoot;
	public GameStatePass gsPass;
	public GameStateTurnEnd gsTurnEnd;
	public GameStateDead gsDead;
	public GameStateResult gsResult;
	public GameStateTutorialCommnad gsTutCmd;
	public GameStateTutorialShoot gsTutShoot;
	public GameStateTutorialItem gsTutItem;
	public GameStateTutorialPilsalShoot gsTutPilsalShoot;
	public GameStateRushAttack gsRushAttack;

	/// <summary>
	/// Both collections are filled only in SettingGame: listState fixes the Init order, and
	/// dicState lets ChangeState look up a state by type, so an unregistered type throws
	/// KeyNotFoundException there.
	/// </summary>
	List<GameStateBase> listState = new List<GameStateBase>();
	Dictionary<GAME_STATE_TYPE, GameStateBase> dicState = new Dictionary<GAME_STATE_TYPE, GameStateBase>();
#endregion
	
#region ==================== Behaivor Manual ====================	
	/// <summary>
	/// Ticked by this class rather than by their own Update: only entries with IsOperation true get
	/// Process and LateProcess, in insertion order.
	/// </summary>
	List<BaseBehaviourManual> listBehaviourManual = new List<BaseBehaviourManual>();
#endregion	
	
#region ==================== Awake Destroy Start ====================
	void Awake()
	{
		Inst = this;
		
		// The previous-state marker is static, so it is reset here to keep a new session from
		// inheriting the last session's value.
		GameStateBase.PrvGameStateType = GAME_STATE_TYPE.NONE;

		// The InGameCalc setup runs in Awake, ahead of Start and therefore ahead of the loading
		// coroutine.
		InGameCalc.SetInfoFromStageTable();
		InGameCalc.SetCheckTutorialStage();
		InGameCalc.SetConsumeItems();
		InGameCalc.SetTrainer();
		InGameCalc.SetDoctor();
		InGameCalc.SetClearPoint();
		InGameCalc.SetTimer();
		
		// The order of these additions is the per-frame processing order in Update and LateUpdate.
		listBehaviourManual.Add(this.SpawnObjectAgent);
		listBehaviourManual.Add(this.GoalPost);
		listBehaviourManual.Add(this.ShootIndicator);
		listBehaviourManual.Add(FlyigBall);
		listBehaviourManual.Add(playerLines);
		listBehaviourManual.Add(this.KeeperBlock);
		listBehaviourManual.Add(this.CustomMission);
		
		// Only the spawn agent and the player lines are switched on here; the other manual
		// behaviours keep whatever IsOperation they already have.
		this.SpawnObjectAgent.SetOperation(true);
		playerLines.SetOperation (true);
	
		// Paired with DisableListener in OnDestroy, so a destroyed instance stops receiving
		// control broadcasts.
		Broadcaster<string>.EnableListener("control", On_PC_Control);
	}

	void OnDestroy()
	{
		Broadcaster<string>.DisableListener("control", On_PC_Control);
		
		TPAtlasMeshConverted.Clear();
		
		Inst = null;
	}

	void Start()
	{		
		// Loading is a coroutine because the scene load and the manager loaders span several
		// frames.
		StartCoroutine(LoadingIngameObject());
	}
#endregion
	
//=========================================================
	
#region ==================== Loading Ingame Objects ====================
	IEnumerator LoadingIngameObject()
	{
		// Without a UserInfoObj there is no user data: a resource factory is created and its
		// tables loaded so the table lookups below still work, and players are later chosen from
		// DevInspector.
		if (UserInfoObj.Inst == null)
		{
			GuUtil.InstantiateFromResource<GoalPost>("02_system/01_prefabs/prefab_resource_factory", "ResourceFactory", new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity, backgroundTm);
			ResourceFactory.instance.LoadTables();
		}

		// 스테이지당 4개씩 배경주자.
		string[] stadium_names = new string[]{"dort", "dort_big", "dort_big_night", "dort_small"};
		// Random.Range with int arguments excludes the upper bound, so the index is 0 to 3 and
		// each of the four names can be picked.
		string stadim_name = stadium_names[Random.Range (0, stadium_names.Length)];
		AsyncOperation async_stadium = Application.LoadLevelAdditiveAsync(stadim_name);
		// Yielding the AsyncOperation resumes only after the stadium scene has loaded, so
		// SetCustomMission runs against the loaded scene.
		yield return async_stadium;
		this.SpawnObjectAgent.SetCustomMission();
		
		// The three loaders run as separate coroutines side by side; IsAllReady polls their IsDone
		// flags below.
		StartCoroutine(ShadowManager.Inst.LoadInit());
		StartCoroutine(NpcManager.Inst.LoadInit());
		StartCoroutine(ItemManager.Inst.LoadInit());
		
		LoaindObjects();
		
		// Polled once per frame; if any loader never sets IsDone, the session never becomes ready.
		while (IsAllReady() == false)
		{
			yield return null;	
		}
		
		// The state table is built only after the loaders finish, so INIT is entered with shadows,
		// NPCs and items already loaded.
		SettingGame();
		
		InGameUI.Inst.HideLoadingPanel();
		
		// Set after SettingGame has entered INIT, so no state or behaviour ticks before the first
		// state is active.
		isReady = true;
		IsIngameExit = false;
		ToggleMissionUI ();
	}
	
	/// <summary>
	/// In custom mission mode the clear-point display replaces the goal score, and otherwise the
	/// reverse, so exactly one of the two is switched on.
	/// </summary>
	static void ToggleMissionUI ()
	{
		if (InGameMain.Inst.CustomMission.IsCustomMissionMode)
		{
			InGameUI.Inst.GoalScore.SetOperation(false);
			InGameUI.Inst.ClearPoint.SetOperation(true);
		}
		else
		{
			InGameUI.Inst.GoalScore.SetOperation(true);
			InGameUI.Inst.ClearPoint.SetOperation(false);
		}
	}
	
	void LoaindObjects()
	{
		// The keeper is placed at z 148, turned 180 degrees about Y and parented under the
		// background transform.
		Keeper = GuUtil.InstantiateFromResource<Keeper>("06_keeper/model_npck_power", "keeper", new Vector3(0.0f, 0.0f, 148.0f), Quaternion.Euler(0.0f, -180.0f, 0.0f), backgroundTm);


		string pc_asset = string.Empty;
		string pc2_asset = string.Empty;

		// This writes 0 into the shared user info, which makes the later != 0 check skip the
		// second player.
		if (CustomMission.IsRestricted (CUSTOM_MISSION_RESTRICT_TYPE.NO_2ND_PLAYER))
		{
			UserInfoObj.Inst.userInfo.team_player_2_id = (KeyTableEnum)0;
		}
		if (UserInfoObj.Inst == null)
		{
			// Selections 1 to 10 map to ten consecutive player table ids; any other value falls
			// back to the same id as selection 1.
			switch (DevInspector.debug_player_1)
			{
			case 1: DevInspector.debug_player_1_id = 1258; break;
			case 2: DevInspector.debug_player_1_id = 1259; break;
			case 3: DevInspector.debug_player_1_id = 1260; break;
			case 4: DevInspector.debug_player_1_id = 1261; break;
			case 5: DevInspector.debug_player_1_id = 1262; break;
			case 6: DevInspector.debug_player_1_id = 1263; break;
			case 7: DevInspector.debug_player_1_id = 1264; break;
			case 8: DevInspector.debug_player_1_id = 1265; break;
			case 9: DevInspector.debug_player_1_id = 1266; break;
			case 10: DevInspector.debug_player_1_id = 1267; break;
			default: DevInspector.debug_player_1_id = 1258; break;
			}
			switch(DevInspector.debug_player_2)
			{
			case 1: DevInspector.debug_player_2_id = 1258; break;
			case 2: DevInspector.debug_player_2_id = 1259; break;
			case 3: DevInspector.debug_player_2_id = 1260; break;
			case 4: DevInspector.debug_player_2_id = 1261; break;
			case 5: DevInspector.debug_player_2_id = 1262; break;
			case 6: DevInspector.debug_player_2_id = 1263; break;
			case 7: DevInspector.debug_player_2_id = 1264; break;
			case 8: DevInspector.debug_player_2_id = 1265; break;
			case 9: DevInspector.debug_player_2_id = 1266; break;
			case 10: DevInspector.debug_player_2_id = 1267; break;
			default: DevInspector.debug_player_2_id = 1258; break;		
			}
			// The table's char_model_name becomes the resource path under 04_pc/ used below.
			pc_asset = ExcelAgent.GetTablePlayer(DevInspector.debug_player_1_id).char_model_name;
			// An id of 0 means no second player, so pc2_asset stays empty and no second player is
			// spawned.
			if (DevInspector.debug_player_2_id != 0)
			{
				pc2_asset = ExcelAgent.GetTablePlayer(DevInspector.debug_player_2_id).char_model_name;
			}
		}
		else
		{
			pc_asset = ExcelAgent.GetTablePlayer((int)UserInfoObj.Inst.userInfo.team_player_1_id).char_model_name;
			if (UserInfoObj.Inst.userInfo.team_player_2_id != 0)
			{
				pc2_asset = ExcelAgent.GetTablePlayer((int)UserInfoObj.Inst.userInfo.team_player_2_id).char_model_name;
			}
		}
		
		// player1
		GameObject pc_go = GuUtil.InstantiateFromResource(string.Format("04_pc/{0}", pc_asset), "player1", Constant_Normal.PLAYER_START_POS, Quaternion.identity, playerTm);
		SetPlayer1(pc_go);
		// The session always starts controlling player one.
		CurPC  = PC1;
		// 2nd	player
		if (string.IsNullOrEmpty(pc2_asset) == false)
		{
			GameObject pc_go2 = GuUtil.InstantiateFromResource(string.Format("04_pc/{0}", pc2_asset), "player2", Constant_Normal.PLAYER_START_POS, Quaternion.identity, playerTm);
			SetPlayer2(pc_go2);
			// Set only when a second player has actually been spawned.
			InGameCalc.Is_Player_Change = true;
		}		
	}
	
	bool IsAllReady()
	{
		// True only when all three managers have finished their LoadInit coroutines.
		return (ShadowManager.Inst.IsDone && NpcManager.Inst.IsDone && ItemManager.Inst.IsDone);
	}
#endregion
	
//=========================================================
	
#region ==================== Setting ====================
	void SettingGame()
	{
		// Each state is put both into dicState and listState; one missing from the list would
		// never get Init, and one missing from the map could not be reached by ChangeState.
		dicState[GAME_STATE_TYPE.INIT] = gsInit;
		listState.Add(gsInit);
		
		dicState[GAME_STATE_TYPE.INTRO] = gsIntro;
		listState.Add(gsIntro);

		dicState[GAME_STATE_TYPE.TURN_START] = gsTurnStart;
		listState.Add(gsTurnStart);

		dicState[GAME_STATE_TYPE.RUN] = gsRun;
		listState.Add(gsRun);
		
		dicState[GAME_STATE_TYPE.SHOOT] = gsShoot;
		listState.Add(gsShoot);

		dicState[GAME_STATE_TYPE.PILSAL_SHOOT] = gsPilsalShoot;
		listState.Add(gsPilsalShoot);

		dicState[GAME_STATE_TYPE.PASS] = gsPass;
		listState.Add(gsPass);

		dicState[GAME_STATE_TYPE.TURN_END] = gsTurnEnd;
		listState.Add(gsTurnEnd);
		
		dicState[GAME_STATE_TYPE.DEAD] = gsDead;
		listState.Add(gsDead);

		dicState[GAME_STATE_TYPE.RESULT] = gsResult;
		listState.Add(gsResult);
		
		dicState[GAME_STATE_TYPE.TUTORIAL_COMMAND] = gsTutCmd;
		listState.Add(gsTutCmd);

		dicState[GAME_STATE_TYPE.TUTORIAL_SHOOT] = gsTutShoot;
		listState.Add(gsTutShoot);

		dicState[GAME_STATE_TYPE.TUTORIAL_ITEM] = gsTutItem;
		listState.Add(gsTutItem);

		dicState[GAME_STATE_TYPE.TUTORIAL_PILSAL_SHOOT] = gsTutPilsalShoot;
		listState.Add(gsTutPilsalShoot);

		dicState[GAME_STATE_TYPE.RUSH_ATTACK] = gsRushAttack;
		listState.Add(gsRushAttack);


		// Every registered state gets Init before any state is entered.
		for (int i = 0; i < listState.Count; i++)
		{
			listState[i].Init();
		}

		// curGameState is still null here, so ChangeState takes its first-entry path: INIT is
		// entered with no Exit call, and PrvGameStateType keeps the NONE set in Awake.
		ChangeState(GAME_STATE_TYPE.INIT);
	}
	
	/// <summary>
	/// Player info comes from the DevInspector id when there is no user data, or from team slot 1
	/// otherwise; the player is then switched on and set to the in-game action flow.
	/// </summary>
	void SetPlayer1(GameObject pc_go)
	{
		// 캐릭터
		PC1 = pc_go.GetComponent<SoccerPlayer>();
		if (UserInfoObj.Inst == null)
		{
			InGameCalc.SetPlayerInfo(PC1, DevInspector.debug_player_1_id);
		}
		else
		{
			InGameCalc.SetPlayerInfo(PC1, (int)UserInfoObj.Inst.userInfo.team_player_1_id);
		}
			
		PC1.SetOperation(true);
		PC1.SetActionFlow(ACTION_FLOW.INGAME);

	}
	
	/// <summary>
	/// Same as SetPlayer1, but it reads team slot 2 or the second DevInspector id.
	/// </summary>
	void SetPlayer2(GameObject pc_go)
	{
		// 캐릭터
		PC2 = pc_go.GetComponent<SoccerPlayer>();
		if (UserInfoObj.Inst == null)
		{
			InGameCalc.SetPlayerInfo(PC2, DevInspector.debug_player_2_id);
		}
		else
		{
			InGameCalc.SetPlayerInfo(PC2, (int)UserInfoObj.Inst.userInfo.team_player_2_id);
		}
		
		PC2.SetOperation(true);
		PC2.SetActionFlow(ACTION_FLOW.INGAME);
	}
	
	
#endregion
//=========================================================
	public void ChangePlayer(SoccerPlayer player)
	{
		// IsPlayerChanged makes ItemManager.SpawnPass return early, and the visible pass item is
		// switched off, so no pass item shows while the flag stays set.
		InGameHelper.IsPlayerChanged = true;
		ItemManager.Inst.passSrc.SetOperation (false);
		CurPC = player;
		InGameUI.Inst.Refresh();
		
	}
	
//=========================================================
#region ==================== Update LateUpdate ====================
	void Update()
	{
		// Nothing ticks until loading has finished and the INIT state has been entered.
		if (isReady == false)
		{
			return;
		}
		
		if (curGameState != null)
		{
			// The current state updates before the manual behaviours, so they see any state change
			// made earlier in this frame.
			curGameState.Update();
		}
		
		for (int i = 0; i < listBehaviourManual.Count; i++)
		{
			if (listBehaviourManual[i].IsOperation == false)
			{
				continue;
			}
			listBehaviourManual[i].Process();
		}
		
		KeyProcess();
	}
	
	void LateUpdate()
	{
		if (isReady == false)
		{
			return;
		}
		
		for (int i = 0; i < listBehaviourManual.Count; i++)
		{
			if (listBehaviourManual[i].IsOperation == false)
			{
				continue;
			}
			listBehaviourManual[i].LateProcess();
		}
		
		// The camera runs after every behaviour's LateProcess, so it follows the positions they
		// settled this frame.
		IngameCamera.LateProcess();
	}
	
	void KeyProcess()
	{
		
	}
#endregion

//=========================================================
	
#region ==================== Change State ====================
	public void ChangeState(GAME_STATE_TYPE game_state_type)
	{
		// The first call, from SettingGame, only enters the state: no Exit and no PrvGameStateType
		// update.
		if (curGameState == null)
		{
			curGameState = dicState[game_state_type];
			curGameState.Enter();
			return;
		}
		
		// A request for the state already active is ignored, so its Enter does not run again.
		if (game_state_type == curGameState.GameStateType)
		{
			return;
		}
	
		// Going from RUN to SHOOT calls gsRun.TryChangeState(SHOOT), then gsRun.Exit(), then
		// gsShoot.Enter(), and finally sets PrvGameStateType to SHOOT.
		curGameState.TryChangeState(game_state_type);
		curGameState.Exit();
	
	
		curGameState = dicState[game_state_type];
		
		curGameState.Enter();
		
		GameStateBase.PrvGameStateType = game_state_type;
		
	}
#endregion

//=========================================================
#region ==================== Ani Event ====================
	public void InGameEvent(INGAME_EVENT_TYPE event_type, string param = "")
	{
		// Animation events go to whichever state is current; before SettingGame, curGameState is
		// still null.
		curGameState.InGameAniEvent(event_type, param);
	}
#endregion

//=========================================================
#region ==================== PC Control ====================
	void On_PC_Control(string parameter)
	{
		if (parameter.Equals("c_left"))
		{
			// The argument is true for left and false for right; both directions play the same
			// move sound.
			GoogleAnalytics.InGameAction_Move (true);
			InGameHelper.PlaySound ("soccer_move");
		}
		else if (parameter.Equals("c_right"))
		{
			GoogleAnalytics.InGameAction_Move (false);
			InGameHelper.PlaySound ("soccer_move");
		}
		else if (parameter.Equals("c_attack"))
		{
		}
		else if (parameter.Equals("c_tumble"))
		{
			// A tumble releases the shoot indicator and counts the hit, and it switches to DEAD
			// when CUR_HP is 0 or below; vibration and the UI refresh still run after that switch.
			ShootIndicator.IsStop = false;
			InGameCalc.DamagedCount++;
			if (CurPC.playerInfo.CUR_HP <= 0)
			{
				Inst.ChangeState(GAME_STATE_TYPE.DEAD);
			}
			if (UISupportAgent.IsVibrationOn())
				Handheld.Vibrate();
			InGameUI.Inst.Refresh();
		}
		else if (parameter.Equals("c_shoot"))
		{
			// A shot freezes the shoot indicator until the next tumble releases it.
			ShootIndicator.IsStop = true;
			InGameCalc.ShootCount++;
		}
		else if (parameter.Equals("c_pilsal"))
		{
			// A pilsal shot counts both as a pilsal shot and as a regular shot before ChangeState
			// enters PILSAL_SHOOT.
			InGameCalc.PilsalShootCount++;
			InGameCalc.ShootCount++;
			ChangeState(GAME_STATE_TYPE.PILSAL_SHOOT);
		}
		else
		{
			// Any unrecognised control string only logs an error.
			Debug.LogError("Invalid");	
		}
	}
#endregion	

//=========================================================
#region ==================== Go To Lobby ====================
	public void GoToLobby()
	{
		// Players, NPCs and items are stopped and the music is halted before the transition; the
		// callback runs when the lobby transit reports back.
		IsIngameExit = true;
		
		PC1.SetOperation(false);
		if (PC2 != null)
		{
			PC2.SetOperation(false);
		}
		NpcManager.Inst.Reset();
		ItemManager.Inst.SetAllOperationFalse();
		
		AudioController.StopMusic();
		
		InGameHelper.Resume ();
		GameFlowAgent.instance.Transit(GameFlowState.LobbyState, (int ret) =>
		{
			StartCoroutine(UnloadUnusedAssets());
			GlobalUIAgent.instance.CloseMenu(MenuType.Menu_PausePanel);
			GlobalUIAgent.instance.OnEndConnecting();
			// The team doctor menu opens only when LocalAchieveManager reports completion.
			if (LocalAchieveManager.Inst.IsCompleted())
			{
				GlobalUIAgent.Inst.OpenMenu (MenuType.Menu_TeamDoctor_Bottom, MenuStyle.Exclusive);
			}	
		});
	}
	
	/// <summary>
	/// Destroy runs only after the unload finishes, and it triggers OnDestroy, which removes the
	/// control listener and clears Inst.
	/// </summary>
	IEnumerator UnloadUnusedAssets() {
		AsyncOperation async = Resources.UnloadUnusedAssets();
		yield return async;
		Destroy(gameObject);
	}
#endregion
}
