using UnityEngine;

using ZaltaRix.SoccerKingLeague.Common.TableObject;
using ZaltaRix.SoccerKingLeague.Common.DataObject;
using ZaltaRix.SoccerKingLeague.Common.LogicObject;
using ZaltaRix.SoccerKingLeague.Common.UsedData;

using ZaltaRix;

/// <summary>
/// Per-menu record of the type and uid set by Create; both keep their defaults (Invalid, 0) until
/// Create is called.
/// </summary>
public class Menu_RootComponent : MonoBehaviour
{
	private long _uid = 0;
	private MenuType _menu_type = MenuType.Invalid;
	
	// property
	public long UID 				{ get { return _uid; } }
	public MenuType menu_type 		{ get { return _menu_type; } }
	
	/* life cycle */
	public void Create ( MenuType menu_type, long uid )
	{
		_menu_type 	= menu_type;
		_uid 		= uid;
	}
	
	// life cycle
	public void OnActivateMenu ( ) { }
	public void OnCloseMenu ( ) { }
		
	// Use this for initialization
	void Start () 
    { 
        
    }
	
	// Update is called once per frame
	void Update () 
    {
        
	}
}
