/*
 * Runs one consumable-item slot. Create takes a TableItem or null; null shows the empty
 * placeholder and hides the price. Otherwise it sets the icon, count, bought mark and price. The
 * shop refreshes the marks later through InitalizeItemState and
 * UpdateItemLockedStateAtEnterGameReadyPanel. Items required by the tutorial for the selected
 * stage never show a price. A click reports the item id to the root.
 */
using UnityEngine;
using System.Collections;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using ZaltaRix;

public class ItemComp : MonoBehaviour {




	GameObject _root_obj;

	TableItem _table_item;

	public Transform _transform_item;
	public UITexture _texture_item_icon;

	public Transform _transform_frame_bought;
	public Transform _transform_frame_focused;

	public Transform _transform_empty;

	public UILabel _label_item_count;
	public Transform _transform_item_price_root;
	public UILabel _label_item_price;

	public Transform _transform_item_locked;


	public TweenScale _tween_scale;


	public void Create(GameObject root_obj, TableItem table_item){

		_root_obj = root_obj;
		_table_item = table_item;

		UpdateItemComponentAsDefault (table_item);
	}


	void UpdateItemComponentAsDefault(TableItem table_item){

		// A null row means the slot has no item and shows only the empty placeholder.
		bool is_empty = table_item == null ? true : false;
		ToggleEmptyOrNot (is_empty);

		if (is_empty == false) {
			UpdateItemBasicInfo (table_item);
			UpdateItemCount ();
			ToggleBoughtMark(UISupportAgent.IsThisConsumableItemBought(table_item.item_id));
			// A newly built slot always starts unfocused.
			ToggleFocusedMark (false);
			UpdateItemPrice();
		} else {
			ClearPriceLabel();
		}
	}


	void ToggleEmptyOrNot(bool is_empty){
		_transform_item.gameObject.SetActive (!is_empty);
		_transform_empty.gameObject.SetActive (is_empty);
	}



	void UpdateItemBasicInfo(TableItem table_item){
		_texture_item_icon.mainTexture = UISupportAgent.LoadDisposableItemIcon (table_item);
	}

	public void UpdateItemCount(){
		int count = UISupportAgent.GetItemCountFromItemStorage (_table_item.item_id);
		// A count of zero shows a blank label instead of "0".
		_label_item_count.text = count == 0 ? string.Empty : count.ToString();
	}


	public void InitalizeItemState(bool is_bought, bool is_focused){
		ToggleBoughtMark (is_bought);
		ToggleFocusedMark (is_focused);
		UpdateItemCount ();
		// The tutorial check below needs a table row, so a slot without one stops after the marks
		// and count.
		if (_table_item == null) return;
		Debug.Log (string.Format("item_id : {0}", (KeyTableEnum)_table_item.item_id ));
		Debug.Log (string.Format("selected_stage_id : {0}", (KeyTableEnum)GlobalUIAgent.instance.selected_stage_id ));
		// An item required by the tutorial on the selected stage has its price hidden; any other
		// item shows its price.
		if (UISupportAgent.IsThisItemMustHaveForTutorial (_table_item.item_id, GlobalUIAgent.instance.selected_stage_id)) {


            ClearPriceLabel();
			Debug.Log("ClearPriceLabel() is called!!!!!!!!!!!!!!!!!!");

		} else {

			ShowPriceLabel ();
		}
		
	}

	public void ToggleBoughtMark(bool is_bought){
		_transform_frame_bought.gameObject.SetActive (is_bought);
	}

	public void ToggleFocusedMark(bool is_focused){
		_transform_frame_focused.gameObject.SetActive (is_focused);
	}


	void ClearPriceLabel(){
		_transform_item_price_root.gameObject.SetActive (false);
	}
	
	void ShowPriceLabel(){
		_transform_item_price_root.gameObject.SetActive (true);
	}

	void UpdateItemPrice(){
		// The coin price is shown with group separators, for example 1500 as "1,500" in cultures
		// that use commas.
		_label_item_price.text = _table_item.price_coin.ToString ("n0");
	}





	public void UpdateItemLockedStateAtEnterGameReadyPanel(){
		ToggleLockedState (UISupportAgent.IsThisItemLockedOnThisStage (_table_item, UISupportAgent.GetTableStage(GlobalUIAgent.instance.selected_stage_id) ));
	}
	/// <summary>
	/// A locked item shows the lock and hides its price. The tutorial check runs afterwards, so a
	/// required item keeps its price hidden even when unlocked.
	/// </summary>
	void ToggleLockedState(bool is_locked){

		_transform_item_locked.gameObject.SetActive (is_locked);
		_transform_item_price_root.gameObject.SetActive (!is_locked);
		if (_table_item != null && UISupportAgent.IsThisItemMustHaveForTutorial (_table_item.item_id, GlobalUIAgent.instance.selected_stage_id))
			ClearPriceLabel();
	}


	/// <summary>
	/// Refreshes the count text and then pulses it with a 0.12 s scale tween.
	/// </summary>
	public void OnDemandUpdateItemCount(){
		UpdateItemCount ();

		StartCoroutine (DoActionItemCountTween (0.12f));
	}



	/// <summary>
	/// Resets the tween, plays it backward, waits time_interval seconds, then plays it forward.
	/// </summary>
	IEnumerator DoActionItemCountTween(float time_interval){

		_tween_scale.ResetToBeginning ();
		_tween_scale.PlayReverse ();

		yield return new WaitForSeconds (time_interval);

		_tween_scale.PlayForward ();
	}






	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The item id goes to the root's OnSelectThisItem; ItemShopComponent passes its own object as
	/// that root.
	/// </summary>
	public void OnClick_ThisItem(){
		_root_obj.SendMessage ("OnSelectThisItem", _table_item.item_id);
	}
}
