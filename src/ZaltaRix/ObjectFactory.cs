/*
 * Builds and releases UI menus, particle effects and player models through agents that
 * ObjectFactory picks by the key's type. Awake registers one agent each for MenuType, EFFECT_TYPE
 * and KeyEnum_TablePlayer. Each agent turns a key into a Resources path, loads the prefab through
 * ResourceFactory's layer cache and instantiates it. On release, menus go into a one-per-type
 * pool, while effects and models are destroyed. The Create methods parent and reset the new
 * object, and for menus and panels they pass the key and uid to its Menu_RootComponent.
 */
using System;
using System.IO;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using UnityEngine;
using System.Collections.Generic;

namespace ZaltaRix
{
// 메뉴타입에 따른 팩토리 에이전트
public class MenuTypeFactoryAgent : IFactoryAgent<MenuType>
{
    // 오브젝트 풀
    Dictionary<MenuType, GameObject> _object_pool = new Dictionary<MenuType, GameObject>();

    /// <summary>
    /// Maps each listed menu to its prefab path under Resources; any other MenuType yields null.
    /// </summary>
    public override string GetAssetPath(MenuType item_type)
    {
        switch (item_type)
        {
            case MenuType.Menu_Title:               return "01_ui/01_prefabs/menu_title";
            case MenuType.Menu_Lobby:               return "01_ui/01_prefabs/menu_lobby";
            case MenuType.Menu_HudOutGame:          return "01_ui/01_prefabs/menu_hud_out_game";
            case MenuType.Menu_SelectLeague:        return "01_ui/01_prefabs/menu_select_league";
            case MenuType.Menu_SelectStage:         return "01_ui/01_prefabs/menu_select_stage";
            case MenuType.Menu_GameReady:           return "01_ui/01_prefabs/menu_game_ready";
            case MenuType.Menu_PlayerManagement:    return "01_ui/01_prefabs/menu_player_management";
            case MenuType.Menu_TrainerManagement:   return "01_ui/01_prefabs/menu_trainer_management";
            case MenuType.Menu_TeamDoctorManagement:return "01_ui/01_prefabs/menu_team_doctor_management";
            case MenuType.Menu_Shop:                return "01_ui/01_prefabs/menu_shop";
            case MenuType.Menu_MailBox:             return "01_ui/01_prefabs/menu_mailbox";
            case MenuType.Menu_Mission:             return "01_ui/01_prefabs/menu_mission";
            case MenuType.Menu_Setting:             return "01_ui/01_prefabs/menu_setting";
            case MenuType.Menu_SelectTempMissionStage:  return "01_ui/01_prefabs/menu_select_temp_mission_stage";
            case MenuType.Menu_SelectCustomMission: return "01_ui/01_prefabs/menu_select_custom_mission";
            case MenuType.Menu_DailyMission:        return "01_ui/01_prefabs/menu_daily_mission";
            case MenuType.Menu_GameResult:          return "01_ui/01_prefabs/menu_game_result";
            case MenuType.Menu_GameResultCustomMission:   return "01_ui/01_prefabs/menu_game_result_custom_mission";
            case MenuType.Menu_GameResultDailyMission:    return "01_ui/01_prefabs/menu_game_result_daily_mission";
            case MenuType.Menu_MsgBox:              return "01_ui/01_prefabs/menu_msgbox";
            case MenuType.Menu_BuyTeamMember:       return "01_ui/01_prefabs/menu_buy_team_member";
            case MenuType.Menu_SuccessBuyingFromShop: return "01_ui/01_prefabs/menu_success_buying_from_shop";
            case MenuType.Menu_TrainerLevelUp:      return "01_ui/01_prefabs/menu_trainer_levelup";
            case MenuType.Menu_GoldExchange:        return "01_ui/01_prefabs/menu_gold_exchange";
            case MenuType.Menu_AskPanel:            return "01_ui/01_prefabs/menu_ask_panel";
            case MenuType.Menu_ShowAdAsk:           return "01_ui/01_prefabs/menu_show_ad_ask";
            case MenuType.Menu_RewardShowingAds:    return "01_ui/01_prefabs/menu_reward_showing_ads";
            case MenuType.Menu_PausePanel:          return "01_ui/01_prefabs/menu_pause_panel";
            case MenuType.Menu_UnlockPanel:         return "01_ui/01_prefabs/menu_unlock_info";
            case MenuType.Menu_FirstSalePopup:      return "01_ui/01_prefabs/menu_first_sale_popup";
            case MenuType.Menu_EventPromotionPopup: return "01_ui/01_prefabs/menu_event_promotion_popup";
            case MenuType.Menu_AutosaveSelection:   return "01_ui/01_prefabs/menu_autosave_selection";
            case MenuType.Menu_LoadAutoSaveData:    return "01_ui/01_prefabs/menu_load_autosave_data";
            case MenuType.Menu_EndLeasePlayerFree:  return "01_ui/01_prefabs/menu_end_lease_player_free";
            case MenuType.Menu_LogInReward:         return "01_ui/01_prefabs/menu_login_reward";
            case MenuType.Menu_MissionProgress:     return "01_ui/01_prefabs/menu_mission_progress";
            case MenuType.Menu_MissionReward:       return "01_ui/01_prefabs/menu_mission_reward";
            case MenuType.Menu_CouponEvent:         return "01_ui/01_prefabs/menu_coupon_event";
            case MenuType.Menu_AskBuyPackage:       return "01_ui/01_prefabs/menu_ask_buy_package";
            case MenuType.Menu_TeamDoctor_Guide:    return "01_ui/01_prefabs/menu_team_doctor_guide";
            case MenuType.Menu_TeamDoctor_Bottom:   return "01_ui/01_prefabs/menu_team_doctor_bottom";
        }
        return null;
    }

    public override GameObject Alloc(MenuType item_type, ResourceLayer res_layer, string asset_path)
    {
        GameObject object_item = null;

        // A pooled menu is returned as is and keeps its pool entry, so each later Alloc of that
        // type returns the same instance. Only on a miss is the prefab loaded and cloned.
        if (false == _object_pool.TryGetValue(item_type, out object_item))
        {
            // ResourceFactory caches the prefab per layer, so cloning the same menu again skips
            // Resources.Load.
            GameObject resource = ResourceFactory.instance.Load(res_layer, asset_path) as GameObject;

            object_item = UnityEngine.Object.Instantiate(resource) as GameObject;
        }

        return object_item;
    }

    public override void Free(MenuType item_type, GameObject game_object)
    {
        // The first object released for a type becomes the pooled one. A later object of that type
        // is not stored and stays where DeleteMenu left it.
        if(_object_pool.ContainsKey(item_type) == false)
        {
            _object_pool.Add(item_type, game_object);
        }
    }
}

// 파티클 타입에 따른 팩토리 에이전트
public class FxEffectFactoryAgent : IFactoryAgent<EFFECT_TYPE>
{
    public override string GetAssetPath(EFFECT_TYPE item_type)
    {
        // Effects have no path table, and CreateFx passes the path itself. The two-argument Alloc
        // would hand this agent a null path.
        return null;
    }

    public override GameObject Alloc(EFFECT_TYPE item_type, ResourceLayer res_layer, string asset_path)
    {
        GameObject resource = ResourceFactory.instance.Load(res_layer, asset_path) as GameObject;

        GameObject object_item = UnityEngine.Object.Instantiate(resource) as GameObject;

        return object_item;
    }

    public override void Free(EFFECT_TYPE item_type, GameObject game_object)
    {
        // The key is ignored, so DeleteFx can pass EFFECT_TYPE.NONE for any effect.
        UnityEngine.Object.Destroy(game_object);
    }

}

// 캐릭터 모델링 타입에 따른 에이전트
public class PlayerModelingFactoryAgent : IFactoryAgent<KeyEnum_TablePlayer>
{
    public override string GetAssetPath(KeyEnum_TablePlayer player_id)
    {
        // Looks the row up by the enum's integer value. For example, a char_model_name of
        // "keeper_01" gives "04_pc/keeper_01", and a missing row gives null.
        TablePlayer table_player = ExcelAgent.GetTablePlayer((int)player_id);

        if ( table_player != null)
        {
            return string.Format("04_pc/{0}", table_player.char_model_name );
        }

        return null;
    }
    

    public override GameObject Alloc(KeyEnum_TablePlayer player_id, ResourceLayer res_layer, string asset_path)
    {
        GameObject object_item = null;

        GameObject resource = ResourceFactory.instance.Load(res_layer, asset_path) as GameObject;

        object_item = UnityEngine.Object.Instantiate(resource) as GameObject;


        return object_item;
    }

    public override void Free(KeyEnum_TablePlayer player_id, GameObject game_object)
    {
        // Destroys whatever object is passed, so DeleteOutGamePcModeling can use one fixed key for
        // every model.
        UnityEngine.Object.Destroy(game_object);
    }
}
}


public class ObjectFactory : MonoBehaviour
{
    public static ObjectFactory Inst { get; protected set; }
    public static ObjectFactory GetInstance()
    {
        return Inst;
    }

    public static ObjectFactory instance
    {
        get { return Inst; }
    }

    /// <summary>
    /// Keyed by the key type T and holding IFactoryAgent&lt;T&gt; as object; GetFactoryAgent casts
    /// it back.
    /// </summary>
    Dictionary<Type, System.Object> _factory_agents = new Dictionary<Type, System.Object>();


    //-------------------------------------------------------------------------
    void Awake()
    {
        // Agents are registered here, so Alloc and Free called after startup find them.
        Inst = this;

        // 팩토리 에이전트 초기화
        AddFactoryAgent<MenuType>(new MenuTypeFactoryAgent());
        AddFactoryAgent<EFFECT_TYPE>(new FxEffectFactoryAgent());
        AddFactoryAgent<KeyEnum_TablePlayer>(new PlayerModelingFactoryAgent());
    }

    void OnDestroy()
    {
        Inst = null;
    }

    /// <summary>
    /// 팩토리 에이전트 반환
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public IFactoryAgent<T> GetFactoryAgent<T>()
    {
        Type type = typeof(T);
        object item = null;

        // Returns null for a key type with no registered agent.
        bool ret = _factory_agents.TryGetValue(type, out item);
        if( ret == false )
            return null;

        return item as IFactoryAgent<T>;
    }

		/// <summary>
		/// 팩토리 에이전트 추가
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="factory_agent"></param>
		public void AddFactoryAgent<T>(IFactoryAgent<T> factory_agent)
    {
        // Dictionary.Add throws ArgumentException on a second agent for the same T, so each key
        // type has exactly one agent.
        _factory_agents.Add( typeof(T), factory_agent );
    }

    /// <summary>
    /// 모델 할당
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="object_type"></param>
    /// <param name="res_layer"></param>
    /// <returns></returns>
    public GameObject Alloc<T>(T object_type, ResourceLayer res_layer )
    {
        // 에이전트를 가져온다.
        IFactoryAgent<T> factory_agent = GetFactoryAgent<T>();

        // The agent derives the path from the key. This suits menus and player models but not
        // effects, whose agent returns null.
        return factory_agent.Alloc(object_type, res_layer, factory_agent.GetAssetPath(object_type));
    }


		/// <summary>
		/// 모델 할당
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="object_type"></param>
		/// <param name="res_layer"></param>
		/// <param name="asset_path"></param>
		/// <returns></returns>
		public GameObject Alloc<T>(T object_type, ResourceLayer res_layer, string asset_path)
    {
        // 에이전트를 가져온다.
        IFactoryAgent<T> factory_agent = GetFactoryAgent<T>();

        // Used where the path is not derived from the key, as for effects.
        return factory_agent.Alloc(object_type, res_layer, asset_path);
    }

    /// <summary>
    /// 모델 해제
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="object_type"></param>
    /// <param name="game_object"></param>
    private void Free<T>(T object_type, GameObject game_object)
    {
        // 에이전트를 가져온다.
        IFactoryAgent<T> factory_agent = GetFactoryAgent<T>();
        // Reached only through the Delete methods below, whose key type selects the agent.
        factory_agent.Free(object_type, game_object);
    }
    
	/// <summary>
	/// 메뉴 생성
	/// </summary>
	/// <param name="menu_type"></param>
	/// <param name="res_layer"></param>
	/// <param name="is_ignore_reset_pos">로컬포즈값 사용 여부</param>
	/// <returns></returns>
	public GameObject CreateMenu(MenuType menu_type, ResourceLayer res_layer, long uid, bool is_ignore_reset_pos = false)
    {
        // Either the pooled menu of this type or a fresh clone of its prefab.
        GameObject new_menu_game_object = this.Alloc(menu_type, res_layer);

        if (new_menu_game_object)
        {
            // Parenting comes first, so the local position, scale and rotation below are relative
            // to the global UI root.
            new_menu_game_object.transform.parent = GlobalUIAgent.instance.ui_root;
            if (is_ignore_reset_pos == false)
            {
                new_menu_game_object.transform.localPosition = Vector3.zero;
            }
            new_menu_game_object.transform.localScale = Vector3.one;
            new_menu_game_object.transform.localRotation = Quaternion.identity;

            new_menu_game_object.SetActive(true);

            Menu_RootComponent ctrl_menu_root = new_menu_game_object.GetComponent<Menu_RootComponent>();
            // Create receives the menu type and the caller's uid only after SetActive(true).
            ctrl_menu_root.Create(menu_type, uid);
            
            return new_menu_game_object;
        }

        return null;
    }

    /// <summary>
    /// 메뉴 삭제 - 메뉴 오브젝트풀로 교체
    /// </summary>
    public void DeleteMenu(MenuType menu_type, GameObject menu_obj)
    {
        // The menu is parked under the pool root and deactivated before Free, whether or not the
        // agent keeps it.
        menu_obj.transform.parent = GlobalUIAgent.instance.obj_pool_root;
        menu_obj.SetActive(false);

        this.Free(menu_type, menu_obj);
    }

    /// <summary>
    /// 인게임 HUD 패널 생성
    /// </summary>
    /// <param name="menu_type"></param>
    /// <param name="res_layer"></param>
    /// <param name="is_ignore_reset_pos"></param>
    /// <returns></returns>
    public GameObject CreateInGamePanel(MenuType menu_type, ResourceLayer res_layer, long uid, bool is_ignore_reset_pos = false)
    {
        GameObject new_menu_game_object = this.Alloc(menu_type, res_layer);

        if (new_menu_game_object)
        {
            // Same steps as CreateMenu, except the parent is the in-game UI root.
            new_menu_game_object.transform.parent = InGameUI.Inst.ui_root;
            if (is_ignore_reset_pos == false)
            {
                new_menu_game_object.transform.localPosition = Vector3.zero;
            }
            new_menu_game_object.transform.localScale = Vector3.one;
            new_menu_game_object.transform.localRotation = Quaternion.identity;

            new_menu_game_object.SetActive(true);

            Menu_RootComponent ctrl_menu_root = new_menu_game_object.GetComponent<Menu_RootComponent>();
            ctrl_menu_root.Create(menu_type, uid);

            return new_menu_game_object;
        }

        return null;
    }

    /// <summary>
    /// 결과 패널 삭제시
    /// </summary>
    /// <param name="menu_type"></param>
    /// <param name="menu_obj"></param>
    public void DeleteResultPanel(MenuType menu_type, GameObject menu_obj)
    {
        // Releases exactly like DeleteMenu, to the global pool root, even if the panel was created
        // under the in-game root.
        menu_obj.transform.parent = GlobalUIAgent.instance.obj_pool_root;
        menu_obj.SetActive(false);

        this.Free(menu_type, menu_obj);
    }

    /// <summary>
    /// 파티클 생성
    /// </summary>
    /// <param name="res_layer"></param>
		/// <param name="fx_asset_path"></param>
		/// <param name="target_pos"></param>
		/// <returns></returns>
		public GameObject CreateFx(ResourceLayer res_layer, string fx_asset_path, Vector3 target_pos)
	{
	    // The path must be the exact name of an EFFECT_TYPE member, because Enum.Parse throws
	    // ArgumentException otherwise. The same string then serves as the Resources path and as
	    // the object's name.
	    EFFECT_TYPE effect_type = ParseFx(fx_asset_path);

		GameObject new_fx_obj = this.Alloc(effect_type, res_layer, fx_asset_path);

		if (new_fx_obj)
		{
			new_fx_obj.transform.localScale = Vector3.one;
            // Position is set in world space; the parent stays as Instantiate left it.
            new_fx_obj.transform.position = target_pos;
            new_fx_obj.name = fx_asset_path;

			return new_fx_obj;
		}

		return null;
	}

	/// <summary>
	/// 파티클 삭제
	/// </summary>
	/// <param name="fx_object"></param>
	public void DeleteFx(GameObject fx_object)
    {
        // Any key works here, because the effect agent destroys the object without reading the
        // key.
        var object_type = EFFECT_TYPE.NONE;
        this.Free(object_type, fx_object);
    }

    /// <summary>
    /// 파티클 타입 변환
    /// </summary>
    /// <returns></returns>
    public EFFECT_TYPE ParseFx(string fx_asset_path)
    {
        // Matching is case-sensitive, so a name differing only in letter case fails to parse.
        return (EFFECT_TYPE)Enum.Parse(typeof(EFFECT_TYPE), fx_asset_path);
    }

    /// <summary>
    /// pc캐릭터 모델링 생성
    /// </summary>
    /// <param name="player_id"></param>
    /// <param name="res_layer"></param>
    /// <returns></returns>
    public GameObject CreateOutGamePcModeling(KeyEnum_TablePlayer player_id , ResourceLayer res_layer)
    {
        // The path comes from the player table row for player_id. Only scale is reset; position
        // and rotation stay as in the prefab.
        GameObject new_out_game_obj = this.Alloc(player_id, res_layer);

        if (new_out_game_obj)
        {
            new_out_game_obj.transform.localScale = Vector3.one;

            return new_out_game_obj;
        }

        return null;
    }

    /// <summary>
    /// pc 모델링 삭제
    /// </summary>
    /// <param name="pc_object"></param>
    public void DeleteOutGamePcModeling(GameObject pc_object)
	{
        // This key only selects the model agent, whose Free destroys the object regardless of id.
        var player_id = KeyEnum_TablePlayer.skill_tbl_key_0;
		this.Free(player_id, pc_object);
	}
}
