/*
 * Lets the player choose between two conflicting saved-game snapshots. A message delivers both
 * snapshots and a resolve callback, which are stored and drawn as cover images plus last-saved and
 * total-play-time text. Picking one passes that snapshot to the stored callback, and the cover
 * downloads run as coroutines that OnCloseMenu cancels.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;

using ZaltaRix;

public class Menu_AutosaveSelection : MonoBehaviour 
{
	#region Logic Params

	/// <summary>
	/// Kept from the last popup message so the select buttons can hand the matching snapshot to
	/// _resolve_func.
	/// </summary>
	GP_Snapshot _snapshot_1;
	GP_Snapshot _snapshot_2;
	Action<GP_Snapshot> _resolve_func;

	#endregion Logic Params

	#region Object List

	public UITexture _texture_save_1;
	public UILabel _label_date_save_1;
	public UITexture _texture_save_2;
	public UILabel _label_date_save_2;

	#endregion Object List

	#region All Of Event Area

	void Awake()
	{
		// Panel content is set by this message, independently of OnActivateMenu.
		Messenger<GP_Snapshot, GP_Snapshot, Action<GP_Snapshot>>.AddListener("popup_autosave_selection_panel", UpdateAutoSaveSelectionPanel);
	}

	void OnDestroy()
	{
		Messenger<GP_Snapshot, GP_Snapshot, Action<GP_Snapshot>>.RemoveListener("popup_autosave_selection_panel", UpdateAutoSaveSelectionPanel);
	}

	#endregion All Of Event Area

	#region Logic Area

	public void UpdateAutoSaveSelectionPanel(GP_Snapshot snapshot, GP_Snapshot conflict_snapshot, Action<GP_Snapshot> resolve_callback)
	{
		_snapshot_1 = snapshot;
		_snapshot_2 = conflict_snapshot;
		_resolve_func = resolve_callback;

		UpdatePanelContext(snapshot, conflict_snapshot);
	}

	#endregion Logic Area

	#region OnClick Area

	public void OnActivateMenu ()
	{
		// Ends the connecting indicator when the panel opens; OnSelected_AutoSave starts it again
		// once a save is picked.
		GlobalUIAgent.instance.OnEndConnecting();
	}

	public void OnCloseMenu ()
	{
		StopAllCoroutines();
	}

	// Update Function

	void UpdatePanelContext(GP_Snapshot snapshot_1, GP_Snapshot snapshot_2)
	{
		// Cleared first so the previous pair of covers is not shown while the new downloads run.
		_texture_save_1.mainTexture = null;
		_texture_save_2.mainTexture = null;

		StartCoroutine(DrawTextureScreenShot(_texture_save_1, snapshot_1.meta.CoverImageUrl));
		StartCoroutine(DrawTextureScreenShot(_texture_save_2, snapshot_2.meta.CoverImageUrl));

		TimeSpan time_span_01 = UISupportAgent.ConvertSecondsToDateTime(snapshot_1.meta.TotalPlayedTime);
		TimeSpan time_span_02 = UISupportAgent.ConvertSecondsToDateTime(snapshot_2.meta.TotalPlayedTime);

		StringBuilder string_builder_01 = new StringBuilder();
		string_builder_01.AppendFormat("Last saved: {0}", UISupportAgent.ConvertLongToDateTime(snapshot_1.meta.LastModifiedTimestamp));
		string_builder_01.AppendLine();

		// The hh format gives only the hours component (0 to 23), so whole days are printed
		// separately. For example, 1 day 2:03:04 prints 1day(s) 02:03:04, and 2:03:04 prints
		// 02:03:04.
		if (time_span_01.Days > 0)
			string_builder_01.AppendFormat("Total play time: {0}day(s) {1:hh\\:mm\\:ss}", time_span_01.Days, time_span_01);
		else
			string_builder_01.AppendFormat("Total play time: {0:hh\\:mm\\:ss}", time_span_01);

		StringBuilder string_builder_02 = new StringBuilder();
		string_builder_02.AppendFormat("Last saved: {0}", UISupportAgent.ConvertLongToDateTime(snapshot_2.meta.LastModifiedTimestamp));
		string_builder_02.AppendLine();

		if (time_span_02.Days > 0)
			string_builder_02.AppendFormat("Total play time: {0}day(s) {1:hh\\:mm\\:ss}", time_span_02.Days, time_span_02);
		else
			string_builder_02.AppendFormat("Total play time: {0:hh\\:mm\\:ss}", time_span_02);

		_label_date_save_1.text = string_builder_01.ToString();
		_label_date_save_2.text = string_builder_02.ToString();
	}

	IEnumerator DrawTextureScreenShot(UITexture texture, string url)
	{
		WWW www = new WWW(url);

		// Yielding the WWW waits until the download finishes before its texture is assigned.
		yield return www;

		texture.mainTexture = www.texture;
	}

	#endregion OnClick Area

	#region OnClick Area

	void Start () 
	{
	}
	
	void Update () 
	{
	}

	public void OnClick_BtnCanceal()
	{
		CloseMenu();
	}

	void CloseMenu()
	{
		GlobalUIAgent.instance.CloseMenu(gameObject);
	}

	public void OnClick_BtnSelectSave_1()
	{
		OnSelected_AutoSave(_snapshot_1);
	}

	public void OnClick_BtnSelectSav_2()
	{
		OnSelected_AutoSave(_snapshot_2);
	}

	void OnSelected_AutoSave(GP_Snapshot snapshot)
	{
		// Without a stored callback, as before any popup message arrives, the click does nothing.
		if (_resolve_func == null)
			return;

		// The connecting indicator starts before the callback runs; this method does not close the
		// menu.
		GlobalUIAgent.instance.OnStartConnecting(false);

		_resolve_func(snapshot);
	}

	#endregion OnClick Area
}
