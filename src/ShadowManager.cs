/*
 * Keeps a fixed pool of shadow objects that follow targets; AttachShadow hands out the first idle
 * one and DettachShadow returns it. LoadInit fills the pool with 49 clones of shadowSrc plus
 * shadowSrc itself, 50 in all. LateUpdate lets each active shadow update after the frame's Update
 * calls.
 */
using System.Collections.Generic;
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

public class ShadowManager : MonoBehaviour
{
    public Shadow shadowSrc;

    public List<Shadow> listShadow = new List<Shadow>();


    public static ShadowManager Inst { get; protected set; }

    public bool IsDone { get; protected set; }
    

    void Awake()
    {
        Inst = this;
        IsDone = false;
    }

    void OnDestroy()
    {
        Inst = null;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void LateUpdate()
    {
        for (int i = 0; i < listShadow.Count; ++i)
        {
            if (!listShadow[i].IsOperation)
            {
                continue;
            }
            listShadow[i].LateProcess();
        }
    }

    public System.Collections.IEnumerator LoadInit()
    {
        for (int i = 0; i < 49; ++i)
        {
            InstanceShadow(shadowSrc.gameObject, i);
        }
        shadowSrc.SetOperation(false);
        listShadow.Add(shadowSrc);

        yield return null;
        
        IsDone = true;
    }
    
    private void InstanceShadow(UnityEngine.Object obj, int i)
    {
        // Clones are created rotated -90 degrees about the x axis.
        GameObject go = Instantiate(obj, Vector3.zero, Quaternion.Euler(-90, 0, 0)) as GameObject;
        Shadow shadow = go.GetComponent<Shadow>();
        shadow.transform.parent = this.transform;
        shadow.name = string.Format("shadow_{0}", i);
        shadow.SetOperation(false);
        listShadow.Add(shadow);
    }

    public Shadow AttachShadow(Transform target)
    {
        Shadow shadow = GetAvailableShadow();
        shadow.SetOperation(true);
        shadow.SetTargetObj(target);

        return shadow;
    }
    
    /// <summary>
    /// A null argument is ignored.
    /// </summary>
    public void DettachShadow(Shadow shadow)
    {
        if (shadow == null)
        {
            return;
        }
        shadow.SetOperation(false);
    }
    
    /// <summary>
    /// First idle shadow in pool order, or null when all 50 are active.
    /// </summary>
    private Shadow GetAvailableShadow()
    {
        for (int i = 0; i < listShadow.Count; ++i)
        {
            if (!listShadow[i].IsOperation)
            {
                return listShadow[i];
            }
        }

        return null;
    }
}
