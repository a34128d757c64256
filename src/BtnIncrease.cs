/*
 * Sends a click message to _root_obj, and also sends a pressing message on every frame while the
 * button is held down.
 */
using UnityEngine;

public class BtnIncrease : MonoBehaviour {

	public GameObject _root_obj;

	bool _on_press;


	public void OnClick(){
		_root_obj.SendMessage ("OnClickBtnIncrease");
	}
	
	public void OnPress(bool is_down){
		_on_press = is_down;
	}
	
	// Update is called once per frame
	void Update () {
		if (_on_press) {
			_root_obj.SendMessage("OnPressingBtnIncrease");
		}
	}


}
