/*
 * Spawns one player model under a root transform for an out-of-game screen and keeps at most one
 * alive. Create destroys any earlier model before loading a new one, and disabling the component
 * destroys the current model.
 */
using UnityEngine;

public class OutGamePcModeling : MonoBehaviour
{
    public Transform _t_pc_root;

    private GameObject _go_pc_called;

    private SoccerPlayer _player_script;

    private void OnDisable()
    {
        if(_go_pc_called != null){
            RemoveModeling();
        }
    }

    private void RemoveModeling(){
        GameObject.Destroy(_go_pc_called);
        _go_pc_called = null;
    }

    public void Create(string model_name)
    {
        if(_go_pc_called != null){
            RemoveModeling();
        }
        CallPcModeling(model_name);
    }

    private void CallPcModeling(string model_name){
        // The name is appended to "04_pc/", so "abc" loads "04_pc/abc", with zero position and
        // identity rotation under _t_pc_root.
        _go_pc_called = Syrorex.Common.GuUtil.InstantiateFromResource(System.String.Format("04_pc/{0}", model_name), "player", Vector3.zero, Quaternion.identity, _t_pc_root);
        SetPlayer(_go_pc_called);
    }

    private void SetPlayer(GameObject pc_go){
        _player_script = pc_go.GetComponent<SoccerPlayer>();
        // The spawned model must carry a SoccerPlayer, which is put into the lobby action flow.
        _player_script.SetActionFlow(ACTION_FLOW.LOBBY);
    }
}
