/*
 * Runs one named clip of a GameObject's Animation as a state. Enter starts the clip through the
 * subclass DoEnter hook. Update, called every frame by the owner, tracks clip time, calls
 * aniEndCall once when that time reaches the clip length, and fires keyed events and particle
 * effects at their frames. Subclasses override the Do* hooks, and owners attach behaviour through
 * the Action fields. Init must run before Enter or Update, since it caches the Animation and the
 * clip's AnimationState. Exit stops the looping particles this state spawned.
 */
using System;
using System.Collections.Generic;
using Syrorex.Common;

[System.Serializable]
public class AniStateBase
{
	/// <summary>
	/// Supplies the bone transforms that FX keys attach to; when it is null, effects spawn with no
	/// parent.
	/// </summary>
	protected IBoneTm iBoneTm;
	protected UnityEngine.GameObject gameObject;
	protected UnityEngine.Animation animationRef;
	protected UnityEngine.AnimationState animationState;
	
	private float timeAniEndAccum;
	/// <summary>
	/// Set once per Enter, when clip time first reaches the clip length; subclasses read it to stop
	/// work after the end.
	/// </summary>
	protected bool isEverAnyEndCalled;

	public string ani_clip_name = string.Empty;
	public string ani_type = string.Empty;

	public Action enterCall;
	public Action updateCall;
	public Action exitCall;
	public Action aniEndCall;
	
	public Action<string> eventCall;


	public List<AniEventData> keyDataList = new List<AniEventData>();
	
	//-- Particle
	private List<ParticleElement> list_loop_particle = new List<ParticleElement>();
	
	//-- KeyEvent parsed
	protected string cur_event_name = string.Empty;

	/// <summary>
	/// Subclasses that check this choose Play over CrossFade. Exit clears it, so it holds for a
	/// single Enter.
	/// </summary>
	public bool NotCrossfadeButPlay { protected get; set; }
	
	/// <summary>
	/// Applied after DoEnter, so a value above zero overrides any speed a subclass set on entry.
	/// Init sets it to 0, which leaves the subclass speed in place.
	/// </summary>
	public float ManualAniSpeed { protected get; set; }

	public void Init( UnityEngine.GameObject gameObject )
	{
		this.gameObject = gameObject;
		animationRef = gameObject.GetComponent<UnityEngine.Animation>();
		// The clip is looked up by ani_clip_name, so that name must be set before Init.
		animationState = animationRef[ani_clip_name];

		ManualAniSpeed = 0;

		DoInit();
	}
	
	public void SetInterface( IBoneTm ibt )
	{
		iBoneTm = ibt;
	}
	

	public void Enter()
	{
		DoEnter();

		if( enterCall != null )
			enterCall();
		
		// Time is counted from Enter with deltaTime scaled by the clip speed, so it follows the
		// clip's own time.
		timeAniEndAccum = 0;
		isEverAnyEndCalled = false;

		// Every key is re-armed, so events and effects fire again on each entry.
		ResetKeyData();

		SetManualAniSpeed();
	}

	public void Update()
	{
		DoUpdate();
		
		if( updateCall != null )
			updateCall();

		Process_AniEnd();
		
		Process_AnimationEvent();
	}
	
	void Process_AniEnd()
	{
		timeAniEndAccum += UnityEngine.Time.deltaTime * animationState.speed;

		if( isEverAnyEndCalled == false )
		{
			// E.g. a 1.2 s clip at speed 2 ends after 0.6 s.
			if( timeAniEndAccum >= animationState.length )
			{
				isEverAnyEndCalled = true;
				AniEnd();
			}
		}
	}
	
	void Process_AnimationEvent()
	{
		if( keyDataList.Count > 0 )
		{
			cur_event_name = string.Empty;

			for( int i = 0; i < keyDataList.Count; i++ )
			{
				ProcessAni( i );
			}

			// Only looping clips rewind. Once the accumulated time passes one clip length, it
			// returns to zero and the keys re-arm, so each cycle fires them again.
			if( animationState.wrapMode == UnityEngine.WrapMode.Loop && timeAniEndAccum > animationState.length )
			{
				timeAniEndAccum = 0;
				ResetKeyData();
			}
		}
	}
	
	/// <summary>
	/// Frames assume 30 per second: 0.5 s of clip time gives frame 15.
	/// </summary>
	void ProcessAni( int i )
	{
		if( keyDataList[ i ].isCalled == false )
		{
			// Time is cut to whole frames. At 0.49 s of clip time, 14.7 becomes 14, so a key at
			// frame 15 waits for a later update.
			if( ( int )( timeAniEndAccum * 30 ) >= keyDataList[ i ].frame )
			{
				if( keyDataList[ i ].keyType == ANI_EVENT_DATA_TYPE.EVENT )
				{
					// Without an eventCall the key is still marked called, but nothing is sent and
					// cur_event_name stays empty.
					if( eventCall != null )
					{
						eventCall( keyDataList[ i ].eventName );
						// cur_event_name stays set only for the frame the event fires, since each
						// frame's key pass clears it first.
						cur_event_name = keyDataList[ i ].eventName;
					}
				}
				else if( keyDataList[ i ].keyType == ANI_EVENT_DATA_TYPE.FX )
				{
					AniEventData aed = keyDataList[ i ];

					//루프. 파티클은 이미 제거하고 있는 중이라고 해도 add 중복으로 될 수 있다.
					if( aed.isLoop == true )
					{
						// A looping effect already running under the same resource name is not
						// spawned again; the key is only marked called.
						for( int j = 0; j < list_loop_particle.Count; j++ )
						{
							if( aed.fxResName.Equals( list_loop_particle[ j ].fxResName ) == true )
							{
								keyDataList[ i ].isCalled = true;
								return;
							}
						}
					}

					// The stored offset is in this object's local space and is turned into a world
					// position here.
					UnityEngine.Vector3 aft = gameObject.transform.TransformPoint( aed.inverseTransformPos );
					UnityEngine.Transform tm_parent = null;
					
					if( iBoneTm != null )
						tm_parent = iBoneTm.GetBoneTm( aed.parentBoneType );

					ParticleElement pe = EffectRoot.Inst.PlayParticleElement( aed.fxResName, aft, UnityEngine.Vector3.zero, tm_parent );
					
					// Only looping particles are kept. Those parented to the ball bone are
					// recorded in InGameHelper.BallTailParticle instead of list_loop_particle, so
					// Exit does not stop them.
					if( pe.IsParticleLoop() == true )
					{
						if( aed.parentBoneType == BONE_TYPE.BALL )
						{
							InGameHelper.BallTailParticle = aed.fxResName;
						}
						else
						{
							list_loop_particle.Add( pe );
						}
					}
				}

				keyDataList[ i ].isCalled = true;
			}
		}
	}
	
	void ResetKeyData()
	{
		for( int i = 0; i < keyDataList.Count; i++ )
		{
			keyDataList[ i ].isCalled = false;
		}
	}
	
	void SetManualAniSpeed()
	{
		if( ManualAniSpeed > 0 )
		{
			animationState.speed = ManualAniSpeed;
		}
	}

	public void Exit()
	{
		DoExit();

		if( exitCall != null )
			exitCall();

		NotCrossfadeButPlay = false;
		
		//Stop particle loop
		for( int i = 0; i < list_loop_particle.Count; i++ )
		{
			list_loop_particle[ i ].Stop();
		}
		
		list_loop_particle.Clear();
	}
	
	protected void AniEnd()
	{
		if( aniEndCall != null )
			aniEndCall();
	}
	
	/// <summary>
	/// Sets normalized clip time, where 0 is the start and 1 the end. The accumulated time used for
	/// ends and keys is left unchanged.
	/// </summary>
	public void SetAniNormalizedTime( float normalTime )
	{
		animationState.normalizedTime = normalTime;
	}
	
	protected virtual void DoInit(){}
	protected virtual void DoEnter(){}
	protected virtual void DoUpdate(){}
	protected virtual void DoExit(){}
}
