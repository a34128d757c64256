/*
 * Manages two player models in independent slots, each with its own root transform, instance field
 * and SoccerPlayer field. Create fills slot 1 and then slot 2. Each slot call first destroys that
 * slot's previous model, and a null or empty name leaves the slot empty. The private helpers take
 * a slot's fields by ref, so one code path serves whichever slot is passed. Disabling the
 * component destroys both models.
 */
using UnityEngine;

public class OutGameTeamPcModeling : MonoBehaviour
{
    public Transform _t_pc_1_root;
    public Transform _t_pc_2_root;

    private GameObject _go_pc_1_called;
    private GameObject _go_pc_2_called;

    private SoccerPlayer _player_1_script;
    private SoccerPlayer _player_2_script;

    private void OnDisable()
    {
        if(_go_pc_1_called != null){
            RemoveModeling(ref _go_pc_1_called);
        }

        if(_go_pc_2_called != null){
            RemoveModeling(ref _go_pc_2_called);
        }
    }

    /// <summary>
    /// Taking the field by ref lets this clear the caller's own slot field, so later null checks
    /// see the slot as empty.
    /// </summary>
    private void RemoveModeling(ref GameObject go_modeling){
        GameObject.Destroy(go_modeling);
        go_modeling = null;
    }

    public void Create(string model_1_name, string model_2_name)
    {
        CallFirstPlayerModeling(model_1_name);
        CallSecondPlayerModeling(model_2_name);
    }

    public void CallFirstPlayerModeling(string model_name){
        if(_go_pc_1_called != null){
            RemoveModeling(ref _go_pc_1_called);
        }

        // Passing "" or null only clears slot 1, so one player can be hidden while the other
        // stays.
        if(string.IsNullOrEmpty(model_name) == false){
            CallPcModeling(model_name, ref _go_pc_1_called, _t_pc_1_root, ref _player_1_script);
        }
    }

    public void CallSecondPlayerModeling(string model_name){
        if(_go_pc_2_called != null){
            RemoveModeling(ref _go_pc_2_called);
        }

        if(string.IsNullOrEmpty(model_name) == false){
            CallPcModeling(model_name, ref _go_pc_2_called, _t_pc_2_root, ref _player_2_script);
        }
    }

    private void CallPcModeling(string model_name, ref GameObject go_modeling, Transform t_pc_root, ref SoccerPlayer player_script){
        // The model name maps to "04_pc/{name}" under the given slot's root.
        go_modeling = Syrorex.Common.GuUtil.InstantiateFromResource(System.String.Format("04_pc/{0}", model_name), "player", Vector3.zero, Quaternion.identity, t_pc_root);
        SetPlayer(go_modeling, ref player_script);
    }

    private void SetPlayer(GameObject pc_go, ref SoccerPlayer player_script){
        player_script = pc_go.GetComponent<SoccerPlayer>();
        player_script.SetActionFlow(ACTION_FLOW.LOBBY);
        // Each model is also switched to the "idle" animation state after entering the lobby flow.
        player_script.ChangeAniState("idle", true, false);
    }
}
