/*
 * Manages one ad instance per placement. RegisterPlacement picks a prefab path from the ad
 * networks still enabled, instantiates it under the agent's GameObject and stores it with the
 * caller's callback. TryShowAds removes that entry and, if its IShowAds component is ready, shows
 * the ad. The completion callback broadcasts a finish message, switches off a network that failed,
 * forwards the result and destroys the instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZaltaRix;


namespace ZaltaRix
{
  /// <summary>
  /// Bookkeeping for one registered placement: the instantiated launcher object, its IShowAds
  /// component (null if the prefab has none), and the callback that results are forwarded to.
  /// </summary>
  public class AdsPlaceItem
  {
    public GameObject		_ads_launcher;
    public AdsPlace			_ads_place;
    public Action<AdsReturn>	_callback;
    public IShowAds			_show_ads;	
  };
}

public class AdsAgent : MonoBehaviour
{
  /// <summary>
  /// Holds at most one entry per placement: RegisterPlacement ignores repeats, and TryShowAds
  /// removes the entry.
  /// </summary>
  private Dictionary<AdsPlace, AdsPlaceItem> _ads_dic = new Dictionary<AdsPlace, AdsPlaceItem>();

  /// <summary>
  /// Network switches read by GetPrefab. A Failed result turns the matching one off, so later
  /// registrations fall back to the next network.
  /// </summary>
  private bool		_is_tapjoy_ads_active;
  private bool		_is_unity_ads_active = true;
  private bool		_is_admob_active	 = true;


  /// <summary>
  /// Points at the most recently awakened agent and is cleared when that agent is destroyed.
  /// GetInstance and instance return the same value.
  /// </summary>
  static public AdsAgent Inst { get; protected set; }

  public static AdsAgent GetInstance()
  {
    return Inst;
  }

  public static AdsAgent instance
  {
    get
    {
      return Inst;
    }
  }



  void Awake()
  {
    Inst = this;
  }

  void OnDestroy()
  {
    Inst = null;
  }



  /// <summary>
  /// Fallback order example: OnFreeCoin uses the Unity reward prefab. After a Unity failure it uses
  /// the AdMob alternative, and after that the Tapjoy video. Returns null when no enabled network
  /// serves the placement.
  /// </summary>
  public string GetPrefab( AdsPlace ads_place )
  {
    switch (ads_place)
    {
    case AdsPlace.OnLaunch:
      if (_is_tapjoy_ads_active)
      {
        return "02_system/03_ads/prefab_ads_app_launch";
      }
      break;
    case AdsPlace.OnExit:
      if (_is_tapjoy_ads_active)
      {
        return "02_system/03_ads/prefab_ads_app_exit";
      }
      else
      if (_is_admob_active)
      {
        return "02_system/03_ads/prefab_ads_next_stage";		
      }
      break;
    case AdsPlace.OnNextStage:
      if (_is_tapjoy_ads_active)
      {
        return "02_system/03_ads/prefab_ads_app_exit";
      }
      else
      if (_is_admob_active)
      {
        return "02_system/03_ads/prefab_ads_next_stage";		
      }
      break;
    case AdsPlace.OnFreeCoin:
      if (_is_unity_ads_active)
      {
        return "02_system/03_ads/prefab_ads_reward";
      }
      else
      if (_is_admob_active)
      {
        return "02_system/03_ads/prefab_ads_alternative";		
      }
      else
      if (_is_tapjoy_ads_active)
      {
        return "02_system/03_ads/prefab_ads_tapjoy_video";
      }
      break;	
    case AdsPlace.OnLeaseTeamDoctor:
      if (_is_unity_ads_active)
      {
        return "02_system/03_ads/prefab_ads_team_doctor";
      }
      else
      if (_is_admob_active)
      {
        return "02_system/03_ads/prefab_ads_alternative";	
      }
      else
      if (_is_tapjoy_ads_active)
      {
        return "02_system/03_ads/prefab_ads_tapjoy_video";
      }
      break;		
    }
    return null;
  }

  public void RegisterPlacement( AdsPlace ads_place, Action<AdsReturn> callback )
  {
    if (_ads_dic.ContainsKey(ads_place))
    {
      return;
    }

    string prefab =	GetPrefab(ads_place);

    GameObject ads_prefab		= ResourceFactory.instance.Load(ResourceLayer.Global, prefab) as GameObject;
    GameObject ads_instance	= Instantiate(ads_prefab) as GameObject;
    ads_instance.transform.parent = this.gameObject.transform;
    
    AdsPlaceItem ads_item = new AdsPlaceItem() { _ads_place = ads_place, _callback = callback, _ads_launcher = ads_instance, _show_ads = ads_instance.GetComponent<IShowAds>() };
    _ads_dic.Add( ads_place, ads_item );
  }

  public bool IsAdsReady( AdsPlace ads_place )
  {
    AdsPlaceItem ads_item;

    if(false == _ads_dic.TryGetValue(ads_place, out ads_item))
    {
      return	false;
    }

    if (ads_item._show_ads != null && ads_item._show_ads.is_ready)
    {
      return	true;
    }

    return	false;
  }

  public void TryShowAds( AdsPlace ads_place )
  {
    AdsPlaceItem ads_item;

    if(false == _ads_dic.TryGetValue(ads_place, out ads_item))
    {
      return;
    }
    // The entry is removed before readiness is checked, so each registration gives exactly one
    // show attempt. The placement must be registered again before it can be shown again.
    _ads_dic.Remove( ads_place );

    IShowAds show_ads = ads_item._show_ads;
    if (show_ads != null && show_ads.is_ready)
    {
      Action<AdsReturn> callback = delegate(AdsReturn ret_code) 
      {
        switch(ret_code)
        {
        case AdsReturn.Finish:
          Messenger<AdsPlace>.Broadcast("on_finish_show_ads", ads_place);
          break;

        case AdsReturn.Skipped:
          break;

        case AdsReturn.Failed:
          // These are exact type comparisons: only these three concrete types switch their network
          // off.
          if (ads_item._show_ads.GetType() == typeof(ShowTapjoyAd)) _is_tapjoy_ads_active = false;
          if (ads_item._show_ads.GetType() == typeof(ShowUnityAd))  _is_unity_ads_active  = false;
          if (ads_item._show_ads.GetType() == typeof(ShowAdmobAd))  _is_admob_active      = false;
          break;

        case AdsReturn.Continued:
          break;

        case AdsReturn.NotReadyYet:
          break;
        }

        // The caller's callback runs before the launcher is destroyed.
        ads_item._callback(ret_code);
        Destroy(ads_item._ads_launcher);
      };

      show_ads.ShowAds( callback );	
    }
  }
}
