/*
 * Steps an animation clip frame by frame in edit mode, sampling it onto this GameObject so a pose
 * can be inspected; each step method does nothing while the game is playing.
 */
using UnityEngine;

namespace Syrorex.Common
{
	[ExecuteInEditMode]
	public class FrameAnimation : MonoBehaviour {

		public AnimationClip aniClip;
		public float frame;
		public float frameTime;
		
		public Transform head;
		public Transform leftFoot;
		public Transform rightFoot;
		
		void Awake () {
		}
		
		void Start () {
		}

		
		public void LeftFrame ()
		{
			if (Application.isPlaying)
				return;

			frame--;
			// Frames are converted to seconds at 30 per second, so frame 15 samples the clip at
			// 0.5 seconds.
			frameTime = frame / 30.0f;
			gameObject.SampleAnimation (aniClip, frameTime);
		}
		public void RightFrame ()
		{
			if (Application.isPlaying)
				return;

			frame++;
			frameTime = frame / 30.0f;
			gameObject.SampleAnimation (aniClip, frameTime);
		}
		
		public void ResetFrame ()
		{
			if (Application.isPlaying)
				return;

			frame = 0;
			frameTime = frame / 30.0f;
			gameObject.SampleAnimation (aniClip, frameTime);
		}


		public void OnEvent(string eventName)
		{
		}
	}
}
