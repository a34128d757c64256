/*
 * Holds popups as a first-in, first-out queue of actions. Each ShowPopUpReserved call removes and
 * runs the oldest one, and does nothing when the queue is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using ZaltaRix;

public class PopupManager : MonoBehaviour
{
    public static PopupManager Inst { get; protected set; }

    public static PopupManager GetInstance()
    {
        return Inst;
    }

    public static PopupManager instance
    {
        get
        {
            return Inst;
        }
    }

    private List<System.Action> list_action = new List<System.Action>();

    void Awake()
    {
        Inst = this;
    }

    public void ReservePopup(System.Action action_func)
    {
        list_action.Add(action_func);
    }

    public void ShowPopUpReserved()
    {
        if (list_action == null || list_action.Count == 0)
            return;
        
        // Removed before it runs, so the action may reserve further popups or show the next one
        // without meeting itself again.
        System.Action action_func = list_action[0];
        list_action.RemoveAt(0);
        action_func();
    }
}
