/*
 * Sizes and places the keeper's left and right blocks from InGameCalc when switched on, blinks
 * them every 0.2 s of unscaled time, and hides them when switched off. IsBarInclude tests whether
 * an x position falls inside either block.
 */
using UnityEngine;
using Syrorex.Common;

public class KeeperBlock : BaseBehaviourManual
{
    public Transform block_left;
    public Transform block_right;
    private Renderer render_block_left;
    private Renderer render_block_right;

    private float timeAccum;
    private bool isRenderFlag;

    protected override void DoAwake()
    {
    }

    protected override void DoSetOperation(bool isOperation)
    {
        if(isOperation)
        {
            float leftScaleX = 0f;
            float leftXPosOgn = 0f;
            // InGameCalc supplies each block's x scale and local x position; the y and z scale are
            // kept.
            InGameCalc.GetKeeperBlockLeftMetrix(out leftScaleX, out leftXPosOgn);
            float rightScaleX = 0f;
            float rightXPosOgn = 0f;
            InGameCalc.GetKeeperBlockRightMatrix(out rightScaleX, out rightXPosOgn);

            block_left.localScale = new Vector3(leftScaleX, block_left.localScale.y, block_left.localScale.z);
            block_right.localScale = new Vector3(rightScaleX, block_right.localScale.y, block_right.localScale.z);
            block_left.X_L(leftXPosOgn);
            block_right.X_L(rightXPosOgn);
        }
        else
        {
            SetRender(false);
        }
    }

    private void SetRender(bool isRender)
    {
        // While not operating the blocks stay hidden whatever the blink state asks.
        if(!isOperation)
            isRender = false;
        
        if(render_block_left == null)
            render_block_left = block_left.GetComponent<Renderer>();
        if(render_block_right == null)
            render_block_right = block_right.GetComponent<Renderer>();

        render_block_left.enabled = isRender;
        render_block_right.enabled = isRender;

    }

    protected override void DoProcess()
    {
        timeAccum += TimeManager.Inst.DeltaTimeIgnoreScale;
        // The flag flips every 0.2 s, so each block is shown for 0.2 s and hidden for 0.2 s.
        if(timeAccum >= 0.2f)
        {
            timeAccum = 0f;
            isRenderFlag = !isRenderFlag;
            SetRender(isRenderFlag);
        }
    }

    public bool IsBarInclude(float bar_x)
    {
        // Uses the block's x scale as its width: a block at x -3 with scale 2 spans -4 to -2, so
        // bar_x -2.5 is inside and -2 is not.
        if(Mathf.Abs(block_left.position.x - bar_x) < block_left.transform.localScale.x * 0.5f
        || Mathf.Abs(block_right.position.x - bar_x) < block_right.transform.localScale.x * 0.5f)
        {
            return true;
        }
        return false;
    }
}
