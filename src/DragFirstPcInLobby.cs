/*
 * Passes each drag's horizontal delta to the lobby model handler for the first player.
 */
using UnityEngine;

public class DragFirstPcInLobby : MonoBehaviour {

	public void OnDrag(Vector2 delta){
		OutGameModelObj.instance.OnDragFirstPlayerInLobby (delta.x);
	}
}
