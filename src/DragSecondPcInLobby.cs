/*
 * Passes each drag's horizontal delta to the lobby model handler for the second player.
 */
using UnityEngine;

public class DragSecondPcInLobby : MonoBehaviour {
	
	public void OnDrag(Vector2 delta){
		OutGameModelObj.instance.OnDragSecondPlayerInLobby (delta.x);
	}
}
