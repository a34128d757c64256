/*
 * Shows a random tip on the loading panel when a game starts. The panel subscribes to the
 * "update_tip_for_game_start" message in Awake and unsubscribes in OnDestroy. Each message picks
 * one of six localized text ids and writes that id's loading text into the tip label.
 */
using UnityEngine;
using ZaltaRix;

public class PanelLoading : MonoBehaviour
{
    public UILabel _label_tip;

    private void Awake()
    {
        Messenger.AddListener("update_tip_for_game_start", UpdateTipForGameStarting);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("update_tip_for_game_start", UpdateTipForGameStarting);
    }

    private void UpdateTipForGameStarting()
    {
        _label_tip.text = GetGameTipForStartGame();
    }

    private string GetGameTipForStartGame(){
        int rand = 0;
        // With int arguments Random.Range excludes the upper bound, so rand is 0 to 5 and every
        // value has its own case.
        rand = Random.Range(0, 6);

        int lang_id = 0;
        switch(rand)
        {
            case 0:
                lang_id = 2464;
                break;
            case 1:
                lang_id = 2465;
                break;
            case 2:
                lang_id = 2466;
                break;
            case 3:
                lang_id = 2568;
                break;
            case 4:
                lang_id = 2569;
                break;
            case 5:
                lang_id = 2570;
                break;
            default:
                lang_id = 2464;
                break;
        }

        // The chosen id is resolved through the loading text table rather than returned directly.
        return LocalizeAgent.instance.GetTextForLoading(lang_id);
    }
}
