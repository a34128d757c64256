/*
 * Moves a ball along a curve and then hands it to the physics engine. Fly places the ball, builds
 * the curve from start, end and a control point midway between them at the given height, and
 * schedules Delayed_Normal_End after timeToReach. Until then DoProcess runs OnNormal each frame to
 * advance along the curve; the callback switches to PHYSIC mode, makes the rigidbody non-kinematic
 * and launches it with the last frame's motion.
 */
using UnityEngine;
using Syrorex.Common;

public class FlyingBall : BaseBehaviourManual
{
    public enum BALL_EFFECT
    {
        NONE,
        WIND
    }

    public enum BALL_TYPE
    {
        NORMAL,
        PHYSIC
    }

    public UnityEngine.ParticleSystem wind;
    private float timeToReach;
    private Vector3 startPos = Vector3.zero;
    private Vector3 endPos = Vector3.zero;
    private Vector3 controlBezierPos = Vector3.zero;

    /// <summary>
    /// Previous frame's position and that frame's displacement; curDir becomes the launch velocity
    /// when physics takes over.
    /// </summary>
    private Vector3 oldPos = Vector3.zero;
    private Vector3 curDir = Vector3.zero;

    private EnumeratedDelegate<BALL_TYPE, Call> enumDelegate;
    private float lerpTimeAccum;
    /// <summary>
    /// Set to 1 / timeToReach, so lerpTimeAccum rises from 0 to 1 over timeToReach seconds of
    /// scaled time; for 0.5 s it is 2.
    /// </summary>
    private float deltaRatio;
    private Rigidbody rigidbodyRef;
    private LayerMask keeper_block_layer;

    private BALL_EFFECT ball_effect = BALL_EFFECT.NONE;

    private ParticleElement particleElement;

    private bool isGoalCheckAvailable = true;

    public BALL_TYPE BallType
    {
        set
        {
            enumDelegate.CurrentMode = value;
        }
    }

    protected override void DoAwake()
    {
        // The functions are listed in BALL_TYPE's order, NORMAL then PHYSIC, so setting BallType
        // selects the matching one.
        enumDelegate = new EnumeratedDelegate<BALL_TYPE, Call>(new Call[]{OnNormal, OnPhysic});
        rigidbodyRef = GetComponent<Rigidbody>();
        keeper_block_layer = (LayerMask)LayerMask.NameToLayer("keeper_block");
    }

    protected override void DoStart()
    {
    }

    protected override void DoReset()
    {
        controlBezierPos = Vector3.zero;
        lerpTimeAccum = 0f;
        deltaRatio = 0f;

		isGoalCheckAvailable = true;
        SetBallEffect(BALL_EFFECT.NONE);
    }

    protected override void DoSetOperation(bool isOperation)
    {
        if(rendererRef == null)
            rendererRef = GetComponent<Renderer>();

        rendererRef.enabled = isOperation;
    }

    protected override void DoProcess()
    {
        if(!isOperation)
            return;

        enumDelegate.CurrentFunction();

        if(transformRef.position.z > 149)
        {
            isGoalCheckAvailable = false;
        }
    }

    private void OnNormal()
    {
        lerpTimeAccum += Time.deltaTime * deltaRatio;
        transformRef.XYZ(GuUtil.GetBezier(startPos, controlBezierPos, endPos, lerpTimeAccum));

        curDir = this.transformRef.position - oldPos;
        oldPos = this.transformRef.position;

        if(ball_effect == BALL_EFFECT.WIND)
        {
            // The wind particles are kept 20 units ahead of the ball along +z.
            wind.transform.position = transformRef.position + Vector3.forward * 20f;
        }
    }

    private void OnPhysic()
    { }

    public void Fly(Vector3 startPos, Vector3 endPos, float height, float timeToReach)
    {
        InGameMain.Inst.CurPC.render_ball.enabled = false;

        SetOperation(true);
        // Reset must come before the fields are set, because DoReset zeros controlBezierPos,
        // lerpTimeAccum and deltaRatio and stops the wind effect.
        Reset();

        this.startPos = startPos;
        this.endPos = endPos;
        this.timeToReach = timeToReach;

        this.oldPos = startPos;

        // Example: start (0,0,0), end (0,0,100) and height 10 give the control point (0,10,50).
        controlBezierPos = (startPos + endPos) * 0.5f;
        controlBezierPos.y = height;

        deltaRatio = 1 / timeToReach;

        this.BallType = BALL_TYPE.NORMAL;
        rigidbodyRef.isKinematic = true;

        transformRef.XYZ(startPos);

        DelayFunCallScale.Inst.CallBack(Delayed_Normal_End, timeToReach);
    }

    public void SetBallEffect(BALL_EFFECT ball_effect)
    {
        this.ball_effect = ball_effect;
     
        if(ball_effect == BALL_EFFECT.NONE)
        {
            wind.Stop();
        }
        else if(ball_effect == BALL_EFFECT.WIND)
        {
            wind.Play();

            if(!string.IsNullOrEmpty(InGameHelper.BallTailParticle))
            {
                // The tail particle is parented to the ball and kept in particleElement so
                // Delayed_Normal_End can stop it.
                particleElement = EffectRoot.Inst.PlayParticleElement(InGameHelper.BallTailParticle, this.transformRef.position, Vector3.zero, this.transformRef);
            }
        }

    }

    private void Delayed_Normal_End(DelayParam obj)
    {
        this.BallType = BALL_TYPE.PHYSIC;
        rigidbodyRef.isKinematic = false;
        // Dividing the last frame's displacement by the frame time gives units per second; 0.5
        // units in 0.02 s gives 25.
        rigidbodyRef.velocity = curDir / Time.deltaTime;
        if(particleElement != null)
        {
            particleElement.Stop();
            particleElement = null;
        }

    }

}
