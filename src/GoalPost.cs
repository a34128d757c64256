/*
 * Only exposes the goal post's white renderer; its setup hooks are empty.
 */
using UnityEngine;
using Syrorex.Common;

public class GoalPost : BaseBehaviourManual
{
    public Renderer render_post_white;

    protected override void DoAwake()
    {
    }

    protected override void DoStart()
    {
    }

}
