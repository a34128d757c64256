/*
 * Runs the in-game camera in one of several modes. Each LateProcess tick advances a shared timer,
 * runs the handler for the current CAMERA_TYPE, and then keeps the camera at height 0.5 or above.
 * Run modes ease a cached position toward the player plus an offset. Shoot modes chase the flying
 * ball. The scriptable mode plays keyed frames from CameraMoveScriptableObj. Setting CameraType
 * also calls Reset, and DoReset holds the per-mode preparation.
 */
using UnityEngine;
using Syrorex.Common;

// 인게임 카메라 담당.
public class InGameCamera : BaseBehaviourManual
{	
	public enum CAMERA_TYPE
	{
		STOP,
		RUN,
		SHOOT,
		SCRIPTABLE,
		PILSAL_SHOOT,

		FAST_RUN,
		FAST_RUN_ITEM
	}

	public CameraMoveScriptableObj CameraMoveScriptableObj;

	/// <summary>
	/// The handlers given in DoAwake are listed in the same order as CAMERA_TYPE's members, so keep
	/// the two in step when adding a mode.
	/// </summary>
	EnumeratedDelegate<CAMERA_TYPE, Call> enumDelegate = null;

	const	float							shakeStrength = 0.5f;

	Camera 										cameraRef = null;
	float 										frame = 0f;		// 0 ~ 59.
	float										timeAccum = 0f;			// 시간 누적치.
	
	Transform                                   initParent = null;

	public Vector3 offset = Vector3.zero;
	public Vector3 offset_fast_run = Vector3.zero;
	public Vector3 cur_offset_fast_run = Vector3.zero;


	public CAMERA_TYPE CameraType
	{		
		get{ return enumDelegate.CurrentMode; }
		set
		{
			enumDelegate.CurrentMode = value;
			this.Reset();

			// This is stored only after Reset, so reset logic still sees the mode being left,
			// which the RUN-after-SCRIPTABLE check in DoReset relies on.
			oldCameraType = value;
		}
	}

	public float ShakeTime { protected get; set; }

	public float default_fov = 70f;

	public string debug_camera_type = string.Empty;

	protected override void DoAwake ()
	{
		// refs.
		cameraRef = GetComponent<Camera>();
		initParent = transformRef.parent;

		// value.
		default_fov = cameraRef.fieldOfView;

		// enumDelegate.
		enumDelegate = new EnumeratedDelegate<CAMERA_TYPE, Call>( OnStop, OnRun, OnShoot, OnScriptable, OnPilsalShoot, OnFastRun, OnFastRunItem);
		SetOperation (false);
	}

	protected override void DoStart ()
	{
	}

	protected override void DoSetOperation (bool isOperation)
	{
	}

	protected override void DoReset ()
	{
		// parent.
		transformRef.parent = initParent;

		frame = 0f;
		timeAccum = 0f;
		cameraRef.fieldOfView = default_fov;		
		this.ShakeTime = 0f;

		if (enumDelegate.CurrentMode == CAMERA_TYPE.RUN) {
			if (oldCameraType == CAMERA_TYPE.SCRIPTABLE) {
				// SCRIPTABLE never updates curPos, so it is snapped here; otherwise OnRun would
				// ease in from a stale position.
				curPos = InGameMain.Inst.CurPC.GetCurrentPos () + this.offset;
			}
		} else if (enumDelegate.CurrentMode == CAMERA_TYPE.FAST_RUN || enumDelegate.CurrentMode == CAMERA_TYPE.FAST_RUN_ITEM) {
			// timeAccum was just zeroed, so the fast-run blends restart from offset_fast_run.
			cur_offset_fast_run = offset_fast_run;
		} else if (enumDelegate.CurrentMode == CAMERA_TYPE.SCRIPTABLE) {
			// Parenting to the player makes the local keyframes in OnScriptable move with the
			// player.
			transformRef.parent = InGameMain.Inst.CurPC.TransformRef;
		}
	}
	
	protected override void DoLateProcess ()
	{
		// acccum.
		timeAccum += Time.deltaTime;

		enumDelegate.CurrentFunction();

		// position.
		if (transformRef.position.y < 0.5f) {
			// This runs after the handler so that no mode can leave the camera below height 0.5.
			GuUtil.Y( transformRef, 0.5f);
		}
	}

	Vector3 curPos = Vector3.zero;
	private CAMERA_TYPE oldCameraType = CAMERA_TYPE.RUN;

	void OnRun()
	{
		// x eases at rate 1 and z at rate 5, so the camera lags sideways more than forward. Camera
		// x is clamped to -2..2 whatever the player's x, and the height comes straight from
		// offset.y.
		curPos.x = Mathf.Lerp( curPos.x, InGameMain.Inst.CurPC.GetCurrentPos().x + this.offset.x, Time.deltaTime * 1f);
		curPos.x = Mathf.Clamp (curPos.x, -2f, 2f);
		curPos.z = Mathf.Lerp( curPos.z, InGameMain.Inst.CurPC.GetCurrentPos().z + this.offset.z, Time.deltaTime * 5f);
		curPos.y = offset.y;

		transformRef.eulerAngles = new Vector3(20f, 0f, 0f);

		GuUtil.XYZ (transformRef, curPos);
	}

	void OnFastRun()
	{
		if (timeAccum >= 5f) {
			// offset_fast_run holds for the first 5 seconds, then blends to offset over the next
			// 5. At timeAccum 7.5, t is 0.5, and since Vector3.Lerp clamps t, the offset stays at
			// offset after 10 seconds.
			float t = (timeAccum - 5f) / 5f;
			cur_offset_fast_run = Vector3.Lerp (offset_fast_run, offset, t);
		}

		curPos.x = Mathf.Lerp( curPos.x, InGameMain.Inst.CurPC.GetCurrentPos().x + this.cur_offset_fast_run.x, Time.deltaTime * 1f);
		curPos.x = Mathf.Clamp (curPos.x, -2f, 2f);
		curPos.z = Mathf.Lerp( curPos.z, InGameMain.Inst.CurPC.GetCurrentPos().z + this.cur_offset_fast_run.z, Time.deltaTime * 5f);
		curPos.y = cur_offset_fast_run.y;

		transformRef.eulerAngles = new Vector3(20f, 0f, 0f);

		GuUtil.XYZ (transformRef, curPos);
	}

	void OnFastRunItem()
	{
		// The blend starts at once and lasts 4 seconds: at timeAccum 2, t is 0.5.
		float t = timeAccum / 2f / 2f;
		cur_offset_fast_run = Vector3.Lerp (offset_fast_run, offset, t);
	
		curPos.x = Mathf.Lerp( curPos.x, InGameMain.Inst.CurPC.GetCurrentPos().x + this.cur_offset_fast_run.x, Time.deltaTime * 1f);
		curPos.x = Mathf.Clamp (curPos.x, -2f, 2f);
		curPos.z = Mathf.Lerp( curPos.z, InGameMain.Inst.CurPC.GetCurrentPos().z + this.cur_offset_fast_run.z, Time.deltaTime * 5f);
		curPos.y = cur_offset_fast_run.y;

		transformRef.eulerAngles = new Vector3(20f, 0f, 0f);

		GuUtil.XYZ (transformRef, curPos);
	}

	void OnShoot()
	{
		Vector3 ballPos = InGameMain.Inst.FlyigBall.TransformRef.position;
		ballPos.z = Mathf.Min (ballPos.z, 145f);

		// The target is 4.6 units behind the ball along -z, while the view turns toward +z.
		transformRef.position = Vector3.Lerp (transformRef.position, ballPos + -Vector3.forward * 4.6f, Time.deltaTime * 10f);
		transformRef.forward = Vector3.Lerp( transformRef.forward, Vector3.forward, Time.deltaTime * 5f);
	}

	void OnStop()
	{
	}

	void OnScriptable()
	{
		Vector3 pos;
		Quaternion rot;
		float fov;
		
		frame += Time.deltaTime * 30f;
		
		// On false, the transform and field of view stay as they were this frame.
		if( CameraMoveScriptableObj.GetFramePosAndQuat(frame, out pos, out rot, out fov) == true )
		{	
			if( CameraMoveScriptableObj.isWorld == true )
			{
				transformRef.position = pos;
				transformRef.rotation = rot;
			}
			else
			{
				transformRef.localPosition = pos;
				transformRef.localRotation = rot;
			}
			
			cameraRef.fieldOfView = fov; 
		}
	}

	void OnPilsalShoot()
	{
		Vector3 ballPos = InGameMain.Inst.FlyigBall.TransformRef.position;
		
		transformRef.position = Vector3.Lerp (transformRef.position, ballPos + -Vector3.forward * 4.6f, Time.deltaTime * 10f);
		transformRef.forward = Vector3.Lerp( transformRef.forward, Vector3.forward, Time.deltaTime * 10f);

		// shake.(성공/)
		if( ShakeTime > 0f )
		{
			// The shake falls linearly from 0.5 at timeAccum 0 to 0 at ShakeTime and stays 0 after
			// that. With ShakeTime 2 and timeAccum 0.5, it is 0.25 × 0.5 = 0.125. DoReset zeroes
			// ShakeTime, so set it after the mode change.
			float shake_power = (1f - Mathf.InverseLerp(0f, ShakeTime, this.timeAccum)) * shakeStrength;
			transformRef.position += new Vector3( UnityEngine.Random.Range(-shake_power, shake_power), 
			                                     UnityEngine.Random.Range(-shake_power, shake_power), 0f);
		}
	}

	public void ResetTurnStart()
	{
		// This works like OnRun, but z snaps straight to the target so a new turn starts with no
		// forward lag.
		curPos.x = Mathf.Lerp( curPos.x, InGameMain.Inst.CurPC.GetCurrentPos().x + this.offset.x, Time.deltaTime * 1f);
		curPos.x = Mathf.Clamp (curPos.x, -2f, 2f);
		curPos.z = InGameMain.Inst.CurPC.GetCurrentPos().z + this.offset.z;
		curPos.y = offset.y;
		
		transformRef.eulerAngles = new Vector3(20f, 0f, 0f);
		
		GuUtil.XYZ (transformRef, curPos);
	}

	// PreRender.
	private void OnPreRender()
	{
		// Broadcaster. Physcally Update World.
		if( Broadcaster.IsRegistered("CameraPreRender") == true )
		{
			// The event is sent only when a listener is registered.
			Broadcaster.SendEvent("CameraPreRender");
		}
	}
}
