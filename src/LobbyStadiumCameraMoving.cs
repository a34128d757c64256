/*
 * Ping-pongs the lobby camera between two local positions, with a 180° yaw turn before each leg.
 * The state cycles Turning, Moving, Turning, and so on, and _action_time is reset at every switch.
 * Durations are fixed in Awake from the two marker transforms and the two speeds.
 */
using UnityEngine;

public class LobbyStadiumCameraMoving : MonoBehaviour {

	public Transform	_transform_start_pos;
	public Transform	_transform_target_pos;

	private Transform	_transform_camera;

	private Vector3		_start_pos;
	private Vector3		_target_pos;
	
	private Vector3		_start_angle;
	private Vector3		_target_angle;
	private Vector3		_second_target_angle;

	private float		_moving_time;
	private float		_turning_time;

	public float		_moving_speed = 1.0f;
	public float		_turning_speed = 10.0f;

	private float		_action_time = 0.0f;

	public bool			_moving_forward = true;
	public bool			_turning_forward = true;

	private enum LobbyCameraState
	{
		Moving = 0,
		Turning = 1,
		Stop = 2
	}

	private LobbyCameraState	_lobby_camera_state = LobbyCameraState.Stop;
	
	// Use this for initialization
	void Awake () 
	{
		InitializeVariables();
	}

	void InitializeVariables()
	{
		_transform_camera = this.transform;
		
		_start_pos = _transform_start_pos.localPosition;
		_target_pos = _transform_target_pos.localPosition;
		
		float distance = Vector3.Distance( _start_pos, _target_pos );
		
		// The speeds are read only here. With distance 20 and _moving_speed 1 a leg takes 20 s,
		// and with _turning_speed 10 a turn takes 18 s, so later changes to the speeds have no
		// effect.
		_moving_time = distance / _moving_speed;
		
		_turning_time = 180.0f / _turning_speed;

		_start_angle = _transform_camera.eulerAngles;
		// The reverse turn lerps from +180 to +360 rather than back to the start, so the camera
		// keeps turning the same way. The snap to _start_angle at the end of that turn gives the
		// same heading.
		_target_angle = _start_angle + new Vector3( 0.0f, 180.0f, 0.0f );
		_second_target_angle = _start_angle + new Vector3( 0.0f, 360.0f, 0.0f );

		_lobby_camera_state = LobbyCameraState.Turning;
	}
	
	// Update is called once per frame
	void Update () 
	{
		DoCameraAction();
	}

	void DoCameraAction()
	{
		switch( _lobby_camera_state )
		{
		case LobbyCameraState.Moving:
			OnMovingCamera();
			break;
		case LobbyCameraState.Turning:
			OnTuriningCamera();
			break;
		}
	}

	void OnMovingCamera()
	{
		_action_time += Time.deltaTime;

		float time = _action_time / _moving_time;

		if( time >= 1.0f )
		{
			// This snaps exactly onto the endpoint, dropping the last frame's overshoot, then
			// flips direction for the next leg.
			_transform_camera.localPosition = _moving_forward ? _target_pos : _start_pos;

			_action_time = 0.0f;

			_moving_forward = !_moving_forward;

			_lobby_camera_state = LobbyCameraState.Turning;

			return;
		}

		if( _moving_forward )
		{
			_transform_camera.localPosition = Vector3.Lerp( _start_pos, _target_pos, time );
		}
		else
		{
			_transform_camera.localPosition = Vector3.Lerp( _target_pos, _start_pos, time );
		}
	}

	void OnTuriningCamera()
	{
		_action_time += Time.deltaTime;
		
		float time = _action_time / _turning_time;
		
		if( time >= 1.0f )
		{
			_transform_camera.eulerAngles = _turning_forward ? _target_angle : _start_angle;
			
			_action_time = 0.0f;
			
			_turning_forward = !_turning_forward;
			
			_lobby_camera_state = LobbyCameraState.Moving;

			return;
		}

		if( _turning_forward )
		{
			_transform_camera.eulerAngles = Vector3.Lerp( _start_angle, _target_angle, time );

		}
		else
		{
			_transform_camera.eulerAngles = Vector3.Lerp( _target_angle, _second_target_angle, time );
		}
	}
}
