using UnityEngine;
using ZaltaRix.SoccerKingLeague.Common;

/// <summary>
/// Puts the same caption on every item shop slot listed in the array.
/// </summary>
public class Text_item_shop_component : MonoBehaviour {

	public UILabel[]     _label_item_on_the_anvil;

	// Use this for initialization
	void Start () {

		// An empty array sets no labels. A null array throws on Length.
		int count=_label_item_on_the_anvil.Length;

		for(int i=0;i<count;i++){
			// Every slot gets the same entry, so the array length only decides how many labels
			// change.
			_label_item_on_the_anvil[i].text= LocalizeAgent.Inst.GetTextForUIText(KeyTableEnum.S_Item_Shop_On_The_Anvil);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
