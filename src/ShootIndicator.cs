/*
 * Slides the shoot indicator along x between -5 and 5 in unscaled time until IsStop is set, at
 * half speed in tutorial stage 1; switching operation shows or hides its three colored parts.
 */
using UnityEngine;
using Syrorex.Common;

public class ShootIndicator : BaseBehaviourManual
{
    public Transform red;
    public Transform blue;
    public Transform yellow;

    public Renderer render_red;
    public Renderer render_blue;
    public Renderer render_yellow;

    private float timeAccum;

    public bool IsStop { get; set; }

    protected override void DoAwake()
    {
    }

    protected override void DoSetOperation(bool isOperation)
    {
        if(isOperation)
        {
            render_red.enabled = true;
            render_blue.enabled = true;
            render_yellow.enabled = true;
        }
        else
        {
            render_red.enabled = false;
            render_blue.enabled = false;
            render_yellow.enabled = false;
        }
    }

    protected override void DoProcess()
    {
        if(!IsStop)
        {
			if(InGameCalc.IsTutorialStage(1))
			{
				timeAccum += TimeManager.Inst.DeltaTimeIgnoreScale * 0.5f;
			}
			else
			{
				timeAccum += TimeManager.Inst.DeltaTimeIgnoreScale;
			}

            // timeAccum times 10 ping-pongs over 0 to 10, a 2 s round trip (4 s in the tutorial):
            // timeAccum 0.25 gives x -2.5 and 1.5 gives x 0.
            transformRef.SetTmPosX(Mathf.PingPong(timeAccum * 10f, 10) - 5f);
        }
    }
}
