/*
 * Keeps a shadow on the ground under a target, copying its x and z at height 0.05 in the late
 * pass; switching it off hides it and drops the target.
 */
using UnityEngine;
using Syrorex.Common;

public class Shadow : BaseBehaviourManual
{
    public Transform targetObj;

	public bool debug_is_operation;
    protected override void DoAwake()
    {
    }

    protected override void DoStart()
    {
    }

    public void SetTargetObj(Transform targetObj)
    {
        this.targetObj = targetObj;

        // Snaps to the target at once so the shadow is in place before the first late update.
        transformRef.XYZ(targetObj.position.x, 0.05f, targetObj.position.z);
    }

    protected override void DoSetOperation(bool isOperation)
    {
        rendererRef.enabled = isOperation;

        if(!isOperation)
            targetObj = null;

        debug_is_operation = isOperation;
    }

    protected override void DoLateProcess()
    {
        if(targetObj != null)
        {
            transformRef.XYZ(targetObj.position.x, 0.05f, targetObj.position.z);
        }
    }

}
