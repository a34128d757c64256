/*
 * Fills a reward-for-ads popup on each activation with a localized title, a coin icon loaded from
 * a purchase table row and a localized message carrying the coin reward; the confirm button only
 * closes the popup.
 */
using UnityEngine;

using ZaltaRix.SoccerKingLeague.Common.LogicObject;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

using ZaltaRix;

public class Menu_RewardShowingAds : MonoBehaviour
{
    public UILabel		_label_title;
	public UITexture	_texture_icon_image;
	public UILabel		_label_context;
	
	// life cycle method
	public void OnActivateMenu ( ) { UpdatePanelContext(); }
	void UpdatePanelContext ()
	{
		_label_title.text = LocalizeAgent.instance.GetTextForUIText(2282);
		
		TableGooglePurchase table_google_purchase =  UISupportAgent.GetTableGooglePurchase(1476);
		_texture_icon_image.mainTexture = UISupportAgent.LoadShopCoinIcon(table_google_purchase);
		
		// The localized text is used as a composite format string, so its {0} placeholder receives
		// the reward amount returned by UISupportAgent.
		_label_context.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2283),
											UISupportAgent.GetRewardsForSeeingAdsAsCoin());
	}
	
	public void OnCloseMenu ( ) { }
		
	// Use this for initialization
	void Start () 
    { 
        
    }
	
	// Update is called once per frame
	void Update () 
    {
        
	}
	
	public void OnClick_BtnConfirm ()
	{ 
        GlobalUIAgent.instance.CloseMenu(gameObject);
    }
}
