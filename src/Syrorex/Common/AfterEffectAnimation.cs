using UnityEngine;

namespace Syrorex.Common
{
	/// <summary>
	/// Full-screen effect animation of the ultra shoot (AE_dragon, AE_pheonix prefabs): Play runs
	/// its clip from the start, Stop halts it.
	/// </summary>
	public class AfterEffectAnimation : MonoBehaviour
	{
		public Animation animationRef;
		public string clipName = string.Empty;

		public void Play()
		{
			animationRef.Stop();
			animationRef.Play(clipName);
		}

		public void Stop()
		{
			animationRef.Stop();
		}
	}
}
