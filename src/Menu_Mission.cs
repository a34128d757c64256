using UnityEngine;
using ZaltaRix;

public class Menu_Mission : MonoBehaviour {

    private MenuType _menu_type;

    //------------------------------------
    // implementation
    //------------------------------------
    MenuType GetCurrentMenuType() {

        // Resolves the menu type lazily on first use and caches it. MenuType.Invalid means it has not
        // been looked up yet.
        if ( _menu_type == MenuType.Invalid ) {

            _menu_type = UISupportAgent.FindMenuType( transform );
        }

        return _menu_type;
    }

    /// <summary>
    /// activate menu
    /// </summary>
    public void OnActivateMenu() {

        GlobalUIAgent.instance.PushUIMenu( GetCurrentMenuType() );
    }

    /// <summary>
    /// close menu
    /// </summary>
    public void OnCloseMenu() {

        
    }

	// Use this for initialization
	void Start() {
	
	}
	
	// Update is called once per frame
	void Update() {
	
	}

    public void OnClick_BtnBack() {

        // The menu closes before the previous one is restored, using the cached menu type.
        CloseMenu();

        UISupportAgent.ReturnPreviousMenu( GetCurrentMenuType() );
    }

    

    void CloseMenu() {

        GlobalUIAgent.instance.CloseMenu( gameObject );
    }
}
