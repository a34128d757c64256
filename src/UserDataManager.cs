/*
 * Keeps the player's game state in memory as one scene-wide instance and writes each part to its
 * own file in persistent storage through GuUtil. Start builds the file paths, loads each part in a
 * fixed order, creating and saving defaults for some parts when no file exists, and then loads the
 * settings. Each changing method edits the in-memory data and then calls the matching Save method,
 * which rewrites that part's file and raises a dirty flag. GenerateSaveString packs most parts
 * into one JSON string for a cloud save, rebuilding it only while that flag is set, and
 * LoadFromGoogleSave unpacks such a string back into memory. Billing and Google Play events arrive
 * through Messenger listeners and feed the same methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using ZaltaRix.MiniJSON;

using Syrorex.Common;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using ZaltaRix.SoccerKingLeague.Common.TableGroup;

//=============================================================================================
public class UserDataManager : MonoBehaviour
{
	//---------------------------------------------------------------------------------------
	// Nested Member Variables
	//---------------------------------------------------------------------------------------
	//============================================================================
	public int bundle_version; // 갱신시 번들 버전 갱신하지만 호환올리지는 않는다.(isboot 제외)

	/// <summary>
	/// Stays null until LoadAccountData or LoadFromGoogleSave assigns it. Every coin, energy, time
	/// and flag method below dereferences it, so none of them may run before Start has loaded the
	/// data.
	/// </summary>
	private AccountData _account_data;
	/// <summary>
	/// These lists start empty. The load methods and LoadFromGoogleSave replace them with new list
	/// objects instead of refilling them, so a list reference taken from a getter before a load
	/// still points at the old list.
	/// </summary>
	private List<FieldPlayerData> _player_list = new List<FieldPlayerData>();
	private List<TeamDoctorData> _team_doctor_list = new List<TeamDoctorData>();
	private List<TrainerData> _trainer_list = new List<TrainerData>();
	/// <summary>
	/// Stays null until LoadTeamData or LoadFromGoogleSave sets it. Every team setter below writes
	/// into it directly.
	/// </summary>
	private TeamData _current_team;
	private List<LeagueData> _league_data_list = new List<LeagueData>();
	private List<StageData> _stage_data_list = new List<StageData>();
	private List<MissionData> _mission_list = new List<MissionData>();
	private List<MessageData> _message_list = new List<MessageData>();

	// 소모성 아이템 해금 정보 리스트
	private Dictionary<KeyEnum_TableItem, bool> _consumable_item_dic = new Dictionary<KeyEnum_TableItem, bool>();
	// 소모성 아이템 보유 정보 리스트
	private Dictionary<KeyEnum_TableItem, int> _consumable_item_storage = new Dictionary<KeyEnum_TableItem, int>();

	/// <summary>
	/// Replaced by LoadSettingData with either the decrypted file or a freshly built default. The
	/// instance created here only serves until then.
	/// </summary>
	private GameSetting _user_game_setting = new GameSetting();
	private AchieveComponentRecord _achieve_component_record = new AchieveComponentRecord();
	/// <summary>
	/// Holds achievement id to status. CreateNewAchieveStateDictionary fills it, and
	/// LoadAchieveStateDic replaces it when a file exists. When no file exists it stays empty.
	/// </summary>
	private Dictionary<KeyEnum_TableAchieve, KeyEnum_TableAchieveStatus> _achieve_state_dic = new Dictionary<KeyEnum_TableAchieve, KeyEnum_TableAchieveStatus>();
	/// <summary>
	/// Holds achievement id to progress count. CreateNewAchieveIncrementDictionary fills it, and
	/// LoadAchieveIncrementDic replaces it when a file exists.
	/// </summary>
	private Dictionary<KeyEnum_TableAchieve, int> _achieve_increment_dic = new Dictionary<KeyEnum_TableAchieve, int>();

	/// <summary>
	/// Starts true so that the first GenerateSaveString builds a string. Every Save method sets it
	/// again. Only LoadFromGoogleSave clears it.
	/// </summary>
	private bool _is_dirty_auto_save = true;
	/// <summary>
	/// Holds the last string built by RunGenerateSaveString or received by LoadFromGoogleSave. It
	/// is null until one of those runs.
	/// </summary>
	private string _cached_save_string;

	/// <summary>
	/// Each of these version fields takes the version of the first element of the last loaded list.
	/// An empty list or a missing file leaves the field at its previous value, which is 0 at start.
	/// </summary>
	public int saved_consumable_item_dic_version;
	public int saved_consumable_item_storage_version;
	public int saved_achieve_state_dic_version;
	public int saved_achieve_increment_dic_version;

	// 선수별 해금 정보
	public Dictionary<KeyEnum_TablePlayer, bool> player_unlock_state_dic = new Dictionary<KeyEnum_TablePlayer, bool>();

	public string text_setting = string.Empty;
	//---------------------------------------------------------------------------------------
	// Member Variables
	//---------------------------------------------------------------------------------------
	private string _user_game_setting_file_path = string.Empty;
	/// <summary>
	/// All paths stay empty strings until SetFilePath runs. Start calls it before any load, and
	/// every save and delete depends on it.
	/// </summary>
	private string _account_data_file_path = string.Empty;
	private string _player_list_file_path = string.Empty;
	private string _team_doctor_list_file_path = string.Empty;
	private string _trainer_list_file_path = string.Empty;
	private string _current_team_file_path = string.Empty;
	private string _league_data_list_file_path = string.Empty;
	private string _stage_data_list_file_path = string.Empty;
	private string _consumable_item_dic_file_path = string.Empty; // 아이템 해금 정보 파일
	private string _consumable_item_storage_file_path = string.Empty; // 아이템 보유 정보 파일
	private string _achieve_component_record_file_path = string.Empty;
	private string _achieve_state_dic_file_path = string.Empty;
	private string _achieve_increment_dic_file_path = string.Empty;
	private string _message_data_list_file_path = string.Empty;
	private string _mission_data_list_file_path = string.Empty;
	//---------------------------------------------------------------------------------------
	// Getter & Setter
	//---------------------------------------------------------------------------------------
	public static UserDataManager GetInstance() { return Inst; }
	public static UserDataManager instance { get { return Inst; } }
	/// <summary>
	/// Awake assigns this. If several instances wake, the last one to do so is what the three
	/// accessors return.
	/// </summary>
	public static UserDataManager Inst { get; protected set; }

	/// <summary>
	/// Each getter hands out the live object, not a copy. A caller that edits a list or dictionary
	/// through it must call the matching Save method, or the change stays in memory only.
	/// </summary>
	public AccountData account_data { get { return _account_data; } }
	public List<FieldPlayerData> player_list { get{return _player_list;} }
	public List<TeamDoctorData> team_doctor_list { get {return _team_doctor_list;} }
	public List<TrainerData> trainer_list { get {return _trainer_list;} }
	public  List<LeagueData> league_data_list { get { return _league_data_list; } }
	public List<StageData> stage_data_list { get { return _stage_data_list; } }
	public List<MissionData> mission_list { get { return _mission_list; } }
	public List<MessageData> message_list { get { return _message_list; } }
	public Dictionary<KeyEnum_TableItem, bool> consumable_item_dic { get { return _consumable_item_dic; } }
	public Dictionary<KeyEnum_TableItem, int> consumable_item_storage { get { return _consumable_item_storage; } }
	public GameSetting user_game_setting { get { return _user_game_setting; } }
	public AchieveComponentRecord achieve_component_record { get { return _achieve_component_record; } }
	public Dictionary<KeyEnum_TableAchieve, KeyEnum_TableAchieveStatus> achieve_state_dic { get { return _achieve_state_dic; } }
	public Dictionary<KeyEnum_TableAchieve, int> achieve_increment_dic { get { return _achieve_increment_dic; } }

	public TeamData current_team { get { return _current_team; } }

	//---------------------------------------------------------------------------------------
	public void SetFirstPlayerInTeam(int char_id)
	{
		// Each team setter writes the id both to _current_team and, cast to KeyTableEnum, to the
		// shared UserInfo. This keeps the two copies in step. Only the team file is saved here.
		_current_team.player_1_id = (KeyEnum_TablePlayer)char_id;

		UserInfoObj.Inst.userInfo.team_player_1_id = (KeyTableEnum)char_id;

		SaveTeamData();
	}
	public void SetSecondPlayerInTeam(int char_id)
	{
		_current_team.player_2_id = (KeyEnum_TablePlayer)char_id;

		UserInfoObj.Inst.userInfo.team_player_2_id = (KeyTableEnum)char_id;

		SaveTeamData();
	}

	public void SetTrainerInTeam(int trainer_id)
	{
		_current_team.trainer_id = (KeyEnum_TableTrainer)trainer_id;

		UserInfoObj.Inst.userInfo.team_trainer_id = (KeyTableEnum)trainer_id;
		SaveTeamData();
	}
	public void SetTeamDoctorInTeam(int doctor_id)
	{
		_current_team.doctor_id = (KeyEnum_TableDoctor)doctor_id;

		UserInfoObj.Inst.userInfo.team_doctor_id = (KeyTableEnum)doctor_id;
		SaveTeamData();
	}

	public void SwapFieldPlayer()
	{
		// Example: with player 1 = A and player 2 = B, temp keeps A, player 1 becomes B and player
		// 2 becomes A. UserInfo is updated after each assignment, so it ends with the same swapped
		// pair.
		KeyEnum_TablePlayer temp = _current_team.player_1_id;
		_current_team.player_1_id = _current_team.player_2_id;

		UserInfoObj.Inst.userInfo.team_player_1_id = (KeyTableEnum)_current_team.player_1_id;

		_current_team.player_2_id = temp;

		UserInfoObj.Inst.userInfo.team_player_2_id = (KeyTableEnum)_current_team.player_2_id;

		SaveTeamData();
	}
	public void RemoveSecondPlayerInTeam()
	{
		// This empties only the second slot. NONE is written to both _current_team and UserInfo so
		// that they agree.
		_current_team.player_2_id = KeyEnum_TablePlayer.NONE;
		UserInfoObj.Inst.userInfo.team_player_2_id = KeyTableEnum.NONE;

		SaveTeamData();
	}
	public void ExpiredTrainerInTeam()
	{
		// This clears the trainer slot in both copies. The trainer's own entry in _trainer_list is
		// not touched here; UpdateTrainerState handles that.
		_current_team.trainer_id = KeyEnum_TableTrainer.NONE;

		UserInfoObj.Inst.userInfo.team_trainer_id = KeyTableEnum.NONE;
		SaveTeamData();
	}
	public void ExpiredTeamDoctorInTeam()
	{
		// This clears the doctor slot in both copies. The doctor's entry in _team_doctor_list is
		// left as is.
		_current_team.doctor_id = KeyEnum_TableDoctor.NONE;

		UserInfoObj.Inst.userInfo.team_doctor_id = KeyTableEnum.NONE;
		SaveTeamData();
	}

	public void RefreshTeamDataToUserInfo()
	{
		// This copies all four team slots from _current_team into UserInfo and saves nothing. It
		// is used to bring UserInfo back in line when _current_team was replaced as a whole, for
		// example by a load.
		UserInfo userinfo = UserInfoObj.Inst.userInfo;
		userinfo.team_player_1_id = (KeyTableEnum)_current_team.player_1_id;
		userinfo.team_player_2_id = (KeyTableEnum)_current_team.player_2_id;
		userinfo.team_trainer_id = (KeyTableEnum)_current_team.trainer_id;
		userinfo.team_doctor_id = (KeyTableEnum)_current_team.doctor_id;
	}
	//---------------------------------------------------------------------------------------
	// MonoBehaviour Functions
	//---------------------------------------------------------------------------------------
	private void Awake()
	{
		// Inst is set before the listeners are registered, so a handler that reaches the manager
		// through instance finds this object.
		Inst = this;

		CreateMessenger();
	}
	private void OnDestroy()
	{
		this.StopCoroutine("UpdateAutoSave");

		// This removes the same six handler and event-name pairs that CreateMessenger added, so a
		// destroyed manager receives no further events.
		RemoveMessenger();
	}
	private void Start()
	{
		// The paths must exist before any load, because each Load method tests and reads the file
		// at its path.
		SetFilePath();

		// LoadPlayerList runs before LoadTeamData inside this call. A default team takes its
		// players from _player_list.
		LoadSavedUserData();

		// Settings load last. Their else branch calls GlobalUIAgent.instance, so that object must
		// exist by the time Start runs.
		LoadSettingData();
	}
	private void CreateMessenger()
	{
		// Two events carry a GP_GamesResult, two carry nothing, and two carry a product plus a
		// bool. Each one maps to one private handler below.
		Messenger<GP_GamesResult>.AddListener("android_google_play_achievement_updated", OnAndroidGooglePlayAchievementUpdate);
		Messenger<GP_GamesResult>.AddListener("android_google_play_score_summit", OnAndroidGooglePlayScoreSummit);
		Messenger.AddListener("android_google_play_sign_in_canceled", OnAndroidGooglePlaySignInCanceled);
		Messenger.AddListener("android_google_play_sign_in_complete", OnAndroidGooglePlaySignInComplete);
		Messenger<InAppProduct, bool>.AddListener("android_inapp_billing_unlock", OnAndroidInAppBillingUnlock);
		Messenger<InAppProduct, bool>.AddListener("android_inapp_billing_package", OnAndroidInAppBillingPackage);
	}
	private void RemoveMessenger()
	{
		Messenger<GP_GamesResult>.RemoveListener("android_google_play_achievement_updated", OnAndroidGooglePlayAchievementUpdate);
		Messenger<GP_GamesResult>.RemoveListener("android_google_play_score_summit", OnAndroidGooglePlayScoreSummit);
		Messenger.RemoveListener("android_google_play_sign_in_canceled", OnAndroidGooglePlaySignInCanceled);
		Messenger.RemoveListener("android_google_play_sign_in_complete", OnAndroidGooglePlaySignInComplete);
		Messenger<InAppProduct, bool>.RemoveListener("android_inapp_billing_unlock", OnAndroidInAppBillingUnlock);
		Messenger<InAppProduct, bool>.RemoveListener("android_inapp_billing_package", OnAndroidInAppBillingPackage);
	}
	//---------------------------------------------------------------------------------------
	// Event Reaction
	//---------------------------------------------------------------------------------------
	private void OnAndroidGooglePlayAchievementUpdate(GP_GamesResult gp_result)
	{
		// An empty or null achievement id is ignored. Otherwise the string id is converted to a
		// numeric achievement id before it is handed to AchieveAgent.
		if (String.IsNullOrEmpty(gp_result.achievementId) == false)
		{
			int achieve_id = AchieveAgent.ConvertGoogleAchieveStringIdToAchieveId(gp_result.achievementId);
			AchieveAgent.OnAndroidGooglePlayAchievementUpdate(achieve_id);
		}
	}
	private void OnAndroidGooglePlayScoreSummit(GP_GamesResult gp_result)
	{
		// The result's achievementId is compared against the honor and total leaderboard ids. A
		// result that matches neither is ignored.
		if (gp_result.achievementId == AchieveAgent.GetLeaderboardId_ForHonorPoint())
		{
			AchieveAgent.OnAndroidGooglePlayHonorScoreSummit();
		}
		else if (gp_result.achievementId == AchieveAgent.GetLeaderboardId_ForTotalPoint())
		{
			AchieveAgent.OnAndroidGooglePlayTotalScoreSummit();
		}
	}
	private void OnAndroidGooglePlaySignInCanceled()
	{

	}
	private void OnAndroidGooglePlaySignInComplete()
	{

	}
	private void OnAndroidInAppBillingUnlock(InAppProduct inapp_product, bool is_use_ui)
	{
		// The product is converted to a table key. A key of 0 means the product maps to no player,
		// and the method returns before adding one.
		int inapp_key = UISupportAgent.ConvertInAppProductEnumToTableKeyForm(inapp_product);

		// These two products trigger the free-lease purchase before the key checks. That purchase
		// therefore happens even when the product adds no player or the player is already owned.
		if (inapp_product == InAppProduct.PRODUCT_2 || inapp_product == InAppProduct.PRODUCT_HALF_2)
		{
			instance.OnBuyFreeLeasePlayer();
		}

		if (inapp_key == 0)
			return;

		// An already owned player is neither added again nor marked as a cash purchase. A repeated
		// unlock event has no further effect.
		if (UISupportAgent.IsThisPlayerPossessed(inapp_key))
			return;

		// The paid flag is set in memory only. It reaches the file with the account save that a
		// later call makes.
		instance.OnBuySomethingInCash();
		AddNewPlayer(inapp_key);
	}
	private void OnAndroidInAppBillingPackage(InAppProduct inapp_product, bool is_use_ui)
	{
		// The second event argument is passed on as add_coin. A false value grants the package's
		// characters and doctor pass without its bonus coins.
		int inapp_key = UISupportAgent.ConvertInAppProductEnumToTableKeyForm(inapp_product);
		TableShopPackage table_shop_package = UISupportAgent.GetTableShopPackage(inapp_key);

		OnBuyPackage(table_shop_package, is_use_ui);
	}
	public void OnBuyPackage(TableShopPackage table_shop_package, bool add_coin=true)
	{
		// The coins are added and saved through AddCoin, and "update_coin" is then broadcast so
		// listeners can refresh.
		if (add_coin == true)
		{
			instance.AddCoin(table_shop_package.bonus_coin_amount);
			Messenger.Broadcast("update_coin");
		}

		// 캐쉬 구매 여부 셋팅
		instance.OnBuySomethingInCash();

		// 의무팀 구매
		instance.UpdateBuyingTeamDoctorFreeUsingPass(table_shop_package.free_teamdoctor);

		// The fixed character id 1520 in either slot of the package also completes the free-lease
		// purchase.
		if (table_shop_package.character01_id == 1520 || table_shop_package.character02_id == 1520)
		{
			instance.OnBuyFreeLeasePlayer();
		}

		// A player already owned is not added again: the restore at each start sends the package
		// again.
		if (!UISupportAgent.IsThisPlayerPossessed(table_shop_package.character01_id))
			instance.AddNewPlayer(table_shop_package.character01_id);
		if (!UISupportAgent.IsThisPlayerPossessed(table_shop_package.character02_id))
			instance.AddNewPlayer(table_shop_package.character02_id);
	}
	//---------------------------------------------------------------------------------------
	// Utility method
	//---------------------------------------------------------------------------------------
	public void CreateTrainerAsDefault()
	{
		// This builds one trainer entry per table row, in table order. LoadTrainerList does
		// nothing when no file exists, so this is the method that fills the list from the table.
		List<TrainerData> list_trainer = new List<TrainerData>();

		List<TableTrainer> list_db_trainer = UISupportAgent.GetListTableTrainer();
		for (int i = 0, i_max = list_db_trainer.Count; i < i_max; ++i)
		{
			TableTrainer table_trainer = list_db_trainer[i];
			// Every entry starts with an employ_start_time of 1 January 1970. Nothing else is set,
			// so other fields keep their type defaults.
			list_trainer.Add(new TrainerData() { 
													char_table_id = (KeyEnum_TableTrainer)table_trainer.trainer_id,
													employ_start_time = new DateTime(1970, 01, 01), 
												});
		}

		// The old list is replaced, not merged, and nothing is saved. SaveTrainerList must follow
		// for the list to reach the file.
		_trainer_list = list_trainer;
	}

	public void CreateTeamDoctorAsDefault()
	{
		// This works like CreateTrainerAsDefault, but for doctors: one entry per table row, a 1970
		// start time, the list replaced, and no save.
		List<TeamDoctorData> list_team_doctor = new List<TeamDoctorData>();

		List<TableDoctor> list_db_doctor = UISupportAgent.GetListTableDoctor();
		for (int i = 0, i_max = list_db_doctor.Count; i < i_max; ++i)
		{
			TableDoctor table_doctor = list_db_doctor[i];
			list_team_doctor.Add(new TeamDoctorData() { 
														char_table_id = (KeyEnum_TableDoctor)table_doctor.doctor_id,
														employ_start_time = new DateTime(1970, 01, 01), 
													});
		}

		_team_doctor_list = list_team_doctor;
	}
	public void RefreshAccountDataForVersionUp(AccountData account_data)
	{
		// This swaps in the given object as is, with no save and no dirty flag. The next
		// SaveAccountData writes it out.
		_account_data = null;
		_account_data = account_data;
	}

	public void AddCoin(int coin_amount)
	{
		// The added amount has no cap and no check for sign, so a negative amount lowers the coins
		// with no floor. RemoveCoin is the path that floors at 0.
		_account_data.coin += coin_amount;

		SaveAccountData();
	}
	public void RemoveCoin(int coin_amount)
	{
		// The amount is taken away. The result floors at 0; for example, coin 30 with 50 becomes 0.
		_account_data.coin -= coin_amount;

		if (_account_data.coin < 0)
			_account_data.coin = 0;

		SaveAccountData();
	}
	public void OnBuySomethingInCash()
	{
		// Nothing is saved here. The flag is persisted by whichever account save comes next.
		_account_data.have_paid_in_cash = true;
	}
	public void AddCash(int cash_amount)	
	{
		// Cash is changed in memory only. It reaches the file with the next SaveAccountData call,
		// such as one made by AddCoin or the energy methods.
		_account_data.cash += cash_amount;
	}
	public void RemoveCash(int cash_amount)
	{
		// The amount is taken away, with no floor and no save.
		_account_data.cash -= cash_amount;
	}
	public void ChangeEnergy(int energy_final)
	{
		// The final value is set and then capped. Example: with a cap of 8, ChangeEnergy(12)
		// stores 8 and ChangeEnergy(5) stores 5. No lower bound is applied.
		_account_data.energy = energy_final;

		// 최대 8개
		if (_account_data.energy > GameDefine.MAX_ENERGY_ABLE_TO_AUTO_RECHARGE) 
			_account_data.energy = GameDefine.MAX_ENERGY_ABLE_TO_AUTO_RECHARGE;

		// The timestamp is refreshed on every change, whether or not the cap was applied.
		_account_data.energy_modified_time = DateTime.Now;

		SaveAccountData();
	}
	public void AddEnergy(int energy_amount)
	{
		// Unlike ChangeEnergy, this applies no cap, so energy added here can exceed
		// MAX_ENERGY_ABLE_TO_AUTO_RECHARGE.
		_account_data.energy += energy_amount;

		_account_data.energy_modified_time = DateTime.Now;

		SaveAccountData();
	}
	public void RemoveEnergy(int energy_amount)
	{
		// The amount is taken away. The result floors at 0.
		_account_data.energy -= energy_amount;

		// Example: energy 2 with RemoveEnergy(5) gives -3, which is then set to 0. Unlike the add
		// paths, energy_modified_time is not touched here.
		if (_account_data.energy < 0)
			_account_data.energy = 0;

		SaveAccountData();

	}
	public void AddEnergyCustomMission(int energy_amount)
	{
		// This has no cap or time stamp, unlike the main energy methods.
		_account_data.energy_custom_mission += energy_amount;

		SaveAccountData();
	}
	public void RemoveEnergyCustomMission(int energy_amount)
	{
		// The amount is taken away and the result floors at 0.
		_account_data.energy_custom_mission -= energy_amount;

		if (_account_data.energy_custom_mission < 0)
			_account_data.energy_custom_mission = 0;

		SaveAccountData();
	}
	//---------------------------------------------------------------------------------------
	public void OnChangedSignInState(bool sign_in_canceled)
	{

	}
	public void AddAppPlayedTime(long time_played)
	{
		// The value is added as given. Its unit is whatever the caller measures in, and the same
		// holds for AddGamePlayedTime.
		_account_data.time_app_playing += time_played;

		SaveAccountData();
	}
	public void AddGamePlayedTime(long time_played)
	{
		_account_data.time_game_played += time_played;

		SaveAccountData();
	}
	public void OnRejectionForLoadBackup()
	{
		// Once set to true, nothing in this class sets this flag back to false.
		_account_data.have_rejected_load_autosave_backup = true;

		SaveAccountData();
	}
	//---------------------------------------------------------------------------------------
	// 서버 푸쉬 서비스 관련
	//---------------------------------------------------------------------------------------
	public void AddStartCount()
	{
		// Each call adds exactly one and saves at once, so a start is counted even if the app
		// closes right after.
		_account_data.game_start_count += 1;

		SaveAccountData();
	}
	public void OnStartFreeLeasePlayerUsing()
	{
		// This only marks the lease as running. Ending it through OnEndFreeLeasePlayerUsing also
		// marks the rent period as finished.
		_account_data.on_using_free_player = true;

		SaveAccountData();
	}
	public void OnEndFreeLeasePlayerUsing()
	{
		_account_data.on_using_free_player = false;
		_account_data.have_finished_rent_period = true;

		SaveAccountData();
	}
	public void AddFreeLeasePlayerCount()
	{
		_account_data.using_free_player_count += 1;

		SaveAccountData();
	}
	public void OnBuyFreeLeasePlayer()
	{
		// The bought flag is set first. The call below then clears the lease-in-use flag, sets the
		// finished flag, and makes the one save that covers all three changes.
		_account_data.bought_free_player = true;

		OnEndFreeLeasePlayerUsing();
	}
	public void OnSeeAdsForGetCoin()
	{
		// If an ad was already seen today, the count goes up by one. Otherwise it restarts at 1.
		// Example: a count of 3 left from an earlier day becomes 1. The check runs before
		// last_see_ads_time is set to now.
		if (UISupportAgent.HaveSeenAdsForCoinToday() == true)
		{
			_account_data.today_see_ads_count += 1;
		}
		else
		{
			_account_data.today_see_ads_count = 1;
		}

		_account_data.last_see_ads_time = DateTime.Now;

		SaveAccountData();
	}
	public void OnShowFirstSalePopup()
	{
		// The popup time and count change together, so the count always matches the number of
		// recorded showings.
		_account_data.last_show_first_sale_popup = DateTime.Now;
		_account_data.show_first_sale_popup_count += 1;

		SaveAccountData();
	}
	public void UpdateLogInBonusReceivedTime(DateTime current_time)
	{
		// The time comes from the caller, not from DateTime.Now, so the caller chooses which clock
		// decides login bonus days.
		_account_data.recent_login_bonus_received_time = current_time;

		SaveAccountData();
	}
	public void UpdateMissionPlayedTime(DateTime current_time)
	{
		_account_data.recent_mission_played_time = current_time;

		SaveAccountData();
	}
	public void UpdateAllClearOnMissionEasy()
	{
		_account_data.cleared_all_in_mission_easy = true;

		SaveAccountData();
	}
	public void UpdateAllClearOnMissionNormal()
	{
		_account_data.cleared_all_in_mission_normal = true;

		SaveAccountData();
	}
	public void UpdateAllClearOnMissionHard()
	{
		_account_data.cleared_all_in_mission_hard = true;

		SaveAccountData();
	}
	public void ResetClearMissionFlag()
	{
		// All three difficulty flags are cleared together and written with one save.
		_account_data.cleared_all_in_mission_easy = false;
		_account_data.cleared_all_in_mission_normal = false;
		_account_data.cleared_all_in_mission_hard = false;
	
		SaveAccountData();
	}
	public void UpdateFirstSalePopupExpiredDate(DateTime expired_date)
	{
		_account_data.showing_first_sale_popup_expired_date = expired_date;

		SaveAccountData();
	}
	//=========================================================================================
	//=========================================================================================
	public void AddNewPlayer(int char_id)
	{
		// This does no duplicate check. The purchase handlers call IsThisPlayerPossessed before
		// it, while a direct caller may add the same player twice.
		FieldPlayerData new_player = new FieldPlayerData();
		new_player.version = this.bundle_version;
		new_player.char_table_id = (KeyEnum_TablePlayer)char_id;

		_player_list.Add(new_player);

		SavePlayerList();
	}
	public void RemovePlayer(int char_id)
	{
		KeyEnum_TablePlayer player_id = (KeyEnum_TablePlayer)char_id;

		// Only the first entry with this id is removed. The list file is saved even when no entry
		// matched.
		for (int i = 0, i_max = _player_list.Count; i < i_max; ++i)
		{
			if (_player_list[i].char_table_id == player_id)
			{
				_player_list.RemoveAt(i); // foreach 문에서는 실행 불가
				// Breaking right after RemoveAt keeps the loop from reading past the shortened
				// list, since i_max was fixed before the removal.
				break;
			}
		}

		SavePlayerList();
	}
	//=========================================================================================
	public void AddNewTrainer(int char_id)
	{
		// A new trainer starts at level 1 with the current bundle_version. It is appended in
		// memory without a save.
		TrainerData new_trainer = new TrainerData();
		new_trainer.version = this.bundle_version;
		new_trainer.char_table_id = (KeyEnum_TableTrainer)char_id;
		new_trainer.level = 1;

		_trainer_list.Add(new_trainer);
	}
	public void UpdateTrainerState(int char_id, bool on_employ)
	{
		// The loop does not break, so every entry whose id matches gets the employ change. The
		// trainer file is saved even when no entry matched.
		for (int i = 0, i_max = _trainer_list.Count; i < i_max; ++i)
		{
			if ((int)_trainer_list[i].char_table_id == char_id)
			{
				if (on_employ == true)
				{
					_trainer_list[i].OnStartEmploying();
				}
				else
				{
					_trainer_list[i].OnEndEmploying();
				}
			}
		}

		SaveTrainerList();
	}
	//---------------------------------------------------------------------------------------
	public void UpdateTeamDoctorState(int char_id, bool on_employ)
	{
		// This has the same shape as UpdateTrainerState: every matching doctor entry is changed,
		// and the doctor file is always saved.
		for (int i = 0, i_max = _team_doctor_list.Count; i < i_max; ++i)
		{
			if ( (int)_team_doctor_list[i].char_table_id == char_id)
			{
				if (on_employ == true)
				{
					_team_doctor_list[i].OnStartEmploying();
				}
				else
				{
					_team_doctor_list[i].OnEndEmploying();
				}
			}
		}

		SaveTeamDoctorList();
	}
	//---------------------------------------------------------------------------------------
	// 의무팀 이용권 정보 갱신.
	public void UpdateBuyingTeamDoctorFreeUsingPass(int free_teamdoctor)
	{
		// Any positive count unlocks free use for every doctor in the list. Zero or a negative
		// count changes nothing and skips the save.
		if (free_teamdoctor > 0)
		{
			for (int i = 0, i_max = _team_doctor_list.Count; i < i_max; ++i)
			{
				_team_doctor_list[i].free_use = true;
			}
			SaveTeamDoctorList();
		}
	}
	//=========================================================================================
	public void AddNewLeagueData(LeagueData league_data)
	{
		// The given object itself is stored, not a copy.
		_league_data_list.Add(league_data);

		SaveLeagueDataList();
	}
	public void ChangeLeagueDataContext(LeagueData league_data)
	{
		KeyEnum_TableLeague key = league_data.league_id;
		
		// Only the first entry with the same league_id is replaced, by the caller's object,
		// followed by a save. When no entry matches, a copy made by the LeagueData copy
		// constructor is appended and saved through AddNewLeagueData.
		for (int i = 0, i_max = league_data_list.Count; i < i_max; ++i)
		{
			// 리그를 클리어 또는 새로 한 리그라면 데이터를 변경, 등록을 해준다.
			if (_league_data_list[i].league_id == key)
			{
				_league_data_list[i] = league_data;

				SaveLeagueDataList();

				return;
			}
		}

		// 처음 진행하는 리그라서 갱신할 데이터가 없을 시라면 새로 등록해준다.
		AddNewLeagueData(new LeagueData(league_data));
	}
	//=========================================================================================
	public void AddNewStageData(StageData stage_data)
	{
		_stage_data_list.Add(stage_data);

		SaveStageDataList();
	}
	public void ChangeStageDataContext(StageData stage_data)
	{
		// This mirrors ChangeLeagueDataContext for stages: it replaces the first matching entry in
		// place, or appends and saves a copy when the stage is new.
		KeyEnum_TableStage key = stage_data.stage_id;
		
		for (int i = 0, i_max = _stage_data_list.Count; i < i_max; ++i)
		{
			// 스테이지를 클리어 했다면 데이터를 변경, 등록을 해준다.
			if (_stage_data_list[i].stage_id == key)
			{
				_stage_data_list[i] = stage_data;

				SaveStageDataList();

				return;
			}
		}

		// 처음 진행하는 스테이지라서 갱신할 데이터가 없을 시라면 새로 등록해준다.
		AddNewStageData(new StageData(stage_data));
	}
	public void AddStagePlayCount(int stage_id)
	{
		// 해당 스테이지를 처음 진행했는지 먼저 판단한다.
		StageData stage_data = UISupportAgent.GetStageData(stage_id);

		// 해당 스테이지를 처음 진행했다면, 새 스테이지 데이터를 만들어 준다.
		if (stage_data == null)
		{
			// A first play creates the record with play_count 1 and the version from
			// UISupportAgent. AddNewStageData saves it at once.
			instance.AddNewStageData(
				new StageData() { version = UISupportAgent.GetUserDataVersion(), stage_id = (KeyEnum_TableStage)stage_id, play_count = 1 }
			);
		}
		else
		{
			// 이미 진행한 스테이지라면, 해당 스테이지의 카운트를 증가 시켜준다.
			stage_data.play_count += 1;
		}

		// 도전업적 누적 리스트
		AddTotalPlayCount(1);
		// AddTotalPlayCount changes the record only in memory, so it is saved here. The stage list
		// is saved again even when AddNewStageData has already done so.
		SaveAchieveComponentRecord();
		SaveStageDataList();
	}
	//=========================================================================================
	// 아이템 해금여부 셋팅
	public void SetConsumableItemStage(int item_id, bool is_selected)
	{
		// The indexer adds the key when it is absent and overwrites it when present. Any item id
		// can therefore enter the dictionary through this method.
		_consumable_item_dic[(KeyEnum_TableItem)item_id] = is_selected;

		SaveConsumableItemDic();
	}
	//=========================================================================================
	public void InitalizeConsumableItemDictionary()
	{
		// 모든 아이템을 공통 리스트에 넣어둔다. 그리고 해금여부를 false로 초기화 해둔다.
		List<TableItem> list_consumable_item = UISupportAgent.GetListTableItemOfTypeConsumableForInitialization();

		// The dictionary is cleared and rebuilt from the table with every item locked.
		// Dictionary.Add throws if the table list holds the same item_id twice.
		_consumable_item_dic.Clear();
		for (int i = 0, i_max = list_consumable_item.Count; i < i_max; ++i)
		{
			_consumable_item_dic.Add((KeyEnum_TableItem)list_consumable_item[i].item_id, false);
		}

		SaveConsumableItemDic();
	}
	//=========================================================================================
	// 아이템 보유량 리스트 초기화.
	public void InitializeConsumableItemStorage()
	{
		// 모든 아이템을 공통 리스트에 넣어둔다. 그리고 보유량을 0으로 초기화 해둔다.
		List<TableItem> list_consumable_item = UISupportAgent.GetListTableItemOfTypeConsumableForInitialization();

		// The storage is rebuilt with a count of 0 for each consumable in the table, which drops
		// any counts held before.
		_consumable_item_storage.Clear();
		for (int i = 0, i_max = list_consumable_item.Count; i < i_max; ++i)
		{
			_consumable_item_storage.Add((KeyEnum_TableItem)list_consumable_item[i].item_id, 0);
		}

		SaveConsumableItemStorage();
	}
	//=========================================================================================
	// 아이템 보유량 증가.
	public void AddConsumableItemToStorage(int item_id, int increased_amount)
	{
		// An id not already in storage is ignored without a save. Only items placed there by
		// InitializeConsumableItemStorage or a load can gain stock.
		if (_consumable_item_storage.ContainsKey((KeyEnum_TableItem)item_id) == false)
		{
			return;
		}

		_consumable_item_storage[(KeyEnum_TableItem)item_id] += increased_amount;

		SaveConsumableItemStorage();
	}
	//=========================================================================================
	// 아이템 보유량 감소.
	public void RemoveConsumableItemFromStorage(int item_id, int decreased_amount)
	{
		if (_consumable_item_storage.ContainsKey((KeyEnum_TableItem)item_id) == false)
		{
			return;
		}

		// The full amount is taken with no floor. Example: a count of 2 decreased by 3 becomes -1.
		// OnUsedConsumableItemFromStorage is the path that stops at zero.
		_consumable_item_storage[(KeyEnum_TableItem)item_id] -= decreased_amount;

		SaveConsumableItemStorage();
	}
	//=========================================================================================
	// 소모성 아이템을 사용함 - 보유량 감소
	public void OnUsedConsumableItemFromStorage(List<KeyEnum_TableItem> list_item_consumable)
	{
		bool is_dirty = false;

		// Each list entry uses one unit if any are left. A repeated item uses one unit per repeat.
		// Example: storage {A:1} with the list [A, A] leaves A at 0, and the second A is skipped.
		// An item not present in storage makes the indexer throw KeyNotFoundException.
		for (int i = 0, i_max = list_item_consumable.Count; i < i_max; ++i)
		{
			// 요청한 아이템의 보유량이 0 보다 크다면
			if (_consumable_item_storage[list_item_consumable[i]] > 0)
			{
				_consumable_item_storage[list_item_consumable[i]] -= 1;

				is_dirty = true;
			}
		}

		// 보유량이 실제로 감소 되었다면, 즉 사용가능 했다면
		if (is_dirty == true)
		{
			// 파일 세이브
			SaveConsumableItemStorage();
		}
	}
	//=========================================================================================
	public void CreateNewAchieveStateDictionary()
	{
		// After clearing, only achievements whose objective_value is 0, plus HONOR_POINT_1, are
		// entered, and all of them as ACHIEVED. Any other achievement has no entry in this
		// dictionary.
		List<TableAchieve> table_achieves = ResourceFactory.instance.TableManager.TableAchieve.Values;

		_achieve_state_dic.Clear();
		for (int i = 0, i_max = table_achieves.Count; i < i_max; ++i)
		{
			if (table_achieves[i].objective_value == 0 || table_achieves[i].achieve_id == (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_1)
			{
				_achieve_state_dic.Add((KeyEnum_TableAchieve)table_achieves[i].achieve_id, KeyEnum_TableAchieveStatus.ACHIEVED);
			}
		}

		SaveAchieveStateDic();
	}
	//---------------------------------------------------------------------------------------
	public void CreateNewAchieveIncrementDictionary()
	{
		List<TableAchieve> table_achieves = ResourceFactory.instance.TableManager.TableAchieve.Values;

		_achieve_increment_dic.Clear();
		for (int i = 0, i_max = table_achieves.Count; i < i_max; ++i)
		{
			// This is the complement of the state dictionary for positive objectives: each
			// achievement with objective_value above 0, other than HONOR_POINT_1, gets a counter.
			// An achievement with a negative objective lands in neither dictionary.
			if (table_achieves[i].objective_value > 0 
				&& table_achieves[i].achieve_id != (int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_1)
			{
				// The two BUY_PLAYER_COUNT achievements start their counters at 1. Every other
				// counter starts at 0.
				if (table_achieves[i].achieve_id == (int)KeyEnum_TableAchieve.ACHIEVE_ID_BUY_PLAYER_COUNT_1 || table_achieves[i].achieve_id == (int)KeyEnum_TableAchieve.ACHIEVE_ID_BUY_PLAYER_COUNT_2)
				{
					_achieve_increment_dic.Add((KeyEnum_TableAchieve)table_achieves[i].achieve_id, 1);
				}
				else
				{
					_achieve_increment_dic.Add((KeyEnum_TableAchieve)table_achieves[i].achieve_id, 0);
				}
			}
		}

		SaveAchieveIncrementDic();
	}
	//---------------------------------------------------------------------------------------
	public void ResetConsumableItemList()
	{
		List<TableItem> list_consumable_item = UISupportAgent.GetListTableItemOfTypeConsumableForInitialization();

		for (int i = 0, i_max = list_consumable_item.Count; i < i_max; ++i)
		{
			KeyEnum_TableItem key = (KeyEnum_TableItem)list_consumable_item[i].item_id;
			// The indexer re-locks each table item and adds any item that is missing. Keys that
			// are absent from the table are kept with their current value.
			_consumable_item_dic[key] = false;
		}

		SaveConsumableItemDic();
	}
	//=========================================================================================
	public void AddTotalPlayCount(int play_count)
	{
		// This is in memory only. AddStagePlayCount saves the record right after calling it.
		_achieve_component_record.total_play_count += play_count;
	}
	//---------------------------------------------------------------------------------------
	public void AddHonorPoint(int honor_point)
	{
		// The client backup always grows first. While it stays below MAX_HONOR_POINT, the same
		// points also go into honor_point_accumulated. Once it reaches the cap, it is clamped and
		// the points are not accumulated. Example with a cap of 100: a backup of 90 plus 20 gives
		// 110, which is set to 100, and the accumulated total is left unchanged.
		_achieve_component_record.honor_point_client_backup +=honor_point;

		if (_achieve_component_record.honor_point_client_backup < GameDefine.MAX_HONOR_POINT)
		{
			_achieve_component_record.honor_point_accumulated += honor_point;
		}
		else
		{
			_achieve_component_record.honor_point_client_backup = GameDefine.MAX_HONOR_POINT;
		}
	}
	//---------------------------------------------------------------------------------------
	public void ResetHonorPointAccumulated()
	{
		// Only the accumulated total is reset. honor_point_client_backup keeps its value, so the
		// cap check in AddHonorPoint is unaffected.
		_achieve_component_record.honor_point_accumulated = 0;
	}
	//---------------------------------------------------------------------------------------
	public void UpdateTotalLeaguePoint(int new_score)
	{
		// Once the stored maximum has reached the cap, every later score is ignored and the send
		// flag stays as it was.
		if (_achieve_component_record.total_league_point_max >= GameDefine.MAX_TOTAL_LEAGUE_POINT)
		{
			return;
		}

		_achieve_component_record.send_new_total_league_point = true;
		// The new score replaces the stored one whether it is higher or lower, and is then
		// clamped. Example with a cap of 1000: storing 1200 gives 1000, after which calls return
		// early.
		_achieve_component_record.total_league_point_max = new_score;

		if (_achieve_component_record.total_league_point_max >= GameDefine.MAX_TOTAL_LEAGUE_POINT)
		{
			_achieve_component_record.total_league_point_max = GameDefine.MAX_TOTAL_LEAGUE_POINT;
		}
	}
	//---------------------------------------------------------------------------------------
	public void ResetSendNewLeagueRecordPoint()
	{
		_achieve_component_record.send_new_total_league_point = false;
	}
	//=========================================================================================
	public void CreateNewMissionData()
	{
		List<TableStage> mission_list = UISupportAgent.GetMissionStageSortedList();

		for (int i = 0, i_max = mission_list.Count; i < i_max; ++i)
		{
			// Entries are appended in the sorted order from UISupportAgent without clearing first.
			// A second call therefore adds a second entry for each mission.
			_mission_list.Add(new MissionData() { version=this.bundle_version, mission_id=(KeyEnum_TableStage)mission_list[i].stage_id });
		}

		SaveMissionDataList();
	}
	//---------------------------------------------------------------------------------------
	public void ResetMissionData()
	{
		for (int i = 0, i_max = _mission_list.Count; i < i_max; ++i)
		{
			// Only the daily clear counts are zeroed. The mission entries and ids stay.
			_mission_list[i].today_clear_count = 0;
		}

		SaveMissionDataList();
	}
	//---------------------------------------------------------------------------------------
	public void AddMissionClearCount(int mission_stage_id)
	{
		// Only the first mission with this stage id is counted, and the file is saved only when a
		// match was found.
		for (int i = 0, i_max = _mission_list.Count; i < i_max; ++i)
		{
			if ((int)_mission_list[i].mission_id == mission_stage_id)
			{
				_mission_list[i].today_clear_count += 1;

				SaveMissionDataList();

				break;
			}
		}
	}
	//=========================================================================================
	public void AddNewMessageDatas(params MessageData[] arr_md)
	{
		// Each call appends the given messages as they are, with no duplicate check on message_id,
		// and saves once.
		_message_list.AddRange(arr_md);

		SaveMessageDataList();
	}
	//---------------------------------------------------------------------------------------
	public void EnrollNewMessageDataList(List<MessageData> list_message_data)
	{
		_message_list.AddRange(list_message_data);

		SaveMessageDataList();
	}
	//---------------------------------------------------------------------------------------
	public void ChangeMessageStateToRead(MessageData msg_data)
	{
		// The first message with the same message_id is marked read. The list is saved even when
		// no message matched.
		for (int i = 0, i_max = _message_list.Count; i < i_max; ++i)
		{
			if (_message_list[i].message_id == msg_data.message_id)
			{
				_message_list[i].is_read = true;
				break;
			}
		}

		SaveMessageDataList();
	}
	//---------------------------------------------------------------------------------------
	public void RemoveMessageFromMessageDataList(MessageData msg_data)
	{
		// Only the first message with a matching id is removed. The break keeps the loop within
		// the shortened list.
		for (int i = 0, i_max = _message_list.Count; i < i_max; ++i)
		{
			if (_message_list[i].message_id == msg_data.message_id)
			{
				_message_list.RemoveAt(i);
				break;
			}
		}

		SaveMessageDataList();
	}
	//---------------------------------------------------------------------------------------
	public void ClearExpriedMessageFromMessageList()
	{
		List<MessageData> list_eligibility = new List<MessageData>();

		for (int i = 0, i_max = _message_list.Count; i < i_max; ++i)
		{
			// A message is kept only when its expired_time is strictly later than now. A message
			// expiring exactly now is dropped.
			if (_message_list[i].expired_time > DateTime.Now)
				list_eligibility.Add(_message_list[i]);
		}

		// The list is replaced and not saved, and the dirty flag is not set. References taken
		// earlier from message_list still see the old list, and the file keeps the expired
		// messages until the next SaveMessageDataList.
		_message_list = list_eligibility;
	}
	//---------------------------------------------------------------------------------------
	private void JsonTutorial()
	{
		// 원본 예제
		string json = "{ \"array\": [1.44,2,3], " +
			"\"object\": {\"key1\":\"value1\", \"key2\":256}, " +
			"\"string\": \"The quick brown fox \\\"jumps\\\" over the lazy dog \", " +
			"\"unicode\": \"\\u3041 Men\\u00fa sesi\\u00f3n\", " +
				"\"int\": 65536, " +
				"\"float\": 3.1415926, " +
				"\"bool\": true, " +
				"\"null\": null }";

		// Dictionary<string, object> 타입으로 캐스팅한다.
		var dict = Json.Deserialize(json) as Dictionary<string, object>;

		// MiniJSON returns objects as Dictionary<string, object> and arrays as List<object>, so
		// each value must be cast to the matching type before use.
		Debug.Log("deserialized: " + dict.GetType());
		Debug.Log("dict['array'][0]: " + ((List<object>)dict["array"])[0]);
		Debug.Log("dict['string']: " + (string)dict["string"]);
		Debug.Log("dict['float']: " + (double)dict["float"]); // floats come out as doubles
		Debug.Log("dict['int']: " + (long)dict["int"]); // ints come out as longs
		Debug.Log("dict['unicode']: " + (string)dict["unicode"]);

		// Dictionary 타입 객체일 시, Serialize 함수 호출을 통해 json 형식의 문자열을 반환.
		string str = Json.Serialize(dict);

		Debug.Log("serialized: " + str);
	}
	//=====================================================
	public void SetFilePath()
	{
		// Every save file is a name resolved by GuUtil.GetPersistentFilePath. There are fifteen
		// names here, one per path field, and ResetSavedUserData deletes the same fifteen.
		_user_game_setting_file_path = GuUtil.GetPersistentFilePath("user_game_setting.xml");

		_account_data_file_path = GuUtil.GetPersistentFilePath("account_data.xml");
		_player_list_file_path = GuUtil.GetPersistentFilePath("player_list.xml");
		_team_doctor_list_file_path = GuUtil.GetPersistentFilePath("team_doctor_list.xml");
		_trainer_list_file_path = GuUtil.GetPersistentFilePath("trainer_list.xml");
		_current_team_file_path = GuUtil.GetPersistentFilePath("current_team.xml");
		_league_data_list_file_path = GuUtil.GetPersistentFilePath("league_data_list.xml");
		_stage_data_list_file_path = GuUtil.GetPersistentFilePath("stage_data_list.xml");
		_consumable_item_dic_file_path = GuUtil.GetPersistentFilePath("consumable_item_dic.xml");
		_consumable_item_storage_file_path = GuUtil.GetPersistentFilePath("consumable_item_storage.xml");
		_achieve_component_record_file_path = GuUtil.GetPersistentFilePath("achieve_component_record.xml");
		_achieve_state_dic_file_path = GuUtil.GetPersistentFilePath("achieve_state_dic.xml");
		_achieve_increment_dic_file_path = GuUtil.GetPersistentFilePath("achieve_increment_dic.xml");
		_message_data_list_file_path = GuUtil.GetPersistentFilePath("message_data_list.xml");
		_mission_data_list_file_path = GuUtil.GetPersistentFilePath("mission_data_list.xml");
	}
	//=====================================================
	private void LoadSavedUserData()
	{
		// The account loads first. The player list loads before the team, because
		// CreateAndSaveTeamDataAsDefault reads _player_list[0].
		LoadAccountData();

		LoadPlayerList();
		LoadTeamDoctorList();
		LoadTrainerList();

		LoadTeamData();
		LoadLeagueDataList();
		LoadStageDataList();
		LoadConsumableItemDic();
		LoadConsumableItemStorage();

		LoadAchieveComponentRecord();
		LoadAchieveStateDic();
		LoadAchieveIncrementDic();

		LoadMessageDataList();
		LoadMissionDataList();
	}
	//---------------------------------------------------------------------------------------
	public void SyncSavedUserData()
	{
		// All version syncing is delegated to UISupportAgent with this instance's bundle_version.
		UISupportAgent.SyncAllSavedDataVersion(this.bundle_version);
	}
	//---------------------------------------------------------------------------------------
	public void ResetSavedUserData()
	{
		// Only files are deleted. All in-memory data and _cached_save_string stay as they were, so
		// a later Save would write them back.
		DeleteAccountData();

		DeletePlayerList();
		DeleteTeamDoctorList();
		DeleteTrainerList();

		DeleteTeamData();
		DeleteLeagueDataList();
		DeleteStageDataList();
		DeleteConsumableItemDic();
		DeleteConsumableItemStorage();

		DeleteAchieveComponentRecord();
		DeleteAchieveStateDic();
		DeleteAchieveIncrementDic();

		DeleteMessageDataList();
		DeleteMissionDataList();

		DeleteSettingData();
	}

	public void GenerateSaveString(Action<string> callback)
	{
		// The callback does not run at once when a string must be built. The coroutine yields one
		// frame after each part, so it gets the string several frames later.
		StartCoroutine(RunGenerateSaveString(callback));
	}

	IEnumerator RunGenerateSaveString(Action<string> callback)
	{
		// When nothing was saved since the last build, or right after LoadFromGoogleSave, no yield
		// is reached and the cached string goes straight to the callback, still inside
		// StartCoroutine.
		if (_is_dirty_auto_save)
		{
			Dictionary<string, string> save_dic = new Dictionary<string, string>();

			/// GameSetting ///
			save_dic.Add( "GameSetting", GuUtil.EncryptObject<GameSetting>(_user_game_setting, _user_game_setting_file_path));

			// Each yield spreads the work across frames. Parts are therefore read at different
			// frames, and a change made in between shows up only in the parts still to be encoded.
			yield return null;

			/// AccountData ///
			save_dic.Add("AccountData", GuUtil.EncryptObject<AccountData>(_account_data, _account_data_file_path));

			yield return null;

			/// FieldPlayerData ///
			save_dic.Add("FieldPlayerData", GuUtil.EncryptObject<List<FieldPlayerData>>(_player_list, _player_list_file_path));
			
			yield return null;

			/// TeamDoctorData ///
			save_dic.Add("TeamDoctorData", GuUtil.EncryptObject<List<TeamDoctorData>>(_team_doctor_list, _team_doctor_list_file_path));
			
			yield return null;

			/// TrainerData ///
			save_dic.Add("TrainerData", GuUtil.EncryptObject<List<TrainerData>>(_trainer_list, _trainer_list_file_path));
			
			yield return null;

			/// TeamData ///
			save_dic.Add("TeamData", GuUtil.EncryptObject<TeamData>(_current_team, _current_team_file_path));
			
			yield return null;

			/// LeagueData ///
			save_dic.Add("LeagueData", GuUtil.EncryptObject<List<LeagueData>>(_league_data_list, _league_data_list_file_path));
								
			yield return null;

			/// StageData ///
			save_dic.Add("StageData", GuUtil.EncryptObject<List<StageData>>(_stage_data_list, _stage_data_list_file_path));
			
			yield return null;

			/// ConsumableItem ///
			save_dic.Add("ConsumableItem", GuUtil.EncryptObject<List<ConsumableItem>>(ConvertConsumableItemDicToList(), _consumable_item_dic_file_path));

			yield return null;

			/// ConsumableItemStorage ///
			save_dic.Add("ConsumableItemStorage", GuUtil.EncryptObject<List<ConsumableItem>>(ConvertConsumableItemStorageToList(), _consumable_item_storage_file_path));

			yield return null;

			/// AchieveComponentRecord ///
			save_dic.Add("AchieveComponentRecord", GuUtil.EncryptObject<AchieveComponentRecord>(_achieve_component_record, _achieve_component_record_file_path));

			yield return null;

			/// AchieveStateData ///
			save_dic.Add("AchieveStateData", GuUtil.EncryptObject<List<AchieveStateData>>(ConvertAchieveStateDicToList(), _achieve_state_dic_file_path));

			yield return null;

			/// MessageData ///
			save_dic.Add("MessageData", GuUtil.EncryptObject<List<MessageData>>(_message_list, _message_data_list_file_path));

			yield return null;

			// The thirteen keys written here are the same ones LoadFromGoogleSave reads. Mission
			// data and achievement counters are not part of this string.
			_cached_save_string = ZaltaRix.MiniJSON.Json.Serialize(save_dic);
		}

		// The flag is not cleared after a build, so each call rebuilds the string until
		// LoadFromGoogleSave clears the flag.
		callback(_cached_save_string);
	}

	public void LoadFromGoogleSave(string save_str)
	{
		//deserializing by MiniJSON
		_cached_save_string = save_str;
		_is_dirty_auto_save = false;	// 구글에서 받아온 데이터를 여기서 로컬에 저장하면 의도와는 다르게 구글에다 또 저장하는 일이 벌어짐.

		// Every key below is read with the indexer, so a string without one of the thirteen keys
		// throws KeyNotFoundException partway through, after the earlier fields have already been
		// replaced.
		Dictionary<string, object> deserialized_dic = ZaltaRix.MiniJSON.Json.Deserialize(save_str) as Dictionary<string, object>;

		// Each part replaces the in-memory field only. No file is written here, and no Save method
		// runs, which keeps the dirty flag false.
		_user_game_setting = GuUtil.DecryptObjectFromString<GameSetting>(deserialized_dic["GameSetting"] as string);

		_account_data = GuUtil.DecryptObjectFromString<AccountData>(deserialized_dic["AccountData"] as string);
		_player_list = GuUtil.DecryptObjectFromString<List<FieldPlayerData>>(deserialized_dic["FieldPlayerData"] as string);
		_team_doctor_list = GuUtil.DecryptObjectFromString<List<TeamDoctorData>>(deserialized_dic["TeamDoctorData"] as string); 
		_trainer_list = GuUtil.DecryptObjectFromString<List<TrainerData>>(deserialized_dic["TrainerData"] as string);

		_current_team = GuUtil.DecryptObjectFromString<TeamData>(deserialized_dic["TeamData"] as string);
		_league_data_list = GuUtil.DecryptObjectFromString<List<LeagueData>>(deserialized_dic["LeagueData"] as string);
		_stage_data_list = GuUtil.DecryptObjectFromString<List<StageData>>(deserialized_dic["StageData"] as string);

		// The list converters also update the saved_*_version fields from the first element of
		// each decoded list.
		_consumable_item_dic = ConvertConsumableItemListToDic(GuUtil.DecryptObjectFromString<List<ConsumableItem>>(deserialized_dic["ConsumableItem"] as string));
		_consumable_item_storage = ConvertConsumableItemListToStorageDic(GuUtil.DecryptObjectFromString<List<ConsumableItem>>(deserialized_dic["ConsumableItemStorage"] as string));

		_achieve_component_record = GuUtil.DecryptObjectFromString<AchieveComponentRecord>(deserialized_dic["AchieveComponentRecord"] as string);
		_achieve_state_dic = ConvertAchieveStateDataListToDic(GuUtil.DecryptObjectFromString<List<AchieveStateData>>(deserialized_dic["AchieveStateData"] as string));
		
		_message_list = GuUtil.DecryptObjectFromString<List<MessageData>>(deserialized_dic["MessageData"] as string);
	}
	//---------------------------------------------------------------------------------------
	public void SaveSettingData()
	{
		// The settings file is written through the same GuUtil call that RunGenerateSaveString
		// uses for the settings entry.
		GuUtil.EncryptObject<GameSetting>(_user_game_setting, _user_game_setting_file_path);

		_is_dirty_auto_save = true;
	}
	//---------------------------------------------------------------------------------------
	public void LoadSettingData()
	{
		// When no file exists, the default settings are built and saved, and GlobalUIAgent is not
		// told the first-game flag. Only the file branch passes it on.
		if (GuUtil.IsFileExistInAssets(_user_game_setting_file_path) == false)
			CreateAndSaveSettingDataAsDefault();
		else
		{
			_user_game_setting = GuUtil.DecryptObject<GameSetting>(_user_game_setting_file_path);
			GlobalUIAgent.instance.SetFirstGameFlag(_user_game_setting._is_first_game);
		}
		
	}
	private void CreateAndSaveSettingDataAsDefault()
	{
		// The defaults turn on every feature and the first-game flag, and they carry the current
		// bundle_version.
		GameSetting game_setting = new GameSetting();
		game_setting.version = this.bundle_version;
		game_setting._graphic_high = true;
		game_setting._bgm_on = true;
		game_setting._effect_sound_on = true;
		game_setting._vibration_on = true;
		game_setting._alarm_on = true;
		game_setting._is_first_game = true;

		_user_game_setting = game_setting;
		SaveSettingData();
	}
	//---------------------------------------------------------------------------------------
	public void DeleteSettingData()
	{
		// Only the file is deleted. _user_game_setting keeps its values in memory.
		GuUtil.DeleteFile(_user_game_setting_file_path);
	}
	//---------------------------------------------------------------------------------------
	public void OnChangeSettingGraphicHigh(bool graphic_high)
	{
		// Each setting toggle writes one field and saves the whole settings object at once.
		_user_game_setting._graphic_high = graphic_high;
		SaveSettingData();
	}
	public void OnChangeSettingBgmOn(bool bgm_on)
	{
		_user_game_setting._bgm_on = bgm_on;
		SaveSettingData();
	}
	public void OnChangeSettingEffectSoundOn(bool effect_sound_on)
	{
		_user_game_setting._effect_sound_on = effect_sound_on;

		SaveSettingData();
	}
	public void OnChangeSettingAlarmOn(bool alarm_on)
	{
		_user_game_setting._alarm_on = alarm_on;
		SaveSettingData();
	}
	public void OnChangeSettingVibrationOn(bool vibration_on)
	{
		_user_game_setting._vibration_on = vibration_on;
		SaveSettingData();
	}
	public void OnUITutorialEnded()
	{
		_user_game_setting._is_first_game = false;
		SaveSettingData();
	}
	//---------------------------------------------------------------------------------------
	public void SaveAccountData()
	{
		// The whole account object is written on every call, so each small change rewrites the
		// full file.
		GuUtil.EncryptObject<AccountData>(_account_data, _account_data_file_path);

		_is_dirty_auto_save = true;
	}
	//---------------------------------------------------------------------------------------
	public void LoadAccountData()
	{
		// A missing file produces the default account, which is also saved. An existing file
		// replaces the field with its decrypted content.
		if (GuUtil.IsFileExistInAssets(_account_data_file_path) == false)
			CreateAndSaveAccountDataAsDefault();
		else
			_account_data = GuUtil.DecryptObject<AccountData>(_account_data_file_path);
	}
	//---------------------------------------------------------------------------------------
	private void CreateAndSaveAccountDataAsDefault()
	{
		// A new account gets the GameDefine starting coin and energy, zero cash, and an empty nick
		// name.
		AccountData account_data = new AccountData();
		account_data.version = this.bundle_version;
		account_data.account_uid = 0;
		account_data.cash = 0; // 인앱캐쉬 이른바 프리미엄 캐쉬
		account_data.coin = GameDefine.COIN_AT_GAME_START; // 일반 캐쉬
		account_data.energy = GameDefine.ENERGY_AT_GAME_START;
		account_data.energy_modified_time = DateTime.Now;
		account_data.nick_name = String.Empty; // 게스트 플레이 - 빈 문자열
		account_data.energy_custom_mission = 0;
		account_data.mail_uid = 0;
		account_data.time_app_playing = 0;
		account_data.time_game_played = 0;
		account_data.have_paid_in_cash = false;
		account_data.have_rejected_load_autosave_backup = false;

		// 서버 푸쉬 서비스 관련
		account_data.game_start_count = 0;
		account_data.on_using_free_player = false;
		account_data.using_free_player_count = 0;
		account_data.have_finished_rent_period = false;
		account_data.bought_free_player = false;
		account_data.today_see_ads_count = 0;
		account_data.last_see_ads_time = DateTime.Now;
		// These three times start one day before creation, while last_see_ads_time starts at the
		// creation time itself.
		account_data.last_show_first_sale_popup = DateTime.Now.AddDays(-1);
		account_data.show_first_sale_popup_count = 0;
		account_data.recent_login_bonus_received_time = DateTime.Now.AddDays(-1);
		account_data.recent_mission_played_time = DateTime.Now.AddDays(-1);
		account_data.cleared_all_in_mission_easy = false;
		account_data.cleared_all_in_mission_normal = false;
		account_data.cleared_all_in_mission_hard = false;

		_account_data = account_data;
		SaveAccountData();
	}
	//---------------------------------------------------------------------------------------
	private void DeleteAccountData()
	{
		GuUtil.DeleteFile(_account_data_file_path);
	}
	//---------------------------------------------------------------------------------------
	///<returns>메일 uid</returns>
	public long GenerateMailUid()
	{
		// The counter goes up before it is returned, so a fresh account's first id is 1. Saving
		// before returning means an id is not handed out twice after a restart.
		_account_data.mail_uid += 1;
		SaveAccountData();
		
		return _account_data.mail_uid;
	}
	//=========================================================================================
	public void SavePlayerList()
	{
		// The whole list is rewritten, so callers may change any entry and then call this once.
		GuUtil.EncryptObject<List<FieldPlayerData>>(_player_list, _player_list_file_path);

		_is_dirty_auto_save = true;
	}
	//---------------------------------------------------------------------------------------
	public void LoadPlayerList()
	{
		// A missing file produces the two default players, and that list is saved.
		if (GuUtil.IsFileExistInAssets(_player_list_file_path) == false)
			CreateAndSavePlayerListAsDefault();
		else
			_player_list = GuUtil.DecryptObject<List<FieldPlayerData>>(_player_list_file_path);
	}
	//---------------------------------------------------------------------------------------
	private void CreateAndSavePlayerListAsDefault()
	{
		List<FieldPlayerData> list;

		// A new game starts with two players, KAKA_FREE_CHARGE and RAPETA_FREE_CHARGE. Each
		// carries the current bundle_version.
		FieldPlayerData new_player_1 = new FieldPlayerData();
		new_player_1.version = this.bundle_version;
		new_player_1.char_table_id = KeyEnum_TablePlayer.KAKA_FREE_CHARGE;

		FieldPlayerData new_player_2 = new FieldPlayerData();
		new_player_2.version = this.bundle_version;
		new_player_2.char_table_id = KeyEnum_TablePlayer.RAPETA_FREE_CHARGE;

		list = new List<FieldPlayerData>();
		list.Add(new_player_1);
		list.Add(new_player_2);

		_player_list = list;
		SavePlayerList();
	}
	//---------------------------------------------------------------------------------------
	private void DeletePlayerList()
	{
		GuUtil.DeleteFile(_player_list_file_path);
	}
	//=========================================================================================
	public void SaveTeamDoctorList()
	{
		GuUtil.EncryptObject<List<TeamDoctorData>>(_team_doctor_list, _team_doctor_list_file_path);

		_is_dirty_auto_save = true;
	}
	//---------------------------------------------------------------------------------------
	public void LoadTeamDoctorList()
	{
		// When no file exists, the list is left as it is: empty from its initializer, or whatever
		// CreateTeamDoctorAsDefault set before. Nothing is saved.
		if (GuUtil.IsFileExistInAssets(_team_doctor_list_file_path) == false)
		{
		}
		else
			_team_doctor_list = GuUtil.DecryptObject<List<TeamDoctorData>>(_team_doctor_list_file_path);
	}
	//---------------------------------------------------------------------------------------
	private void DeleteTeamDoctorList()
	{
		GuUtil.DeleteFile(_team_doctor_list_file_path);
	}
	//=========================================================================================
	public void SaveTrainerList()
	{
		GuUtil.EncryptObject<List<TrainerData>>(_trainer_list, _trainer_list_file_path);

		_is_dirty_auto_save = true;
	}
	//---------------------------------------------------------------------------------------
	public void LoadTrainerList()
	{
		// As with doctors, a missing file leaves _trainer_list untouched and writes nothing.
		if (GuUtil.IsFileExistInAssets(_trainer_list_file_path) == false)
		{
		}
		else
			_trainer_list = GuUtil.DecryptObject<List<TrainerData>>(_trainer_list_file_path);
	}
	//---------------------------------------------------------------------------------------
	private void DeleteTrainerList()
	{
		GuUtil.DeleteFile(_trainer_list_file_path);
	}
	//=========================================================================================
	public void SaveTeamData()
	{
		// The team setters call this after every change, so the team file always holds the current
		// four slots.
		GuUtil.EncryptObject<TeamData>(_current_team, _current_team_file_path);

		_is_dirty_auto_save = true;
	}
	//---------------------------------------------------------------------------------------
	public void LoadTeamData()
	{
		// A missing file builds a default team from the player list, so LoadPlayerList must have
		// run first.
		if (GuUtil.IsFileExistInAssets(_current_team_file_path) == false)
			CreateAndSaveTeamDataAsDefault();
		else
			_current_team = GuUtil.DecryptObject<TeamData>(_current_team_file_path);
	}
	//---------------------------------------------------------------------------------------
	private void CreateAndSaveTeamDataAsDefault()
	{
		TeamData team_data = new TeamData();
		team_data.version = this.bundle_version;
		// The first player is read without a bounds check, so an empty _player_list makes this
		// throw.
		team_data.player_1_id = _player_list[0].char_table_id;
		// With only one player, the second slot is set to NONE. Example: a list of [A] gives the
		// team A plus NONE.
		team_data.player_2_id = _player_list.Count > 1 ? _player_list[1].char_table_id : KeyEnum_TablePlayer.NONE;
		team_data.trainer_id = KeyEnum_TableTrainer.NONE;
		team_data.doctor_id = KeyEnum_TableDoctor.NONE;

		_current_team = team_data;
		SaveTeamData();
	}
	//---------------------------------------------------------------------------------------
	private void DeleteTeamData()
	{
		GuUtil.DeleteFile(_current_team_file_path);
	}
	//=========================================================================================
	public void SaveLeagueDataList()
	{
		GuUtil.EncryptObject<List<LeagueData>>(_league_data_list, _league_data_list_file_path);

		_is_dirty_auto_save = true;
	}
	//---------------------------------------------------------------------------------------
	public void LoadLeagueDataList()
	{
		// A missing file starts the list with LEAGUE_001, not cleared and with a score of 0, and
		// saves it.
		if (GuUtil.IsFileExistInAssets(_league_data_list_file_path) == false)
			CreateAndSaveLeagueDataAsDefault();
		else
			_league_data_list = GuUtil.DecryptObject<List<LeagueData>>(_league_data_list_file_path);
	}
	//---------------------------------------------------------------------------------------
	private void CreateAndSaveLeagueDataAsDefault()
	{
		List<LeagueData> list = new List<LeagueData>();

		LeagueData league_data = new LeagueData();
		league_data.version = bundle_version;
		league_data.league_id = KeyEnum_TableLeague.LEAGUE_001;
		league_data.is_cleared = false;
		league_data.total_score = 0;

		list.Add(league_data);

		_league_data_list = list;

		SaveLeagueDataList();
	}
	//---------------------------------------------------------------------------------------
	private void DeleteLeagueDataList()
	{
		GuUtil.DeleteFile(_league_data_list_file_path);
	}
	//=========================================================================================
	public void SaveStageDataList()
	{
		GuUtil.EncryptObject<List<StageData>>(_stage_data_list, _stage_data_list_file_path);

		_is_dirty_auto_save = true;
	}
	//---------------------------------------------------------------------------------------
	public void LoadStageDataList()
	{
		// A missing file starts the list with a single STAGE_01 record with all counts at zero,
		// and saves it.
		if (GuUtil.IsFileExistInAssets(_stage_data_list_file_path) == false)
			CreateAndSaveStageDataListAsDefault();
		else
			_stage_data_list = GuUtil.DecryptObject<List<StageData>>(_stage_data_list_file_path);
	}
	//---------------------------------------------------------------------------------------
	private void CreateAndSaveStageDataListAsDefault()
	{
		List<StageData> list = new List<StageData>();

		StageData stage_data = new StageData();
		stage_data.stage_id = KeyEnum_TableStage.STAGE_01;
		stage_data.play_count = 0;
		stage_data.win_count = 0;
		stage_data.max_point = 0;
		stage_data.clear_rank = 0;

		list.Add(stage_data);

		_stage_data_list = list;

		SaveStageDataList();
	}
	//---------------------------------------------------------------------------------------
	private void DeleteStageDataList()
	{
		GuUtil.DeleteFile(_stage_data_list_file_path);
	}
	//=========================================
	public void SaveConsumableItemDic()
	{
		// The dictionary is flattened to a list before it is written, because the file holds a
		// List<ConsumableItem>.
		GuUtil.EncryptObject<List<ConsumableItem>>(ConvertConsumableItemDicToList(), _consumable_item_dic_file_path);

		_is_dirty_auto_save = true;
	}
	//---------------------------------------------------------------------------------------
	private List<ConsumableItem> ConvertConsumableItemDicToList()
	{
		List<ConsumableItem> list = new List<ConsumableItem>();

		foreach (KeyValuePair<KeyEnum_TableItem, bool> store_kvp in _consumable_item_dic)
		{
			// Every entry is stamped with the current bundle_version, so a save rewrites the
			// stored version whatever the loaded version was.
			list.Add(new ConsumableItem() { version=this.bundle_version, item_id = store_kvp.Key, on_possession = store_kvp.Value });
		}

		return list;
	}
	//---------------------------------------------------------------------------------------
	public void LoadConsumableItemDic()
	{
		// A missing file leaves the dictionary as it is, empty unless
		// InitalizeConsumableItemDictionary or SetConsumableItemStage filled it.
		if (GuUtil.IsFileExistInAssets(_consumable_item_dic_file_path) == false)
		{
		}
		else
		{
			List<ConsumableItem> list = GuUtil.DecryptObject<List<ConsumableItem>>(_consumable_item_dic_file_path);

			_consumable_item_dic = ConvertConsumableItemListToDic(list);
		}
	}
	//---------------------------------------------------------------------------------------
	private Dictionary<KeyEnum_TableItem, bool> ConvertConsumableItemListToDic(List<ConsumableItem> list_item)
	{
		// A null or empty list gives an empty dictionary and leaves
		// saved_consumable_item_dic_version unchanged.
		if (list_item == null || list_item.Count == 0)
		{
			return new Dictionary<KeyEnum_TableItem, bool>();
		}

		// Only the first element's version is recorded. Every element is written with the same
		// bundle_version by ConvertConsumableItemDicToList.
		saved_consumable_item_dic_version = list_item[0].version;

		Dictionary<KeyEnum_TableItem, bool> dic = new Dictionary<KeyEnum_TableItem, bool>();

		for (int i = 0, i_max = list_item.Count; i < i_max; ++i)
		{
			// Dictionary.Add throws if the list holds the same item_id twice.
			dic.Add(list_item[i].item_id, list_item[i].on_possession);
		}
		return dic;
	}
	//---------------------------------------------------------------------------------------
	private void DeleteConsumableItemDic()
	{
		GuUtil.DeleteFile(_consumable_item_dic_file_path);
	}
	//========================================
	public void SaveConsumableItemStorage()
	{
		// This uses the same ConsumableItem shape as the unlock file, but fills count instead of
		// on_possession.
		GuUtil.EncryptObject<List<ConsumableItem>>(ConvertConsumableItemStorageToList(), _consumable_item_storage_file_path);

		_is_dirty_auto_save = true;
	}
	//---------------------------------------------------------------------------------------
	private List<ConsumableItem> ConvertConsumableItemStorageToList()
	{
		List<ConsumableItem> list = new List<ConsumableItem>();

		foreach(KeyValuePair<KeyEnum_TableItem, int> store_kvp in _consumable_item_storage)
		{
			list.Add(new ConsumableItem() { version=this.bundle_version, item_id = store_kvp.Key, count = store_kvp.Value });
		}

		return list;
	}
	//---------------------------------------------------------------------------------------
	public void LoadConsumableItemStorage()
	{
		// A missing file leaves the storage dictionary untouched. Only
		// InitializeConsumableItemStorage fills it from the table.
		if (GuUtil.IsFileExistInAssets(_consumable_item_storage_file_path) == false)
		{
		}
		else
		{
			List<ConsumableItem> list = GuUtil.DecryptObject<List<ConsumableItem>>(_consumable_item_storage_file_path);

			_consumable_item_storage = ConvertConsumableItemListToStorageDic(list);
		}
	}
	//---------------------------------------------------------------------------------------
	private Dictionary<KeyEnum_TableItem, int> ConvertConsumableItemListToStorageDic(List<ConsumableItem> list_item)
	{
		// This follows the same rules as ConvertConsumableItemListToDic: an empty or null list
		// gives an empty dictionary, the first element's version is recorded, and a duplicate id
		// throws.
		if (list_item == null || list_item.Count == 0)
		{
			return new Dictionary<KeyEnum_TableItem, int>();
		}

		saved_consumable_item_storage_version = list_item[0].version;

		Dictionary<KeyEnum_TableItem, int> dic = new Dictionary<KeyEnum_TableItem, int>();

		for (int i = 0, i_max = list_item.Count; i < i_max; ++i)
		{
			dic.Add(list_item[i].item_id, list_item[i].count);
		}

		return dic;
	}
	//---------------------------------------------------------------------------------------
	private void DeleteConsumableItemStorage()
	{
		GuUtil.DeleteFile(_consumable_item_storage_file_path);
	}
	//-----------------------------------------
	//-----------------------------------------
	public void SaveAchieveComponentRecord()
	{
		GuUtil.EncryptObject<AchieveComponentRecord>(_achieve_component_record, _achieve_component_record_file_path);

		_is_dirty_auto_save = true;
	}
	//---------------------------------------------------------------------------------------
	public void LoadAchieveComponentRecord()
	{
		// A missing file produces the default record, which is saved at once.
		if (GuUtil.IsFileExistInAssets(_achieve_component_record_file_path) == false)
			CreateAndSaveAchieveComponentRecordAsDefault();
		else
			_achieve_component_record = GuUtil.DecryptObject<AchieveComponentRecord>(_achieve_component_record_file_path);
	}
	//---------------------------------------------------------------------------------------
	private void CreateAndSaveAchieveComponentRecordAsDefault()
	{
		AchieveComponentRecord achieve_component_record = new AchieveComponentRecord();
		achieve_component_record.version = this.bundle_version;
		achieve_component_record.total_win_count = 0;
		achieve_component_record.total_play_count = 0;
		achieve_component_record.total_lost_count = 0;
		// Every counter starts at 0 except total_player_count, which starts at 1.
		achieve_component_record.total_player_count = 1;

		achieve_component_record.clear_3star_count = 0;
		achieve_component_record.clear_1hp_count = 0;
		achieve_component_record.clear_short_time_count = 0;
		achieve_component_record.clear_finish_attack_count = 0;
		achieve_component_record.clear_finish_ultrashoot_count = 0;
		achieve_component_record.clear_finish_noultrashoot_count = 0;
		achieve_component_record.clear_player_rodrigoez_count = 0;
		achieve_component_record.clear_player_son_count = 0;
		achieve_component_record.clear_player_ribella_count = 0;
		achieve_component_record.clear_player_hazal_count = 0;
		achieve_component_record.clear_player_ture_count = 0;
		achieve_component_record.clear_player_suhorez_count = 0;
		achieve_component_record.clear_player_nuni_count = 0;
		achieve_component_record.clear_player_zilertan_count = 0;
		achieve_component_record.clear_player_mesa_count = 0;
		achieve_component_record.clear_player_ronalda_count = 0;
		achieve_component_record.clear_player_ronaldani_count = 0;
		achieve_component_record.no_miss_clear_count = 0;

		achieve_component_record.hp_item_buying_count = 0;
		achieve_component_record.total_buy_item_count = 0;

		achieve_component_record.total_goal_count = 0;
		achieve_component_record.total_no_goal_count = 0;
		achieve_component_record.total_attack_count = 0;
		achieve_component_record.total_pass_count = 0;
		achieve_component_record.total_get_star_count = 0;
		achieve_component_record.total_get_coin_count = 0;
		achieve_component_record.total_damaged_count = 0;
		achieve_component_record.total_solo_play_count = 0;
		achieve_component_record.total_pilsal_shoot_count = 0;

		achieve_component_record.honor_point_accumulated = 0;
		achieve_component_record.total_league_point_max = 0;
		achieve_component_record.send_new_total_league_point = false;

		_achieve_component_record = achieve_component_record;

		SaveAchieveComponentRecord();
	}
	//---------------------------------------------------------------------------------------
	private void DeleteAchieveComponentRecord()
	{
		GuUtil.DeleteFile(_achieve_component_record_file_path);
	}
	//=======================================================
	public void SaveAchieveStateDic()
	{
		// The state dictionary is flattened to one AchieveStateData per entry, each stamped with
		// bundle_version, before it is written.
		GuUtil.EncryptObject<List<AchieveStateData>>(ConvertAchieveStateDicToList(), _achieve_state_dic_file_path);

		_is_dirty_auto_save = true;
	}
	//---------------------------------------------------------------------------------------
	public void SaveAchieveIncrementDic()
	{
		// The increment counters are flattened the same way into AchieveIncrementData entries.
		GuUtil.EncryptObject<List<AchieveIncrementData>>(ConvertAchieveIncrementDicToList(), _achieve_increment_dic_file_path);

		_is_dirty_auto_save = true;
	}
	//---------------------------------------------------------------------------------------
	private List<AchieveStateData> ConvertAchieveStateDicToList()
	{
		List<AchieveStateData> list = new List<AchieveStateData>();

		foreach (KeyValuePair<KeyEnum_TableAchieve, KeyEnum_TableAchieveStatus> kvp in _achieve_state_dic)
		{
			list.Add(new AchieveStateData() { version=this.bundle_version, achieve_id = kvp.Key, achieve_state_id = kvp.Value });
		}

		return list;
	}
	//---------------------------------------------------------------------------------------
	private List<AchieveIncrementData> ConvertAchieveIncrementDicToList()
	{
		List<AchieveIncrementData> list = new List<AchieveIncrementData>();

		foreach (KeyValuePair<KeyEnum_TableAchieve, int> kvp in _achieve_increment_dic)
		{
			list.Add(new AchieveIncrementData() { version=this.bundle_version, achieve_id = kvp.Key, accumulated_count = kvp.Value });
		}

		return list;
	}
	//---------------------------------------------------------------------------------------
	public void LoadAchieveStateDic()
	{
		// A missing file leaves _achieve_state_dic as it is. CreateNewAchieveStateDictionary is
		// the method that builds it from the table.
		if (GuUtil.IsFileExistInAssets(_achieve_state_dic_file_path) == false)
		{
		}
		else
		{
			_achieve_state_dic = ConvertAchieveStateDataListToDic(GuUtil.DecryptObject<List<AchieveStateData>>(_achieve_state_dic_file_path));
		}
	}
	//---------------------------------------------------------------------------------------
	public void LoadAchieveIncrementDic()
	{
		// A missing file leaves the counters as they are, empty unless
		// CreateNewAchieveIncrementDictionary has run.
		if (GuUtil.IsFileExistInAssets(_achieve_increment_dic_file_path) == false)
		{
		}
		else
		{
			_achieve_increment_dic = ConvertAchieveIncrementDataListToDic(GuUtil.DecryptObject<List<AchieveIncrementData>>(_achieve_increment_dic_file_path));
		}
	}
	//---------------------------------------------------------------------------------------
	private Dictionary<KeyEnum_TableAchieve, KeyEnum_TableAchieveStatus> ConvertAchieveStateDataListToDic(List<AchieveStateData> list_achieve)
	{
		// A null or empty list gives an empty dictionary and does not touch
		// saved_achieve_state_dic_version. A duplicate achieve_id makes Add throw.
		if (list_achieve == null || list_achieve.Count == 0)
		{
			return new Dictionary<KeyEnum_TableAchieve, KeyEnum_TableAchieveStatus>();
		}

		saved_achieve_state_dic_version = list_achieve[0].version;

		Dictionary<KeyEnum_TableAchieve, KeyEnum_TableAchieveStatus> dic = new Dictionary<KeyEnum_TableAchieve, KeyEnum_TableAchieveStatus>();

		for (int i = 0, i_max = list_achieve.Count; i < i_max; ++i)
		{
			dic.Add(list_achieve[i].achieve_id, list_achieve[i].achieve_state_id);
		}

		return dic;
	}
	//---------------------------------------------------------------------------------------
	private Dictionary<KeyEnum_TableAchieve, int> ConvertAchieveIncrementDataListToDic(List<AchieveIncrementData> list_achieve)
	{
		// This has the same rules for the counters: an empty input gives an empty dictionary, the
		// first element's version is recorded, and a duplicate id throws.
		if (list_achieve == null || list_achieve.Count == 0)
		{
			return new Dictionary<KeyEnum_TableAchieve, int>();
		}

		saved_achieve_increment_dic_version = list_achieve[0].version;

		Dictionary<KeyEnum_TableAchieve, int> dic = new Dictionary<KeyEnum_TableAchieve, int>();

		for (int i = 0, i_max = list_achieve.Count; i < i_max; ++i)
		{
			dic.Add(list_achieve[i].achieve_id, list_achieve[i].accumulated_count);
		}

		return dic;
	}
	//---------------------------------------------------------------------------------------
	private void DeleteAchieveStateDic()
	{
		GuUtil.DeleteFile(_achieve_state_dic_file_path);
	}
	//---------------------------------------------------------------------------------------
	private void DeleteAchieveIncrementDic()
	{
		GuUtil.DeleteFile(_achieve_increment_dic_file_path);
	}
	//=======================================================
	public void SaveMissionDataList()
	{
		// Mission data is written to its own file only. GenerateSaveString does not include it.
		GuUtil.EncryptObject<List<MissionData>>(_mission_list, _mission_data_list_file_path);

		_is_dirty_auto_save = true;
	}
	//---------------------------------------------------------------------------------------
	public void LoadMissionDataList()
	{
		// A missing file leaves _mission_list as it is. CreateNewMissionData is the method that
		// fills it from the sorted mission stages.
		if (GuUtil.IsFileExistInAssets(_mission_data_list_file_path) == false)
		{
		}
		else
		{
			_mission_list = GuUtil.DecryptObject<List<MissionData>>(_mission_data_list_file_path);
		}
	}
	//---------------------------------------------------------------------------------------
	private void DeleteMissionDataList()
	{
		GuUtil.DeleteFile(_mission_data_list_file_path);
	}
	//=======================================================
	public void SaveMessageDataList()
	{
		GuUtil.EncryptObject<List<MessageData>>(_message_list, _message_data_list_file_path);

		_is_dirty_auto_save = true;
	}
	//---------------------------------------------------------------------------------------
	public void LoadMessageDataList()
	{
		// A missing file leaves the message list as it is. An existing file replaces it with a new
		// list object.
		if (GuUtil.IsFileExistInAssets(_message_data_list_file_path) == false)
		{
		}
		else
		{
			_message_list = GuUtil.DecryptObject<List<MessageData>>(_message_data_list_file_path);
		}
	}
	//---------------------------------------------------------------------------------------
	private void DeleteMessageDataList()
	{
		// Only the message file is removed. _message_list keeps its messages in memory.
		GuUtil.DeleteFile(_message_data_list_file_path);
	}
}
