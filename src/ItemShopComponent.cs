/*
 * Manages a row of item slots. Create gives each slot the item at the same list position, or null
 * when the list is shorter. The refresh methods update bought, focused and locked marks, and
 * StartItemTween fades and scales the slots in one after another. Slot clicks come back here
 * through OnSelectThisItem and are relayed to the root as OnSelectConsumableItem. The mark toggles
 * find a slot by the item's position in the stored list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using ZaltaRix;

public class ItemShopComponent : MonoBehaviour {



	/// <summary>
	/// These four arrays are parallel: index i in each refers to the same slot.
	/// </summary>
	public GameObject[] _item_component;
	public ItemComp[] _item_script;
	public TweenAlpha[] _tween_alpha;
	public TweenScale[] _tween_scale;

	GameObject _root_obj;
	List<TableItem> _list_table_item = new List<TableItem>();

	public void Create(GameObject root_obj, List<TableItem> list_item){

		_root_obj = root_obj;
		_list_table_item = list_item;

		UpdateItemComponent (list_item);

	}

	void UpdateItemComponent(List<TableItem> list_table_item){

		for (int i = 0, icount = _item_component.Length; i < icount; i++) {
			ItemComp item_comp_script = _item_component [i].GetComponent<ItemComp> ();
			// For example, 5 slots and 3 items give items to slots 0 to 2, and slots 3 and 4 get
			// null and show as empty.
			bool is_this_possible = list_table_item.Count > i ? true : false;
			// This object is passed as the slot's root, so slot clicks arrive at OnSelectThisItem
			// here.
			item_comp_script.Create (this.gameObject, is_this_possible ? list_table_item[i] : null);


		}
	}


	public void InitalizeItemState(List<TableItem> list_table_item){



		for (int i = 0, icount = _item_component.Length; i < icount; i++) {

			ItemComp item_comp_script = _item_component [i].GetComponent<ItemComp> ();
			bool is_this_possible = list_table_item.Count > i ? true : false;

			// Slots with no item in the list are skipped and keep their current marks.
			if(is_this_possible){
				bool is_bought = UISupportAgent.IsThisConsumableItemBought(list_table_item[i].item_id);
				item_comp_script.InitalizeItemState(is_bought, false);
			}
		}
	}

	public void InitalizeItemLockedState(){
		for (int i = 0, icount = _item_component.Length; i < icount; i++) {
			
			ItemComp item_comp_script = _item_component [i].GetComponent<ItemComp> ();
			item_comp_script.UpdateItemLockedStateAtEnterGameReadyPanel();
			
		}
	}



	public void DeactivateAllItem(){
		for (int i = 0, icount = _item_component.Length; i < icount; i++) {
			_item_component[i].gameObject.SetActive(false);
		}
	}


	public void ResetAllTween(){

		// The loop bound comes from _tween_alpha, so _tween_scale must be at least as long.
		for (int i = 0, icount = _tween_alpha.Length; i < icount; i++) {
			_tween_alpha[i].ResetToBeginning();
			_tween_scale[i].ResetToBeginning();
		}
	}


	public void StartItemTween(){
		StartCoroutine (DoTweenActionWithTimeInterval (0.05f));
	}


	/// <summary>
	/// Starts the slots' tweens time_interval apart; with 0.05 s and 4 slots they begin at 0, 0.05,
	/// 0.10 and 0.15 s. Hidden slots are shown first so their tweens can be seen.
	/// </summary>
	IEnumerator DoTweenActionWithTimeInterval(float time_interval){

		for (int i = 0, icount = _tween_alpha.Length; i < icount; i++) {
			if (_item_component [i].gameObject.activeSelf == false) {
				_item_component [i].gameObject.SetActive (true);
			}
			_tween_alpha[i].ResetToBeginning();
			_tween_scale[i].ResetToBeginning();
			_tween_alpha[i].PlayForward();
			_tween_scale[i].PlayForward();
			yield return new WaitForSeconds(time_interval);
		}

		yield return new WaitForSeconds (0.07f);

		// Sets every slot to full scale time_interval + 0.07 s after the last tween starts.
		for (int i = 0, icount = _tween_alpha.Length; i < icount; i++) {
			_tween_scale[i].transform.localScale = Vector3.one;
		}


	}




	/// <summary>
	/// Fills _item_script from the slot objects in the same order as _item_component.
	/// </summary>
	void InitiateComponentScript(){
		_item_script = new ItemComp[_item_component.Length];
		
		for (int i = 0, icount = _item_script.Length; i < icount; i++) {
			
			ItemComp comp_script = _item_component[i].GetComponent<ItemComp>();
			
			_item_script[i] = comp_script;
		}
	}

	/// <summary>
	/// Each slot object must carry both a TweenAlpha and a TweenScale component for the tween
	/// arrays to be filled.
	/// </summary>
	void InitiateTween(){
		
		_tween_alpha = new TweenAlpha[_item_component.Length];
		_tween_scale = new TweenScale[_item_component.Length];
		
		for (int i = 0, icount = _tween_alpha.Length; i < icount; i++) {
			
			TweenAlpha tween_alpha = _item_component[i].GetComponent<TweenAlpha>();
			_tween_alpha[i] = tween_alpha;
			
			TweenScale tween_scale = _item_component[i].GetComponent<TweenScale>();
			_tween_scale[i] = tween_scale;
			
		}
	}



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnSelectThisItem(int item_id){

		_root_obj.SendMessage ("OnSelectConsumableItem", item_id);

	}


	/// <summary>
	/// The item's position in _list_table_item is also its slot index, because Create gave slot i
	/// the item at list position i.
	/// </summary>
	public void ToggleBoughtMarkAtItemIndex(int item_id, bool is_bought){
		int index = GetItemComponentIndex(item_id);
		_item_script [index].ToggleBoughtMark (is_bought);
	}

	public void ToggleFocusedMarkAtItemIndex(int item_id, bool is_focused){
		int index = GetItemComponentIndex(item_id);
		_item_script [index].ToggleFocusedMark (is_focused);
	}

	/// <summary>
	/// Returns the first list position with the given item id, or -1 when no item matches.
	/// </summary>
	int GetItemComponentIndex(int item_id){
		for (int i = 0, icount = _list_table_item.Count; i < icount; i++) {
			if(_list_table_item[i].item_id == item_id){
				return i;
			}
		}
		return -1;
	}

}
