using UnityEngine;

namespace Syrorex.Common
{
	/// <summary>
	/// Shows and hides its renderer every interval seconds while operating; hidden while not.
	/// Its owner (PlayerLines) calls Process every frame.
	/// </summary>
	public class Blink : BaseBehaviourManual
	{
		public float interval = 0.2f;

		private float time_accum;
		private bool is_render;

		/// <summary>
		/// Turning it on shows the renderer at once and starts a new interval.
		/// </summary>
		protected override void DoSetOperation(bool isOperation)
		{
			// The owner may switch it before this object's Awake has run.
			if (rendererRef == null)
				rendererRef = GetComponent<Renderer>();

			time_accum = 0f;
			is_render = isOperation;
			rendererRef.enabled = is_render;
		}

		protected override void DoProcess()
		{
			if (isOperation == false)
				return;

			time_accum += Time.deltaTime;
			if (time_accum < interval)
				return;

			time_accum = 0f;
			is_render = !is_render;
			rendererRef.enabled = is_render;
		}
	}
}
