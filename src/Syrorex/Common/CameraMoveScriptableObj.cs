using System.Collections.Generic;
using UnityEngine;

namespace Syrorex.Common
{
	/// <summary>
	/// Camera pose of one frame of a camera path.
	/// </summary>
	[System.Serializable]
	public class CameraMoveFrame
	{
		public Vector3 pos;
		public Vector3 euler;
		public float fov = 60f;
	}

	/// <summary>
	/// Recorded camera path, one pose per frame at 30 frames per second. isWorld tells whether the
	/// poses are world poses or local to the camera's parent (the player during a scripted shot).
	/// </summary>
	public class CameraMoveScriptableObj : ScriptableObject
	{
		public bool isWorld;
		public List<CameraMoveFrame> frames = new List<CameraMoveFrame>();

		public float GetTotalTime()
		{
			return frames.Count / 30f;
		}

		/// <summary>
		/// The pose of the frame (fraction dropped); false past the end of the path, where the
		/// camera keeps its last pose.
		/// </summary>
		public bool GetFramePosAndQuat(float frame, out Vector3 pos, out Quaternion rot, out float fov)
		{
			int index = (int)frame;
			if (index < 0 || index >= frames.Count)
			{
				pos = Vector3.zero;
				rot = Quaternion.identity;
				fov = 0f;
				return false;
			}

			CameraMoveFrame cur = frames[index];
			pos = cur.pos;
			rot = Quaternion.Euler(cur.euler.x, cur.euler.y, cur.euler.z);
			fov = cur.fov;
			return true;
		}
	}
}
