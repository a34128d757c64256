// Stand-in for the SmoothMoves 2D bone animation component (SmoothMoves.BoneAnimation): it keeps the name
// of the clip it was asked to play and prints it; nothing is animated or drawn.
using System;
using UnityEngine;

namespace SmoothMoves
{
	public class BoneAnimation : MonoBehaviour
	{
		// The renderer that draws the animation's mesh: the one on this object.
		public Renderer mRenderer;

		string _clip_name = string.Empty;

		void Awake()
		{
			if (mRenderer == null)
				mRenderer = GetComponent<Renderer>();
			if (mRenderer == null)
				mRenderer = gameObject.AddComponent<MeshRenderer>();
		}

		public void Play()
		{
			Console.WriteLine("[BoneAnimation] {0} plays its default clip", name);
		}

		public void Play(string clip_name)
		{
			_clip_name = clip_name;
			Console.WriteLine("[BoneAnimation] {0} plays {1}", name, clip_name);
		}

		public void Stop()
		{
			Console.WriteLine("[BoneAnimation] {0} stops {1}", name, _clip_name);
		}
	}
}
