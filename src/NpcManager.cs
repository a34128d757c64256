/*
 * Keeps a pool of NPC objects that are created once per stage load and reused for every spawn.
 * LoadInit is a coroutine that instantiates the pool, idle and parented under the manager, and
 * sets IsDone when it finishes. SpawnNpc then takes the first idle NPC of the needed resource type
 * and starts its action. Update retires NPCs that fall behind the current player character,
 * returning them to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

public class NpcManager : MonoBehaviour
{
    public List<Npc> listNpc = new List<Npc>();
    
    public static NpcManager Inst { get; protected set; }

    public bool IsDone { get; protected set; }
    
    
    void Awake()
    {
        Inst = this;
        IsDone = false;
    }

    void OnDestroy()
    {
        Inst = null;
    }

    void Start()
    {
    }
    
    public void Reset()
    {
        for (int i = 0; i < listNpc.Count; ++i)
        {
            listNpc[i].SetOperation(false);
        }
    }

    /// <summary>
    /// Each active NPC's z position is compared with the player's. Once the NPC is behind, its
    /// collider is turned off. Once it is more than 5 units behind, it goes idle and can be reused.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < listNpc.Count; ++i)
        {
            if (!listNpc[i].IsOperation)
            {
                continue;
            }
            
            if (listNpc[i].TransformRef.position.z < InGameMain.Inst.CurPC.TransformRef.position.z)
            {
                listNpc[i].SetColliderEnable(false);
            }
            if (listNpc[i].TransformRef.position.z < InGameMain.Inst.CurPC.TransformRef.position.z - 5.0f)
            {
                listNpc[i].SetOperation(false);
            }
        }
    }

    /// <summary>
    /// Loads the normal prefab asynchronously and waits frame by frame, then creates 50 normal NPCs
    /// that all wear the current stage's uniform texture. The ninja prefab is loaded, and 20 ninja
    /// NPCs are made, only when one of the stage's two pattern blocks has entries in
    /// list_npc_bunsin.
    /// </summary>
    public IEnumerator LoadInit()
    {
        // npc의 background change
        string res_normal_path = "05_npc/npc_basic";
        ResourceRequest request_normal = Resources.LoadAsync(res_normal_path);
        yield return null;
        while (request_normal.isDone == false)
        {
            yield return null;
        }

        Texture texture = ExcelAgent.GetNpcUniformTextureFromStage(InGameCalc.GetCurrentStageID());
        for (int i = 0; i < 50; ++i)
        {
            Npc npc = InstanceNpc(request_normal.asset, "normal", i);
            npc.render_uniform.material.mainTexture = texture;
        }

        string first_block_name = string.Empty;
        string second_block_name = string.Empty;
        InGameCalc.GetPatternBlocksNames(out first_block_name, out second_block_name);
        PatternBlock first_pattern_block = Resources.Load(string.Format("03_pattern_block/{0}", first_block_name)) as PatternBlock;
        PatternBlock second_pattern_block = Resources.Load(string.Format("03_pattern_block/{0}", second_block_name)) as PatternBlock;
        if (first_pattern_block.list_npc_bunsin.Count > 0 || second_pattern_block.list_npc_bunsin.Count > 0)
        {
            string res_ninja_path = "05_npc/npc_ninja";
            ResourceRequest request_ninja = Resources.LoadAsync(res_ninja_path);
            yield return null;
            while (request_ninja.isDone == false)
            {
                yield return null;
            }
            
            for (int i = 0; i < 20; ++i)
            {
                InstanceNpc(request_ninja.asset, "ninja", i);
            }
        }
        
        IsDone = true;
    }
    
    /// <summary>
    /// Clones the asset at the origin, parents it to the manager, and names it from the prefix and
    /// index, e.g. "normal_3". It then marks it idle and adds it to the pool.
    /// </summary>
    private Npc InstanceNpc(UnityEngine.Object obj, string name, int i)
    {
        GameObject go = Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
        Npc npc = go.GetComponent<Npc>();
        npc.transform.parent = this.transform;
        npc.name = string.Format("{0}_{1}", name, i);
        npc.SetOperation(false);
        listNpc.Add(npc);

        return npc;
    }

    /// <summary>
    /// NINJA and NINJA_BUNSIN draw from the ninja pool and the other types from the normal pool,
    /// each with its own NPC_ACTION_TYPE. SpawnData is assigned before SetNpcAction, and
    /// SetOperation(true) comes last.
    /// </summary>
    public void SpawnNpc(DataSpawnBase data)
    {
        Npc npc = null;
        DataSpawnNpc spawn = data as DataSpawnNpc;
        if (spawn.npcType == NPC_TYPE.STOPPED)
        {
            npc = GetAvailableNpc(NPC_RES_TYPE.NORMAL);
            npc.SpawnData = data;
            npc.SetNpcAction(NPC_ACTION_TYPE.STOPPED);
        }
        else if (spawn.npcType == NPC_TYPE.NORMAL)
        {
            npc = GetAvailableNpc(NPC_RES_TYPE.NORMAL);
            npc.SpawnData = data;
            npc.SetNpcAction(NPC_ACTION_TYPE.NORMAL);
        }
        else if (spawn.npcType == NPC_TYPE.ONE_STEP_ASIDE)
        {
            npc = GetAvailableNpc(NPC_RES_TYPE.NORMAL);
            npc.SpawnData = data;
            npc.SetNpcAction(NPC_ACTION_TYPE.ONE_STEP_ASIDE);
        }
        else if (spawn.npcType == NPC_TYPE.RUSH)
        {
            npc = GetAvailableNpc(NPC_RES_TYPE.NORMAL);
            npc.SpawnData = data;
            npc.SetNpcAction(NPC_ACTION_TYPE.RUSH);
        }
        else if (spawn.npcType == NPC_TYPE.NINJA)
        {
            npc = GetAvailableNpc(NPC_RES_TYPE.NINJA);
            npc.SpawnData = data;
            npc.SetNpcAction(NPC_ACTION_TYPE.BUNSIN);
        }
        else if (spawn.npcType == NPC_TYPE.NINJA_BUNSIN)
        {
            npc = GetAvailableNpc(NPC_RES_TYPE.NINJA);
            npc.SpawnData = data;
            npc.SetNpcAction(NPC_ACTION_TYPE.BUNSIN_ONE_STEP_ASIDE);
        }
        else
        {
            Debug.LogError("Invalid");
        }

        npc.SetOperation(true);
    }
    
    /// <summary>
    /// Linear search returning the first idle NPC with the given resource type, or null when all of
    /// that type are in use.
    /// </summary>
    private Npc GetAvailableNpc(NPC_RES_TYPE npc_res_type)
    {
        for (int i = 0; i < listNpc.Count; ++i)
        {
            if (!listNpc[i].IsOperation && listNpc[i].npcResType == npc_res_type)
            {
                return listNpc[i];
            }
        }

        return null;
    }
}
