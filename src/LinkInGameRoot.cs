/*
 * On Start, reparents this object under the in-game root's background or player transform, chosen
 * by link_part; nothing happens when no object tagged InGameRoot or no InGameMain on it is found,
 * and other link_part values keep the parent.
 */
using UnityEngine;

public class LinkInGameRoot : MonoBehaviour
{
    public LINK_PART link_part;
	// Use this for initialization
	void Start ()
    {
        GameObject root = GameObject.FindWithTag("InGameRoot");
        if(root == null)
        {
            //2013-12-19 의도한바임.
            return;
        }

        InGameMain inGameMain = root.GetComponent<InGameMain>();
        if(inGameMain == null)
        {
            return;
        }

        if(link_part == LINK_PART.BACKGROUND)
        {
            transform.parent = inGameMain.backgroundTm;
        }
        else if(link_part == LINK_PART.PLAYER)
        {
            transform.parent = inGameMain.playerTm;
        }
	}

}
