/*
 * Turns two pattern assets into lists of NPC and item spawn entries, and releases each entry once
 * the player's forward position reaches its trigger point. SetData clears every list, resets the
 * NPC and item managers, and loads the first and second patterns. It then draws a random number of
 * seed positions and gives each one an item type. DoProcess, the base class hook, handles NPCs and
 * then items. Every entry carries an isSpawned flag that is set once its trigger is passed,
 * whether or not anything was actually spawned, so no entry is handled twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Syrorex.Common;
using System;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class SpawnObjectAgent : BaseBehaviourManual
{
    /// <summary>
    /// Every NPC entry from both patterns, in load order. Process_Npc and SetNpcFlagAfterPass walk
    /// only this combined list, while the per-kind lists below hold the same objects grouped by
    /// kind.
    /// </summary>
    public List<DataSpawnBase> list_npc_all = new List<DataSpawnBase>();

    public List<DataSpawnNpc_Stopped> list_npc_stopped = new List<DataSpawnNpc_Stopped>();
    public List<DataSpawnNpc_Normal> list_npc_normal = new List<DataSpawnNpc_Normal>();
    public List<DataSpawnNpc_OneStepAside> list_npc_one_step_aside = new List<DataSpawnNpc_OneStepAside>();
    public List<DataSpawnNpc_Rush> list_npc_rush = new List<DataSpawnNpc_Rush>();
    public List<DataSpawnNpc_Bunsin> list_npc_bunsin = new List<DataSpawnNpc_Bunsin>();

    /// <summary>
    /// Pattern items whose type is not attack, magnet, heart, pass or seed land here, including the
    /// star items filtered in Process_Item.
    /// </summary>
    public List<DataSpawnItem> list_item = new List<DataSpawnItem>();
    public List<DataSpawnItem> list_item_attack = new List<DataSpawnItem>();
    public List<DataSpawnItem> list_item_heart = new List<DataSpawnItem>();
    public List<DataSpawnItem> list_item_magnet = new List<DataSpawnItem>();
    public List<DataSpawnItem> list_item_pass = new List<DataSpawnItem>();
    /// <summary>
    /// Positions marked as seed in the pattern. They are not processed directly and become items
    /// only when SetIngameItemSeed copies one into a seed_spawn list with a drawn type.
    /// </summary>
    public List<DataSpawnItem> list_item_seed = new List<DataSpawnItem>();

    /// <summary>
    /// Seed positions chosen for each type. The same seed object can end up in several of these
    /// lists. Process_Item handles pass, heart, attack and magnet in that order, so the first of
    /// those lists to reach a shared seed spawns it and marks it, and the later lists skip it.
    /// </summary>
    public List<DataSpawnItem> list_item_seed_spawn_pass = new List<DataSpawnItem>();
    public List<DataSpawnItem> list_item_seed_spawn_heart = new List<DataSpawnItem>();
    public List<DataSpawnItem> list_item_seed_spawn_attack = new List<DataSpawnItem>();
    public List<DataSpawnItem> list_item_seed_spawn_magnet = new List<DataSpawnItem>();

    public void SetData(string first_pattern, string second_pattern)
    {
        // Every list is cleared first because SetPatternData and SetIngameItemSeed only append.
        // Without this, entries from a previous run would carry into the new one.
        list_npc_all.Clear();

        list_npc_stopped.Clear();
        list_npc_normal.Clear();
        list_npc_one_step_aside.Clear();
        list_npc_rush.Clear();
        list_npc_bunsin.Clear();

        list_item.Clear();
        list_item_attack.Clear();
        list_item_magnet.Clear();
        list_item_heart.Clear();
        list_item_pass.Clear();
        list_item_seed.Clear();

        list_item_seed_spawn_pass.Clear();
        list_item_seed_spawn_heart.Clear();
        list_item_seed_spawn_attack.Clear();
        list_item_seed_spawn_magnet.Clear();


        NpcManager.Inst.Reset();
        ItemManager.Inst.SetAllOperationFalse();

        // Patterns must load before seeding, because SetIngameItemSeed draws its positions from
        // list_item_seed, which only SetPatternData fills. The first pattern's entries are tagged
        // 0 and the second's 1.
        SetPatternData(first_pattern, 0);
        SetPatternData(second_pattern, 1);

        SetIngameItemSeed();
    }

    void SetIngameItemSeed()
    {
        // Without user info no seeds are chosen, so the seed_spawn lists stay empty and seed
        // positions produce no items.
        if (UserInfoObj.Inst == null)
            return;

        // The current stage's row supplies the item count range here and the pass, heart and
        // magnet weights used by GetRandomItemType.
        TableStage _Selected_Stage_Table = ExcelAgent.GetTableStage(InGameCalc.GetCurrentStageID());

        // Unity's integer Random.Range excludes its upper bound, so the +1 makes the maximum
        // reachable. For example, item_spawn_min 2 and item_spawn_max 4 give 2, 3 or 4 draws.
        int randomItemCount = UnityEngine.Random.Range(_Selected_Stage_Table.item_spawn_min, _Selected_Stage_Table.item_spawn_max+1);

        for (int i = 0; i < randomItemCount; i++)
        {
            //랜덤으로 패스/하트/공격/자석 타입
            ITEM_TYPE type = GetRandomItemType(_Selected_Stage_Table);

            // Shuffling before each draw makes the first matching seed a random one. The inner
            // loop takes the first seed whose flag allows the drawn type and stops. If no seed
            // allows that type, the draw adds nothing, and a seed already chosen can be chosen
            // again.
            GuUtil.Shuffle(list_item_seed); //확률이 같으니 그냥 섞기로 대체
            //type에 따라 위치 리스트에 넣기
            for(int j=0; j<list_item_seed.Count;j++)
            {
                if (type == ITEM_TYPE.PASS)
                {
                    if (list_item_seed[j].isSeed_Pass)
                    {
                        list_item_seed_spawn_pass.Add(list_item_seed[j]);
                        break;
                    }
                }
                else if (type == ITEM_TYPE.HEART)
                {
                    if (list_item_seed[j].isSeed_Heart)
                    {
                        list_item_seed_spawn_heart.Add(list_item_seed[j]);
                        break;
                    }
                }
                else if (type == ITEM_TYPE.ATTACK)
                {
                    if (list_item_seed[j].isSeed_Attack)
                    {
                        list_item_seed_spawn_attack.Add(list_item_seed[j]);
                        break;
                    }
                }
                else if(type == ITEM_TYPE.MAGNET)
                { 
                    if (list_item_seed[j].isSeed_Magnet)
                    {
                        list_item_seed_spawn_magnet.Add(list_item_seed[j]);
                        break;
                    }
                }
            }
        }
    }

    ITEM_TYPE GetRandomItemType(TableStage selStage)
    {
        // Pass can be drawn only when a second team player is set and neither tutorial stage 1 nor
        // 2 is running. Otherwise the draw starts at heart.
        if (UserInfoObj.Inst != null && UserInfoObj.Inst.userInfo.team_player_2_id != 0 && //선수 2명이상 && 튜토리얼 스테이지 아님
            !InGameCalc.IsTutorialStage(1) && !InGameCalc.IsTutorialStage(2))
            {
                // Each weight is compared with an integer from 0 to 99, so it acts as a percent of
                // the draws that reach that check. With pass 30, heart 20 and magnet 50: pass
                // comes 30 percent of the time, heart 0.7 × 0.2 = 14 percent, magnet 0.7 × 0.8 ×
                // 0.5 = 28 percent, and attack the remaining 28 percent.
                if(UnityEngine.Random.Range(0,100)<selStage.f_item_pass_weight) //패스 나올지 Weight
                    return ITEM_TYPE.PASS;
            }

        //다른것보다 먼저
        if (UnityEngine.Random.Range(0, 100) < selStage.f_item_heart_weight) //하트 나올지 Weight
                return ITEM_TYPE.HEART;

        if (UnityEngine.Random.Range(0, 100) < selStage.f_item_magnet_weight) //자석나올지 Weight
            return ITEM_TYPE.MAGNET;

        // Attack has no weight of its own and takes whatever is left after pass, heart and magnet
        // all fail.
        return ITEM_TYPE.ATTACK;
    }

    // patternIndex -> 0번째에는 0 입력. 1번째에는 1 입력.
    void SetPatternData(string pattern_name, int patternIndex)
    {
        // Loads the pattern asset by name from the 03_pattern_block folder under Resources. The
        // entries added below are references to the asset's own objects, not copies, so isSpawned
        // and patternIndex are reset on them before they are used.
        PatternBlock block = Resources.Load(string.Format("03_pattern_block/{0}", pattern_name)) as PatternBlock;

        for (int i = 0; i < block.list_npc_stopped.Count; i++)
        {
            block.list_npc_stopped[i].isSpawned = false;
            block.list_npc_stopped[i].patternIndex = patternIndex;
            list_npc_stopped.Add(block.list_npc_stopped[i]);
            list_npc_all.Add(block.list_npc_stopped[i]);
        }

        for (int i = 0; i < block.list_npc_normal.Count; i++)
        {
            block.list_npc_normal[i].isSpawned = false;
            block.list_npc_normal[i].patternIndex = patternIndex;
            list_npc_normal.Add(block.list_npc_normal[i]);
            list_npc_all.Add(block.list_npc_normal[i]);
        }

        for (int i = 0; i < block.list_npc_one_step_aside.Count; i++)
        {
            block.list_npc_one_step_aside[i].isSpawned = false;
            block.list_npc_one_step_aside[i].patternIndex = patternIndex;
            list_npc_one_step_aside.Add(block.list_npc_one_step_aside[i]);
            list_npc_all.Add(block.list_npc_one_step_aside[i]);
        }

        for (int i = 0; i < block.list_npc_rush.Count; i++)
        {
            block.list_npc_rush[i].isSpawned = false;
            block.list_npc_rush[i].patternIndex = patternIndex;
            list_npc_rush.Add(block.list_npc_rush[i]);
            list_npc_all.Add(block.list_npc_rush[i]);
        }

        for (int i = 0; i < block.list_npc_bunsin.Count; i++)
        {
            block.list_npc_bunsin[i].isSpawned = false;
            block.list_npc_bunsin[i].patternIndex = patternIndex;
            list_npc_bunsin.Add(block.list_npc_bunsin[i]);
            list_npc_all.Add(block.list_npc_bunsin[i]);
        }

        for (int i = 0; i < block.list_item.Count; i++)
        {
            block.list_item[i].isSpawned = false;
            block.list_item[i].patternIndex = patternIndex;

            // Items are routed by type. Seeds go to list_item_seed to wait for SetIngameItemSeed,
            // and any other type, such as stars, goes to list_item.
            if (block.list_item[i].itemType == ITEM_TYPE.ATTACK)
                list_item_attack.Add(block.list_item[i]);
            else if (block.list_item[i].itemType == ITEM_TYPE.MAGNET)
                list_item_magnet.Add(block.list_item[i]);
            else if (block.list_item[i].itemType == ITEM_TYPE.HEART)
                list_item_heart.Add(block.list_item[i]);
            else if (block.list_item[i].itemType == ITEM_TYPE.PASS)
                list_item_pass.Add(block.list_item[i]);
            else if (block.list_item[i].itemType == ITEM_TYPE.SEED)
                list_item_seed.Add(block.list_item[i]);
            else
                list_item.Add(block.list_item[i]);
        }
    }

    protected override void DoProcess()
    {
        // NPCs are processed before items on each call. Both compare the player's z against each
        // entry's trigger z.
        Process_Npc();
        Process_Item();
    }

    void Process_Npc()
    {
        for (int i = 0; i < list_npc_all.Count; i++)
        {
            DataSpawnBase data = list_npc_all[i];

            if (data.isSpawned)
                continue;

            // Once the player's z reaches the trigger z, the entry is released. If the player is
            // not in the running state at that moment, the NPC is not spawned but is still marked,
            // so it is dropped for good rather than retried.
            if (InGameMain.Inst.CurPC.TransformRef.position.z >= data.GetIngameTriggerPos().z)
            {
                if (InGameHelper.IsPlayerRunningState())
                    NpcManager.Inst.SpawnNpc(data);

                data.isSpawned = true;
            }
        }
    }

    /// <summary>
    /// 패스가 완료되었는데, 네트워크 문제나 중복 실행 문제로 스폰이 막힌 적이 있어서 보험 식으로 한번 더 걸어준다.
    /// </summary>
    public void SetNpcFlagAfterPass()
    {
        for (int i = 0; i < list_npc_all.Count; i++)
        {
            DataSpawnBase data = list_npc_all[i];

            if (data.isSpawned)
                continue;

            // Marks every pending NPC whose trigger lies up to 10 units ahead of the player,
            // without spawning it, so those NPCs never appear. With the player at z 100, a trigger
            // at 108 is marked (98 ≤ 100), while one at 115 stays pending (105 > 100).
            if (InGameMain.Inst.CurPC.TransformRef.position.z >= data.GetIngameTriggerPos().z - 10)
            {
                data.isSpawned = true;
            }
        }
    }

    /// <summary>
    /// Handles plain items first and then the special and seed lists. The special lists spawn each
    /// entry as its own type. The seed lists pass a forced type, so each seed spawns as the type
    /// drawn for it rather than as SEED.
    /// </summary>
    void Process_Item()
    {
        for (int i = 0; i < list_item.Count; i++)
        {
            DataSpawnItem data = list_item[i];

            if (data.isSpawned)
                continue;

            if (InGameMain.Inst.CurPC.TransformRef.position.z >= data.GetIngameTriggerPos().z)
            {
                ITEM_TYPE type = data.itemType;

                // item 없는 미션 클리어 조건이거나 1스테이지 튜토리얼인 경우, 별 아이템 스폰시키지 않음.
                if(InGameMain.Inst.CustomMission.IsRestricted(CUSTOM_MISSION_RESTRICT_TYPE.NO_STAR) ||
                    InGameCalc.IsTutorialStage(1))
                {
                    // Under the no-star restriction or in tutorial stage 1, star entries are
                    // marked and skipped. Other types in this list are unaffected and go on to
                    // spawning.
                    if(type == ITEM_TYPE.STAR1 || type == ITEM_TYPE.STAR2 || type == ITEM_TYPE.STAR3)
                    {
                        data.isSpawned = true;
                        continue;
                    }
                }

                // 2024.03.27: 베이스는 아이템 계속 스폰되는데, scene 이동중이거나 트위스트 진행중일 때는 추가 안하도록만함.
                // usability 차원에서 아이템 소실 방지.
                if (InGameMain.Inst.CurGameState.GameStateType == GAME_STATE_TYPE.RUN)
                {
                    ItemManager.Inst.SpawnItem(type, data);
                }

                // The entry is marked even when the state is not RUN, so an item whose trigger is
                // passed outside RUN is never spawned later.
                data.isSpawned = true;
                   
            }
        }

        // 특수 아이템
        Process_Ingame_Item(this.list_item_attack);
        Process_Ingame_Item(this.list_item_heart);
        Process_Ingame_Item(this.list_item_magnet);
        Process_Ingame_Item(this.list_item_pass);

        // 아이템 시드
        Process_Ingame_Item(this.list_item_seed_spawn_pass, ITEM_TYPE.PASS);
        Process_Ingame_Item(this.list_item_seed_spawn_heart, ITEM_TYPE.HEART);
        Process_Ingame_Item(this.list_item_seed_spawn_attack, ITEM_TYPE.ATTACK);
        Process_Ingame_Item(this.list_item_seed_spawn_magnet, ITEM_TYPE.MAGNET);
    }

    /// <summary>
    /// 특정 아이템에 대해서 해당 아이템들을 스폰시킵니다.
    /// 플레이어가 트리거 위치를 지난 아이템을 스폰시킵니다.
    /// </summary>
    void Process_Ingame_Item(IList<DataSpawnItem> iList, ITEM_TYPE forceItemType = ITEM_TYPE.NONE)
    {
        // Under the no-ingame-item restriction nothing in the list is spawned or marked, so its
        // entries stay pending instead of being consumed.
        if (InGameMain.Inst.CustomMission.IsRestricted(CUSTOM_MISSION_RESTRICT_TYPE.NO_INGAME_ITEM))
            return;

        for (int i = 0; i < iList.Count; i++)
        {
            DataSpawnItem data = iList[i];

            if (data.isSpawned)
                continue;

            if (InGameMain.Inst.CurPC.TransformRef.position.z >= data.GetIngameTriggerPos().z)
            {
                ITEM_TYPE type = ITEM_TYPE.NONE;
                
                // A forceItemType of NONE means the entry's own type is used, and any other value
                // overrides it.
                if (forceItemType == ITEM_TYPE.NONE)
                    type = data.itemType;
                else
                    type = forceItemType;

                // 2024.03.27: 베이스는 아이템 계속 스폰되는데, scene 이동중이거나 트위스트 진행중일 때는 추가 안하도록만함.
                // usability 차원에서 아이템 소실 방지.
                if (InGameMain.Inst.CurGameState.GameStateType == GAME_STATE_TYPE.RUN)
                {
                    ItemManager.Inst.SpawnItem(type, data);
                }

                data.isSpawned = true;
            }
        }
    }

    /// <summary>
    /// 게임시작 시점에서 한번만 처리된다.
    /// </summary>
    public void SetCustomMission()
    {
        // Returns without effect if user info is missing or the mission was already set. After the
        // first successful setup, later calls leave the mission untouched.
        if (UserInfoObj.Inst == null)
            return;

        CustomMission cm = InGameMain.Inst.CustomMission;

        if (cm.IsEverSet)
            return;

        // Looks up the mission row with the selected stage as an int id. A stage without a row
        // leaves the mission without SetInit.
        TableCustommission t = ExcelAgent.GetCustomMission((int)UserInfoObj.Inst.userInfo.selected_stage);
        if (t != null)
            cm.SetInit(t);
    }
}
