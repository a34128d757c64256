/*
 * Bootstraps the app. Start builds a system_object root, instantiates system prefabs under it and
 * UI prefabs at scene root, sets the language, and one frame later creates the game flow and
 * enters its system state. It then sends a version check, which may offer a store update, and an
 * in-app switch request. The launcher GameObject is destroyed when the switch reply arrives.
 */
using UnityEngine;
using System.Collections;
using System;
using ZaltaRix;
using Syrorex.Common;

public class LauncherComponent : MonoBehaviour
{
	/// <summary>
	/// Sent with both requests; the version check splits it on dots and reads its first two parts
	/// as integers.
	/// </summary>
	public string bundle_version;
	public string bundle_identifier;
	public string publish_code;

	private void Awake()
	{
		
	}

	private IEnumerator Start()
	{
		//Create System Object
		Transform t_system = new GameObject("system_object" ) {
			transform = {
				parent = null,
				localPosition = Vector3.zero,
				localRotation = Quaternion.identity,
				localScale = Vector3.one 
			} 
		}.transform;
		
		//Create Root
		Transform t_root = null;
		
		//Prefabs
		CreatePrefabObject( "02_system/01_prefabs/prefab_delay_call"			, "delay_obj"			, t_system	);
		CreatePrefabObject( "02_system/01_prefabs/prefab_object_factory"		, "object_factory"		, t_system	);
		CreatePrefabObject( "02_system/01_prefabs/prefab_resource_factory"		, "resource_factory"	, t_system	);
		CreatePrefabObject( "02_system/01_prefabs/prefab_game_flow_agent"		, "game_flow_agent"		, t_system	);
		CreatePrefabObject( "02_system/01_prefabs/prefab_global_ui_agent"		, "global_ui_agent"		, t_system	);
		CreatePrefabObject( "02_system/01_prefabs/prefab_user_data"				, "user_data"			, t_system	);
		CreatePrefabObject( "02_system/01_prefabs/prefab_localizing_comp"		, "localize_agent"		, t_system	);
		CreatePrefabObject( "02_system/01_prefabs/prefab_ads_agent"				, "ads_agent"			, t_system	);
		CreatePrefabObject( "02_system/01_prefabs/prefab_auido"					, "audio_agent"			, t_system	);

		//Load UI assets
		CreatePrefabObject( "01_ui/01_prefabs/UI_Connecting"					, "UI_Connecting"		, t_root	);
		CreatePrefabObject( "01_ui/01_prefabs/UI Root"							, "UI Root"				, t_root	);
		CreatePrefabObject( "01_ui/01_prefabs/OutGameModelObj"					, "OutGameModelObj"		, t_root	);
		CreatePrefabObject( "01_ui/01_prefabs/OutGameEffectObj"					, "OutGameEffectObj"	, t_root	);
		
		LocalizeAgent.Inst.SetCurrentLanguage();
		
		// GameFlowAgent is created only on the next frame, after the prefabs above have been
		// instantiated.
		yield return null;
		
		//Create GameFlowAgent
		GameFlowAgent.instance.Create();
		GameFlowAgent.instance.Transit( GameFlowState.SystemState, null );

		//App version check
		gameObject.AddComponent<PacketCheckUpdate>().Send( bundle_version, publish_code, ( bool is_success, string updated_version, bool is_need_force_update ) => {
			if( is_success == true ) {
				string[] split_mb_bv = bundle_version.Split( '.' );
				string[] split_updated = updated_version.Split( '.' );
				
				// Only major and minor are compared: 1.4 against 1.5 or 2.0 prompts, but 1.4.1
				// against 1.4.9 does not. Both strings need at least two numeric parts, or the
				// indexing or int.Parse throws.
				if( int.Parse( split_updated[0] ) > int.Parse( split_mb_bv[0] ) || ( int.Parse( split_updated[0] ) == int.Parse( split_mb_bv[0] ) && int.Parse( split_updated[1] ) > int.Parse( split_mb_bv[1] ) ) ) {

					Action callback = () => {
						// Tries the store app link first and falls back to the web listing if that
						// call throws.
						try {
							Application.OpenURL( string.Format( "market://details?id={0}", bundle_identifier ) );
						} catch ( Exception ) {
							Application.OpenURL( string.Format( "https://play.google.com/store/apps/details?id={0}", bundle_identifier ) );
						}
					};
					
					GlobalUIAgent.instance.OpenMsgbox( () => {
						callback();
					}, MsgboxType.TwoBtn, LocalizeAgent.instance.GetTextForUIText( 2444 ) );
				}
			}
		} );

		//Inapp switch
		gameObject.AddComponent<PacketCheckInAppSwitch>().Send( bundle_version, publish_code, ( bool is_success, string[] switch_name, bool[] is_enable_switch ) => {
			if( is_success == true ) {
				// Names and flags are paired by index, so the arrays must match in length; only
				// player_half_sale is acted on.
				if( switch_name != null && is_enable_switch != null && switch_name.Length == is_enable_switch.Length ) {
					for( int i = 0; i < switch_name.Length; i++ ) {
						if( switch_name[ i ].Equals( "player_half_sale" ) == true ) {
							GlobalUIAgent.instance.SetHalfSalePlayer( is_enable_switch[ i ] );
						}
					}
				}
			}
			
			// Runs on both success and failure, removing this object along with the request
			// components added to it.
			Destroy( gameObject );
		} );
	}
	
	/// <summary>
	/// Passes path, name and parent to GuUtil with zero position and identity rotation; a null
	/// parent is passed for the UI prefabs.
	/// </summary>
	private void CreatePrefabObject( string path, string name, Transform t )
	{
		GuUtil.InstantiateFromResource( path, name, Vector3.zero, Quaternion.identity, t );
	}
}
