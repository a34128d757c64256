/*
 * Holds two out-of-game feedback effects, an item-get effect and a beat-stage effect, both under
 * one shared effect root. Awake publishes the instance, so other code can call OnSuccessGetItem or
 * OnActionBeatStage. Each of these turns on the root, shows its effect and hides that effect again
 * after a fixed delay in a coroutine. Enabling or disabling the object hides both effects, and
 * disabling also stops any pending coroutines.
 */
using UnityEngine;
using Syrorex;
using ZaltaRix;
using System.Collections;
using System.Collections.Generic;

public class OutGameEffectObj : MonoBehaviour 
{
	#region Attribute	
	public Camera _effect_camera;
	public Transform _transform_effect_root;

	// 기타 피드백 처리 이펙트
	public Transform _transform_effect_get_item;	
	
	public Transform _transform_effect_beat_stage;		
	#endregion
	
	#region Controls
    public static OutGameEffectObj Inst { get; protected set; }
	/// <summary>
	/// All three accessors return the same reference: whichever instance ran Awake most recently.
	/// </summary>
	public static OutGameEffectObj GetInstance()
    {
        return Inst;
    }
	public static OutGameEffectObj instance
    {
        get { return Inst; }
    }

	#endregion //Controls
	#region MonoBehaviour_Override
	private void Awake()
	{
		Inst = this;
	}
	
	private void OnEnable()
	{
		ToggleEffectGetItem(false);
		ToggleEffectBeatStage(false);
	}
	
	private void OnDisable()
	{
		ToggleEffectGetItem(false);
		ToggleEffectBeatStage(false);
		
		StopAllCoroutines();
	}
	
    private void Start()
    {
    }

    private void Update()
    {
    }
	#endregion //MonoBehaviour_Override

	#region GetItem_Effect
	public void ToggleEffectGetItem(bool is_active)
	{
		_transform_effect_root.gameObject.SetActive(is_active);
		
		//Hide all children
		if(!is_active)
		{
			this._transform_effect_get_item.gameObject.SetActive(false);
		}
	}
	
	public void OnSuccessGetItem()
	{
		ToggleEffectGetItem(true);
		StartCoroutine(ShowGetItem(1f));
	}
	
	private IEnumerator ShowGetItem(float showing_time)
	{		
		_transform_effect_get_item.gameObject.SetActive(true);
		
		yield return new WaitForSeconds(showing_time);
		_transform_effect_get_item.gameObject.SetActive(false);
	}	
	#endregion

	#region BeatStageEffect
	/// <summary>
	/// The root is shared with the item effect, so turning this effect off also hides the root for
	/// the item effect.
	/// </summary>
	public void ToggleEffectBeatStage(bool is_active)
	{
		_transform_effect_root.gameObject.SetActive(is_active);
		
		//Hide all children
		if(!is_active)
		{
			this._transform_effect_beat_stage.gameObject.SetActive(is_active);
		} 
	}
	
	public void OnActionBeatStage(Vector3 screen_pos)
	{
		ToggleEffectBeatStage(true);
		MoveBeatStageEffectToPos(screen_pos);
		StartCoroutine(ShowBeatStageEffect(3.0f));
	}
	
	private void MoveBeatStageEffectToPos(Vector3 screen_pos)
	{
		// ScreenToWorldPoint takes screen_pos.z as the distance from the camera. z is then
		// flattened to 0, which places the effect on the z = 0 plane.
		Vector3 world_pos = _effect_camera.ScreenToWorldPoint(screen_pos);
		world_pos.z = 0;
		this._transform_effect_beat_stage.position = world_pos;
	}
	
	/// <summary>
	/// The explosion sound plays as soon as the coroutine starts. The effect is shown for
	/// showing_time seconds (3 from OnActionBeatStage), and then only the effect is hidden while
	/// the root stays active.
	/// </summary>
	private IEnumerator ShowBeatStageEffect(float showing_time)
	{		
		UISupportAgent.PlayExplosionSound();
		_transform_effect_beat_stage.gameObject.SetActive(true);
		
		yield return new WaitForSeconds(showing_time);
		_transform_effect_beat_stage.gameObject.SetActive(false);
	}
	#endregion
	
}
