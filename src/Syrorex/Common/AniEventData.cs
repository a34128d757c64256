using UnityEngine;

namespace Syrorex.Common
{
	/// <summary>
	/// A key on an animation clip, at a frame (30 per second): an event name sent to the state's
	/// listener, or a particle effect started at a position local to the model, under a bone.
	/// isCalled marks a key already fired in the current run of the clip.
	/// </summary>
	[System.Serializable]
	public class AniEventData
	{
		public ANI_EVENT_DATA_TYPE keyType;
		public int frame;
		public string eventName = string.Empty;
		public string fxResName = string.Empty;
		public Vector3 inverseTransformPos;
		public BONE_TYPE parentBoneType;
		public bool isLoop;

		[System.NonSerialized]
		public bool isCalled;
	}
}
