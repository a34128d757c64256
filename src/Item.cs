/*
 * Runs a pickup item each frame: it spins, may bob, and can be pulled toward the current player
 * during the magnet buff. Switching it on resets its timers, caches its renderer and collider, may
 * randomize its yaw and may attach a heart particle; switching it off stops that particle. Either
 * way every renderer and collider follows the operation state, and a pulled item switches itself
 * off on arrival.
 */
using UnityEngine;
using Syrorex.Common;
using ZaltaRix.SoccerKingLeague.Common;

public class Item : BaseBehaviourManual
{
    /// <summary>
    /// Compared with squared distance, so the pull radius is 10.5 units.
    /// </summary>
    const float magneticAffectedRange = 110.25f;
    public ITEM_TYPE itemType;
    public Collider colliderRef;
    public bool isInitRandomDegree;
    public float rotDegree = 2f;
    public float y;
    public float y_offset_ingame_item = 0.2f;
    /// <summary>
    /// Random phase between 0 and 100 added to Time.time so items bob out of step.
    /// </summary>
    public float y_random_time; 
    public Renderer[] renderers;

    private float timeAccum;
    private bool isMagneticAffected;
    private ParticleElement particleElement;

    protected override void DoAwake()
    {
    }

    protected override void DoReset()
    {
        timeAccum = 0f;
        this.y_random_time = UnityEngine.Random.Range(0, 100.0f);
        isMagneticAffected = false;
    }

    protected override void DoSetOperation(bool isOperation)
    {
        if(isOperation)
        {
            Reset();

            if(rendererRef == null)
                rendererRef = GetComponent<Renderer>();
            if(colliderRef == null)
                colliderRef = GetComponent<Collider>();


            if(isInitRandomDegree)
                transformRef.localEulerAngles += new Vector3(0f, UnityEngine.Random.value * 360f, 0f);

            if(InGameCalc.Doctor_Type == DOCTOR_TYPE.HEART_HP_ADDED && itemType == ITEM_TYPE.HEART)
            {
                particleElement = EffectRoot.Inst.PlayParticleElement("fx_game_item_heartplus", transformRef.position, Vector3.zero, transformRef);
            }
        }
        else
        {
            if(particleElement != null)
            {
                particleElement.Stop();
                particleElement = null;
            }
        }

        if(rendererRef != null)
            rendererRef.enabled = isOperation;
        if(colliderRef != null)
            colliderRef.enabled = isOperation;

        for(int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = isOperation;
        }

    }

    protected override void DoProcess()
    {
        // Rotates by rotDegree each frame, so the spin speed follows the frame rate.
        transformRef.Rotate(Vector3.up, rotDegree);

        // Only coins and stars are captured, and only once; after capture the buff is no longer
        // checked, but the pull still runs only while the player is within range.
        if(!isMagneticAffected && InGameMain.Inst.CurPC.IsBuff(BUFF_STATE.MAGNET))
        {
            if(itemType == ITEM_TYPE.COIN 
            || itemType == ITEM_TYPE.STAR1
            || itemType == ITEM_TYPE.STAR2
            || itemType == ITEM_TYPE.STAR3)
            {
                Vector3 pos = InGameMain.Inst.CurPC.TransformRef.position;
                float distSqr = (pos - this.transformRef.position).sqrMagnitude;
                if(distSqr <= magneticAffectedRange)
                {
                    isMagneticAffected = true;
                }
            }
        }

        if(isMagneticAffected)
        {
            Vector3 pos = InGameMain.Inst.CurPC.TransformRef.position;
            float distSqr = (pos - this.transformRef.position).sqrMagnitude;
            if(distSqr <= magneticAffectedRange)
            {
                // timeAccum grows 0.5 per second, so the lerp reaches the point one unit above the
                // player within 2 s at most; the item switches off then or once it is within 1
                // unit.
                timeAccum += Time.deltaTime * 0.5f;
                transformRef.position = Vector3.Lerp(transformRef.position, pos + Vector3.up, timeAccum);
                if(timeAccum >= 1f || (this.transformRef.position - pos).sqrMagnitude <= 1f)
                {
                    SetOperation(false);
                }
            }
        }

        if(itemType == ITEM_TYPE.ATTACK
            || itemType == ITEM_TYPE.MAGNET
            || itemType == ITEM_TYPE.HEART
            || itemType == ITEM_TYPE.PASS)
        {
            // PingPong over 1 plus the default 0.2 offset keeps y between 0.2 and 1.2.
            y = Mathf.PingPong(Time.time + y_random_time, 1f) + y_offset_ingame_item;
            transformRef.Y(y);
        }
    }

}
