using UnityEngine;
using ZaltaRix;

/// <summary>
/// Closes the level-up notice and sends the player back to the menu it was opened from.
/// </summary>
public class Menu_LevelUp : MonoBehaviour
{
    private MenuType _menu_type;

    private MenuType GetCurrentMenuType()
    {
        // MenuType.Invalid means not yet resolved, so the lookup from the transform runs once and is
        // cached.
        if (_menu_type == MenuType.Invalid)
        {
            _menu_type = UISupportAgent.FindMenuType(this.transform);
        }
        return _menu_type;
    }

    public void OnActivateMenu()
    {
        GlobalUIAgent.instance.PushUIMenu(GetCurrentMenuType());
    }

    public void OnCloseMenu()
    {

    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClick_BtnBack()
    {
        // The notice closes first, then the previous menu is restored for this menu type.
        CloseMenu();
        UISupportAgent.ReturnPreviousMenu(GetCurrentMenuType());
    }

    void CloseMenu()
    {
        GlobalUIAgent.instance.CloseMenu(this.gameObject);
    }
}
