/*
 * Shows one of six localized loading tips, chosen at random when the object starts.
 */
using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

public class IngameLoadingTip : MonoBehaviour 
{
	public UILabel l_tip;

    void Start ()
    {
        // Random.Range with int arguments excludes the maximum, so i is 0 to 5 and the default
        // branch handles 5.
        int i = Random.Range(0, 6);
        switch(i)
        {
            case 0:
                l_tip.text = LocalizeAgent.Inst.GetTextForLoading(KeyTableEnum.STRING_INGAME_TIP_RANDOM_1);
                break;
            case 1:
                l_tip.text = LocalizeAgent.Inst.GetTextForLoading(KeyTableEnum.STRING_INGAME_TIP_RANDOM_2);
                break;
            case 2:
                l_tip.text = LocalizeAgent.Inst.GetTextForLoading(KeyTableEnum.STRING_INGAME_TIP_RANDOM_3);
                break;
            case 3:
                l_tip.text = LocalizeAgent.Inst.GetTextForLoading(KeyTableEnum.STRING_INGAME_TIP_RANDOM_4);
                break;
            case 4:
                l_tip.text = LocalizeAgent.Inst.GetTextForLoading(KeyTableEnum.STRING_INGAME_TIP_RANDOM_5);
                break;
            default:
                l_tip.text = LocalizeAgent.Inst.GetTextForLoading(KeyTableEnum.STRING_INGAME_TIP_RANDOM_6);
                break;
        }
	}
}
