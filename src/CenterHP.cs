/*
 * Refreshes the HP row and player card for the current player: one background slot is shown per
 * point of max HP and one foreground slot per point of current HP, and the name and portrait are
 * reloaded only when the current player object changes.
 */
using UnityEngine;
using Syrorex.Common;

[System.Serializable]
public class CenterHP : SerialUIBase
{
    public UISprite[] hp_kan;
    public UISprite[] hp_kan_back;

    public UISprite s_portrait;
    public UILabel l_name1;

    protected SoccerPlayer curPlayer;

    protected override void DoInit()
    {
    }

    protected override void DoSetData()
    {
    }

    protected override void DoRefresh()
    {
        // With 5 slots, max_hp 3 and HP 2, slots 0 to 2 show their background and slots 0 to 1
        // their fill.
        for(int i = 0; i < hp_kan_back.Length; i++)
        {
            if(i < InGameMain.Inst.CurPC.GetData().max_hp)
                hp_kan_back[i].enabled = true;
            else
                hp_kan_back[i].enabled = false;
        }

        for(int i = 0; i < hp_kan.Length; i++)
        {
            if(i < InGameMain.Inst.CurPC.HP)
                hp_kan[i].enabled = true;
            else
                hp_kan[i].enabled = false;
        }

        if(curPlayer != InGameMain.Inst.CurPC)
        {
            curPlayer = InGameMain.Inst.CurPC;

            l_name1.text = curPlayer.GetData().player_name;

            s_portrait.spriteName = curPlayer.GetData().portrait_name;
        }

    }

    protected override void DoProcess()
    {
    }
}
