using UnityEngine;

namespace Syrorex.Common
{
	/// <summary>
	/// One particle effect instance, as EffectRoot hands it out. isLoop is set on the effect's
	/// prefab: a looping effect runs until Stop, the others end by themselves.
	/// </summary>
	public class ParticleElement : MonoBehaviour
	{
		public string fxResName = string.Empty;
		public bool isLoop;

		private ParticleSystem[] particles;

		void Awake()
		{
			particles = GetComponentsInChildren<ParticleSystem>();
		}

		public bool IsParticleLoop()
		{
			return isLoop;
		}

		public void Play()
		{
			gameObject.SetActive(true);

			for (int i = 0; i < particles.Length; i++)
			{
				particles[i].Play();
			}
		}

		/// <summary>
		/// Stops the particles and puts the element away (inactive) until it is played again.
		/// </summary>
		public void Stop()
		{
			for (int i = 0; i < particles.Length; i++)
			{
				particles[i].Stop();
			}

			gameObject.SetActive(false);
		}
	}
}
